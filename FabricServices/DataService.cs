/*
 * Bundles nine data services into one object, so consumers take a single IDataService instead of
 * each service. The constructor stores every argument as given, without null checks, in a get-only
 * property that cannot change afterwards.
 */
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
    public class DataService : IDataService
    {
        /// <summary>
        /// Callers get back the same instances they passed in, and the object adds no behaviour
        /// beyond holding them.
        /// </summary>
        public DataService(ITimeCardService timeCardService, IJobClockService jobClockService,
                           IEmployeeStateDataService employeeStateService, IJobClockSessionService sessionService,
                           IKeyTabService keytabService, IRemotePrivacyPolicyProvider userDataService,
                           IYelpService yelpDataService, IScheduleService scheduleService, IApprovalDataService approval)
        {
            TimeCard = timeCardService;
            JobClock = jobClockService;
            EmployeeState = employeeStateService;
            Session = sessionService;
            Keytab = keytabService;
            User = userDataService;
            Yelp = yelpDataService;
            Schedule = scheduleService;
		    Approval = approval;
	    }

        public ITimeCardService TimeCard { get; }

        public IJobClockService JobClock { get; }

        public IJobClockSessionService Session { get; }

        public IKeyTabService Keytab { get; }

        public IScheduleService Schedule { get; }

        /// <summary>
        /// Despite the name User, this property returns the remote privacy policy provider, which
        /// the constructor receives as userDataService.
        /// </summary>
        public IRemotePrivacyPolicyProvider User { get; }

        public IEmployeeStateDataService EmployeeState { get; }

        public IYelpService Yelp { get; }

	    public IApprovalDataService Approval{ get; }
    }
}
