/*
 * Passes job clock session calls straight to the injected local provider, adding only the lookup
 * by id and the fixed retention window for sent sessions.
 */
using Fabric.Model;
using Fabric.Model.DataObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Services.Data.Session
{
    public class JobClockSessionService : Fabric.Services.Session.IJobClockSessionService
    {
        public Fabric.Services.Session.ILocalJobClockSessionProvider JobClockSessionProvider { get; set; }

        public JobClockSessionService(Fabric.Services.Session.ILocalJobClockSessionProvider localDataService)
        {
            this.JobClockSessionProvider = localDataService;
        }

        public Fabric.Model.DataObjects.Session Get(Guid sessionId)
        {
            // First throws InvalidOperationException when no session has this id, and it reads
            // every session to find the match.
            return this.JobClockSessionProvider.Get().First(x => x.Id == sessionId);
        }

        public IEnumerable<Fabric.Model.DataObjects.Session> Get()
        {
            return this.JobClockSessionProvider.Get();
        }

        public void Add(Fabric.Model.DataObjects.Session session)
        {
            this.JobClockSessionProvider.Add(session);
        }

        public void RemoveSynced()
        {
            // The cutoff is local time minus 21 days: a sent session stamped 22 days ago is
            // deleted, and one stamped 20 days ago stays.
            this.JobClockSessionProvider.RemoveSynced(DateTime.Now.AddDays(-21));
        }

        public void SetSent()
        {
            this.JobClockSessionProvider.SetSent();
        }

        /// <summary>
        /// Returns whatever the provider reports for the bulk write.
        /// </summary>
        public bool Set(IEnumerable<Fabric.Model.DataObjects.Session> sessions)
        {
            return this.JobClockSessionProvider.Set(sessions);
        }
    }
}
