using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace Fabric.Services
{
    /// <summary>
    /// Base of the platform position services: each status or location the platform posts is
    /// raised as an event and pushed to the matching observable.
    /// </summary>
    public abstract class PositionServiceBase : IPositionService
    {
        /// <summary>
        /// A fix is accurate when it is within this many feet and newer than MinGpsAccuracyMinutes.
        /// </summary>
        protected const int MinGpsAccuracyFeet = 164;
        protected const int MinGpsAccuracyMinutes = 2;
        /// <summary>
        /// Fixes older than this are the last choice.
        /// </summary>
        protected const int MaxGpsAccuracyMinutes = 10;

        private readonly Subject<PositionServiceStatus> _statusChanged = new Subject<PositionServiceStatus>();
        private readonly Subject<Position> _positionChanged = new Subject<Position>();

        public event EventHandler<PositionServiceStatusChangedEventArgs> StatusChanged;

        public event EventHandler<PositionServiceLocationChangedEventArgs> LocationChanged;

        public IObservable<PositionServiceStatus> OnStatusChanged => _statusChanged;

        public IObservable<Position> OnPositionChanged => _positionChanged;

        public abstract PositionServiceStatus Status { get; }

        public abstract Position Position { get; }

        public abstract List<PositionSource> Sources { get; }

        public abstract bool IsAuthorizedForApp();

        public abstract bool IsEnabledForDevice();

        public abstract void Start();

        public abstract void Stop();

        protected void PostLocationChanged(Position position)
        {
            LocationChanged?.Invoke(this, new PositionServiceLocationChangedEventArgs { Postion = position });
            _positionChanged.OnNext(position);
        }

        protected void PostStatusChanged(PositionServiceStatus status)
        {
            StatusChanged?.Invoke(this, new PositionServiceStatusChangedEventArgs { Status = status });
            _statusChanged.OnNext(status);
        }
    }
}
