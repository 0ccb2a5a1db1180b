/*
 * Tracks device position. It reports status and location changes both as events and as
 * observables. It offers Start and Stop, the current Status and Position, authorization and
 * device-enabled checks, and the list of position sources.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services
{
    public interface IPositionService
    {
        event EventHandler<PositionServiceStatusChangedEventArgs> StatusChanged;

        event EventHandler<PositionServiceLocationChangedEventArgs> LocationChanged;

        IObservable<PositionServiceStatus> OnStatusChanged { get; }

        IObservable<Position> OnPositionChanged { get; }

        PositionServiceStatus Status { get; }

        bool IsAuthorizedForApp();

        bool IsEnabledForDevice();

        Position Position { get; }

        List<PositionSource> Sources { get; }

        void Start();

        void Stop();
    }
}
