/*
 * Describes a store for one object type kept in a named collection of a named database file, with
 * reads, inserts, predicate-based removal and a reset.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Fabric.Services.Data
{
    public interface ILocalDataProvider<TDataObject>
    {
        string DatabaseName { get; }

        string CollectionName { get; }

        string DatabasePath { get; }

        IList<TDataObject> Get();

        void Add(TDataObject obj);

        void Remove(Expression<Func<TDataObject, bool>> predicate);

        void Reset();

        IList<TDataObject> Find(Expression<Func<TDataObject, bool>> predicate);
    }
}
