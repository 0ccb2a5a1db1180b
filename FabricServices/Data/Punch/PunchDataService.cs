/*
 * Creates punch batch requests that share the service's remote provider and async updater. Also
 * declares two internal shapes for punch data: a request with employee ids, a start and end date
 * held as strings, and punches to create; and a single punch creation.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Interfaces;
using System;

namespace Fabric.Services.Data.Punch
{
    public class PunchDataService : IPunchDataService
    {
        private readonly IPunchRemoteDataProvider _remoteProvider;
        private readonly IAsyncUpdate _asyncUpdate;
        
        public PunchDataService(
            IPunchRemoteDataProvider remoteDataProvider, IAsyncUpdate asyncUpdate)
        {
            _remoteProvider = remoteDataProvider;
            _asyncUpdate = asyncUpdate;
        }
        
        public IRequest<Batch> Batch(Model.DataObjects.BatchRequest request)
        {
            // Each call builds a new request, and building it does not fetch anything.
            return new BatchRequest(request, _remoteProvider, _asyncUpdate);
        }
    }

    internal class PunchRequestTra2
    {
        public System.Collections.Generic.IList<Guid> employeeIds { get; set; }

        public string startDate { get; set; }

        public string endDate { get; set; }

        /// <summary>
        /// One PunchCreate per punch to create.
        /// </summary>
        public System.Collections.Generic.IList<PunchCreate> creates { get; set; }
    }

    internal class PunchCreate
    {
        public int rawEventTypeId { get; set; }

        public Guid employeeId { get; set; }

        public Guid costCodeId { get; set; }

        public Guid locationId { get; set; }

        /// <summary>
        /// A plain DateTime; nothing here sets its kind or zone.
        /// </summary>
        public DateTime punchTime { get; set; }

        public int alternateKey { get; set; }
    }
}
