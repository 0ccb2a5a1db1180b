/*
 * Declares per-user key/value storage: each value is addressed by a user id plus a string key,
 * written through typed Put overloads and read back through the matching typed getter.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services.Cache
{
    public interface ILocalUserSessionProvider
    {
        void Put(Guid userId, string key, string value);

        void Put(Guid userId, string key, int value);

        void Put(Guid userId, string key, bool value);

        void Put(Guid userId, string key, DateTime value);

        void Put(Guid userId, string key, IEnumerable<Guid> value);

        string GetString(Guid userId, string key);

        /// <summary>
        /// The nullable return types leave room to report a key with no stored value.
        /// </summary>
        int? GetInt(Guid userId, string key);

        bool? GetBool(Guid userId, string key);

        DateTime? GetDateTime(Guid userId, string key);

        IEnumerable<Guid> GetGuids(Guid userId, string key);
    }
}
