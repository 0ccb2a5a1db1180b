using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using LiteDB;

namespace Fabric.Services.Data
{
    /// <summary>
    /// One LiteDB collection in its own database file in the app's data folder. Each call opens
    /// the file and closes it again; a file written by LiteDB 4 is upgraded when it is opened.
    /// </summary>
    public abstract class BaseLocalDataProvider<TDataObject> : ILocalDataProvider<TDataObject>
    {
        public abstract string DatabaseName { get; }

        public abstract string CollectionName { get; }

        public string DatabasePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            DatabaseName + ".db");

        public IList<TDataObject> Get() => Perform(collection => collection.FindAll().ToList());

        public void Add(TDataObject obj) => Perform(collection => collection.Insert(obj));

        public void Remove(Expression<Func<TDataObject, bool>> predicate) => Perform(collection => collection.DeleteMany(predicate));

        public void Reset()
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                db.DropCollection(CollectionName);
            }
        }

        public IList<TDataObject> Find(Expression<Func<TDataObject, bool>> predicate) => Perform(collection => collection.Find(predicate).ToList());

        protected TOut Perform<TOut>(Func<ILiteCollection<TDataObject>, TOut> action)
        {
            using (var db = new LiteDatabase(ConnectionString))
            {
                return action(db.GetCollection<TDataObject>(CollectionName));
            }
        }

        private string ConnectionString => $"Filename={DatabasePath};Upgrade=true";
    }
}
