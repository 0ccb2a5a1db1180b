/*
 * Builds the signed-in session on demand from user settings. Each read of CurrentSession looks up
 * the employee id, company id and install id. It returns null when the employee id is empty. It
 * reuses the cached UserSession while all three values match the cached one, and otherwise builds
 * and caches a new one. The new session gets a fresh PersistentCache keyed by the employee id.
 * PersistentCache forwards every read and write to the local user session provider with that id,
 * so stored values outlive any one UserSession, while UserSession.Cache does not.
 */
using System;
using System.Collections.Generic;
using Fabric.Services.Cache;

namespace Fabric.Services
{
    /// <summary>
    /// The signed-in session, read from the user settings that sign-in writes (employee, company,
    /// installation). There is no session while no employee is signed in. The in-memory cache
    /// lasts as long as the same employee stays signed in.
    /// </summary>
    public class SessionService : ISessionService
    {
        private readonly IUserSettings _userSettings;
        private readonly ILocalUserSessionProvider _localUserSessionProvider;
        /// <summary>
        /// Holds the session that CurrentSession built last; CurrentSession replaces it whenever
        /// the settings no longer match it.
        /// </summary>
        private UserSession _session;

        public SessionService(IUserSettings userSettings, ILocalUserSessionProvider localUserSessionProvider)
        {
            _userSettings = userSettings;
            _localUserSessionProvider = localUserSessionProvider;
        }

        /// <summary>
        /// Goes through CurrentSession, so it reads settings and may build and cache a new session
        /// just like a direct read.
        /// </summary>
        public bool HasCurrentSession => CurrentSession != null;

        public ISession CurrentSession
        {
            get
            {
                // Guid.Empty is the default passed here, so a missing setting and an empty id both
                // mean no one is signed in.
                var employeeId = _userSettings.GetGuid(UserSettingsKeys.SignedInEmployeeId, Guid.Empty);
                if (employeeId == Guid.Empty)
                {
                    return null;
                }

                var companyId = _userSettings.GetGuid(UserSettingsKeys.CloudServiceCompanyId, Guid.Empty);
                var installId = _userSettings.GetString(UserSettingsKeys.InstallId, null);
                var session = _session;
                // A change in company or install id also builds a new session, even when the
                // employee is the same, and that empties the in-memory Cache. Install ids are
                // compared as string values, so two equal strings match.
                if (session == null || session.EmployeeId != employeeId || session.CompanyId != companyId || session.InstallId != installId)
                {
                    // Each new session gets a new PersistentCache. Because it is keyed only by the
                    // employee id, values put under one session are read back by the next session
                    // for the same employee.
                    session = new UserSession(employeeId, companyId, installId, new PersistentCache(employeeId, _localUserSessionProvider));
                    _session = session;
                }
                return session;
            }
        }
    }

    public class UserSession : ISession
    {
        public UserSession(Guid employeeId, Guid companyId, string installId, IPersistentCache persistentCache)
        {
            EmployeeId = employeeId;
            CompanyId = companyId;
            InstallId = installId;
            PersistentCache = persistentCache;
        }

        public Guid EmployeeId { get; }

        public Guid CompanyId { get; }

        public string InstallId { get; }

        /// <summary>
        /// This is the per-session in-memory store; it is lost as soon as CurrentSession replaces
        /// this session.
        /// </summary>
        public Dictionary<string, object> Cache { get; } = new Dictionary<string, object>();

        public IPersistentCache PersistentCache { get; }
    }

    /// <summary>
    /// The employee's values kept on the device across sessions.
    /// </summary>
    public class PersistentCache : IPersistentCache
    {
        private readonly Guid _userId;
        private readonly ILocalUserSessionProvider _provider;

        public PersistentCache(Guid userId, ILocalUserSessionProvider provider)
        {
            _userId = userId;
            _provider = provider;
        }

        /// <summary>
        /// Every Put and Get passes _userId first, so each key is scoped to the employee the cache
        /// was built for.
        /// </summary>
        public void Put(string key, string value) => _provider.Put(_userId, key, value);

        public void Put(string key, int value) => _provider.Put(_userId, key, value);

        public void Put(string key, bool value) => _provider.Put(_userId, key, value);

        public void Put(string key, DateTime value) => _provider.Put(_userId, key, value);

        public void Put(string key, IEnumerable<Guid> value) => _provider.Put(_userId, key, value);

        public string GetString(string key) => _provider.GetString(_userId, key);

        public int? GetInt(string key) => _provider.GetInt(_userId, key);

        public bool? GetBool(string key) => _provider.GetBool(_userId, key);

        public DateTime? GetDateTime(string key) => _provider.GetDateTime(_userId, key);

        public IEnumerable<Guid> GetGuids(string key) => _provider.GetGuids(_userId, key);
    }
}
