/*
 * Stores typed values by string key with no user id, using the same Put and Get set as the user
 * session providers. Each getter returns a nullable or reference type, so a missing value can come
 * back as null.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services
{
    public interface IPersistentCache
    {
        void Put (string key, string value);

        void Put (string key, int value);

        void Put (string key, bool value);

        void Put (string key, DateTime value);

        void Put(string key, IEnumerable<Guid> value);

        string GetString (string key);

        int? GetInt (string key);

        bool? GetBool (string key);

        DateTime? GetDateTime(string key);

        IEnumerable<Guid> GetGuids(string key);
    }
}
