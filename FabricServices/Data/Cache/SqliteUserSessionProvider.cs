/*
 * Keeps per-user key/value session data in SQLite through ISqliteDb, as one CacheRecord per user
 * whose Value holds a dictionary. The typed Put and Get overloads box their value and pass it to a
 * private Put or Get. Both start with GetOrCreate, which loads the user's record and fills in a
 * missing record, Value or Data before either method touches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.Cache;

namespace Fabric.Services.Data.Cache
{
    public class SqliteUserSessionProvider : ILocalUserSessionProvider
    {
        private ISqliteDb Db { get; set; }

        public SqliteUserSessionProvider(ISqliteDb db)
        {
            Db = db;
        }

        public void Put(Guid userId, string key, string value)
        {
            Put(userId, key, (object)value);
        }

        public void Put(Guid userId, string key, int value)
        {
            Put(userId, key, (object)value);
        }

        public void Put(Guid userId, string key, bool value)
        {
            Put(userId, key, (object)value);
        }

        public void Put(Guid userId, string key, DateTime value)
        {
            Put(userId, key, (object)value);
        }

        public void Put(Guid userId, string key, IEnumerable<Guid> value)
        {
            // The sequence is copied into an array before storing, so a concrete array is written
            // and not a lazy query.
            Put(userId, key, (object)value.ToArray());
        }

        public string GetString(Guid userId, string key)
        {
            return Get(userId, key) as string;
        }

        public int? GetInt(Guid userId, string key)
        {
            // Stored as JSON, an int comes back as a long.
            var value = Get(userId, key);
            return value == null ? (int?)null : Convert.ToInt32(value);
        }

        public bool? GetBool(Guid userId, string key)
        {
            // A missing key, or a value read back as another type, gives null here instead of
            // throwing.
            return Get(userId, key) as bool?;
        }

        public DateTime? GetDateTime(Guid userId, string key)
        {
            return Get(userId, key) as DateTime?;
        }

        public IEnumerable<Guid> GetGuids(Guid userId, string key)
        {
            // Guids are read back from JSON as text values and parsed here. Guid.Parse throws on a
            // malformed entry.
            return (Get(userId, key) as IEnumerable<object>)?.Select(s => Guid.Parse(s.ToString()));
        }

        private void Put(Guid userId, string key, object value)
        {
            var cache = GetOrCreate(userId);
            cache.Value.Data[key] = value;
            // The whole record is rewritten on every Put, even when GetOrCreate has just saved it.
            Db.InsertOrReplace(cache);
        }

        private object Get(Guid userId, string key)
        {
            var cache = GetOrCreate(userId);
            // Even a read can write, because GetOrCreate inserts or fills in the record first.
            return cache.Value.Data.ContainsKey(key) ? cache.Value.Data[key] : null;
        }

        private CacheRecord GetOrCreate (Guid userId)
        {
            var cache = Db.SelectOne<CacheRecord>(u => u.UserId == userId);
            // A fresh empty Cache is built on every call, but it is used only when the stored
            // record lacks a Value or Data.
            var value = new Model.DataObjects.Cache { UserId = userId, Data = new Dictionary<string, object>() };

            // Each fill-in branch falls through to the InsertOrReplace below, and only a complete
            // record returns early without a write. For example, a record whose Value exists but
            // whose Data is null gets the new empty dictionary and is saved.
            if (cache == null)
                cache = new CacheRecord(value);
            else if (cache.Value == null)
                cache.Value = value;
            else if (cache.Value.Data == null)
                cache.Value.Data = value.Data;
            else
                return cache;

            Db.InsertOrReplace(cache);

            return cache;
        }
    }
}
