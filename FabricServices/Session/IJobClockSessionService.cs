/*
 * Manages job clock sessions over a swappable local provider: lookup by id or all, adding, marking
 * as sent, removing synced entries and a bulk Set returning a bool.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Session
{
    public interface IJobClockSessionService
    {
        ILocalJobClockSessionProvider JobClockSessionProvider { get; set; }

        Model.DataObjects.Session Get(Guid sessionId);
        IEnumerable<Model.DataObjects.Session> Get();

        void Add(Model.DataObjects.Session session);
        void RemoveSynced();
        void SetSent();
        bool Set(IEnumerable<Model.DataObjects.Session> sessions);
    }
}
