/*
 * Wraps one sqlite-net connection for typed selects, inserts and deletes. Every public method
 * locks the connection and goes through Table, which creates a type's table before its first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;

namespace Fabric.Services.Data
{
    /// <summary>
    /// The app's SQLite database (sqlite-net). Each record type's table is created the first time
    /// the type is used; calls are serialized on the one connection.
    /// </summary>
    public class SqliteDb : ISqliteDb
    {
        private readonly SQLiteConnection _connection;
        /// <summary>
        /// Types whose table this instance has already created; the set is only touched under the
        /// connection lock.
        /// </summary>
        private readonly HashSet<Type> _tables = new HashSet<Type>();

        public SqliteDb(string path)
        {
            _connection = new SQLiteConnection(path);
        }

        public int Delete<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            lock (_connection) return Table<T>().Delete(predicate);
        }

        public T InsertOrReplace<T>(T record) where T : new()
        {
            lock (_connection)
            {
                Table<T>();
                // Table is called here only so the table exists; the insert replaces any row with
                // the same primary key.
                _connection.InsertOrReplace(record);
                return record;
            }
        }

        public IEnumerable<T> Select<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            // ToList runs the query before the lock is released; a deferred query would run
            // unlocked.
            lock (_connection) return Table<T>().Where(predicate).ToList();
        }

        public IEnumerable<T> Select<T>() where T : new()
        {
            lock (_connection) return Table<T>().ToList();
        }

        public T SelectOne<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            // Gives default, null for a class, when no row matches.
            lock (_connection) return Table<T>().Where(predicate).FirstOrDefault();
        }

        private TableQuery<T> Table<T>() where T : new()
        {
            if (_tables.Add(typeof(T)))
            {
                _connection.CreateTable<T>();
            }
            return _connection.Table<T>();
        }
    }
}
