/*
 * Wraps generic SQLite table access for types with a parameterless constructor: predicate-based
 * delete and select, a single-row select, and insert-or-replace of a record.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Fabric.Services.Data
{
    public interface ISqliteDb
    {
        int Delete<T>(Expression<Func<T, bool>> predicate) where T : new();

        T InsertOrReplace<T>(T record) where T : new();

        IEnumerable<T> Select<T>(Expression<Func<T, bool>> predicate) where T : new();

        IEnumerable<T> Select<T>() where T : new();

        T SelectOne<T>(Expression<Func<T, bool>> predicate) where T : new();
    }
}
