/*
 * Local session storage behind the session service; its RemoveSynced takes a time, while the
 * service's RemoveSynced takes none.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.Session
{
    public interface ILocalJobClockSessionProvider
    {
        void SetSent();
        IList<Model.DataObjects.Session> Get();
        void Add(Model.DataObjects.Session session);
        void RemoveSynced(DateTime time);
        bool Set(IEnumerable<Model.DataObjects.Session> sessions);
    }
}
