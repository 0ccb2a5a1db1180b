/*
 * Gathers the data services behind one entry point, with one getter-only property per area: time
 * card, job clock, job clock session, keytab, user, employee state, Yelp, schedule and approval.
 */
using Fabric.Model.DataObjects;
using Fabric.Services.Data.Approval;
using Fabric.Services.EmployeeState;
using Fabric.Services.Interfaces;
using Fabric.Services.JobClock;
using Fabric.Services.Keytab;
using Fabric.Services.Schedule;
using Fabric.Services.Session;
using Fabric.Services.TimeCard;
using Fabric.Services.User;
using Fabric.Services.Yelp;

namespace Fabric.Services
{
    public interface IDataService
    {
        ITimeCardService TimeCard { get; }

        IJobClockService JobClock { get; }

        IJobClockSessionService Session { get; }

        IKeyTabService Keytab { get; }
        
        /// <summary>
        /// The User property returns a remote privacy policy provider.
        /// </summary>
        IRemotePrivacyPolicyProvider User { get; }
        
        IEmployeeStateDataService EmployeeState { get; }
        
        IYelpService Yelp { get; }
        
        IScheduleService Schedule { get; }

        IApprovalDataService Approval { get; }
    }
}
