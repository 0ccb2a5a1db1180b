/*
 * Keeps per-user key/value session data in a LiteDB collection, with one document per user holding
 * a dictionary. The typed Put and Get overloads box their value and pass it to a private Put or
 * Get. Both go through Perform, which finds the user's document, inserts an empty one if there is
 * none, runs the given action on it, and writes it back only when asked to. Only Put asks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services.Cache;
using LiteDB;

namespace Fabric.Services.Data.Cache
{
    public class LiteDbUserSessionProvider : BaseLocalDataProvider<Model.DataObjects.Cache>, ILocalUserSessionProvider
    {
        public override string DatabaseName
        {
            get { return "UserSessions"; }
        }

        public override string CollectionName
        {
            get { return "cache"; }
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
            // The sequence is copied into an array, so the stored value is a concrete array and
            // not a lazy query.
            Put(userId, key, (object)value.ToArray());
        }

        public string GetString(Guid userId, string key)
        {
            return Get(userId, key) as string;
        }

        public int? GetInt(Guid userId, string key)
        {
            // A missing key, or a stored value of another type, gives null.
            return Get(userId, key) as int?;
        }

        public bool? GetBool(Guid userId, string key)
        {
            return Get(userId, key) as bool?;
        }

        public DateTime? GetDateTime(Guid userId, string key)
        {
            return Get(userId, key) as DateTime?;
        }

        public IEnumerable<Guid> GetGuids(Guid userId, string key)
        {
            // Only elements that are Guids are kept. A missing key, or a value that is not a
            // sequence, gives null.
            return (Get(userId, key) as IEnumerable<object>)?.OfType<Guid>();
        }

        private void Put(Guid userId, string key, object value)
        {
            // Passing true makes Perform write the changed document back. An existing key is
            // overwritten.
            Perform(userId, cache => cache.Data[key] = value, true);
        }

        private object Get(Guid userId, string key)
        {
            // A read never writes the document back, but a user with no document still gets an
            // empty one inserted.
            return Perform(userId, cache => cache.Data.ContainsKey(key) ? cache.Data[key] : null);
        }

        private TOut Perform<TOut>(Guid userId, Func<Model.DataObjects.Cache, TOut> action, bool updateCollection = false)
        {
            return Perform(collection =>
            {
                var cache = collection.FindOne(u => u.UserId == userId);

                if (cache == null)
                {
                    cache = new Model.DataObjects.Cache { UserId = userId, Data = new Dictionary<string, object>() };
                    // The new document is stored before the action runs, so a later Update in the
                    // same call has a stored document to replace.
                    collection.Insert(cache);
                }

                var result = action(cache);

                // Without this Update, a change made by the action would stay in the loaded copy
                // only and would be lost.
                if(updateCollection)
                    collection.Update(cache);

                return result;
            });
        }
    }
}
