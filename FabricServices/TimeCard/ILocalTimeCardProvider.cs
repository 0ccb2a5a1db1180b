/*
 * Stores time cards locally per employee: remove by employee, read within a from-to range, add
 * one.
 */
using System;
using System.Collections.Generic;
using Fabric.Model.DataObjects;

namespace Fabric.Services.TimeCard
{
    public interface ILocalTimeCardProvider
    {
        void Remove(Guid employeeId);
        IList<Model.DataObjects.TimeCard> Get(Guid employeeId, DateTime from, DateTime to);
        void Add(Model.DataObjects.TimeCard timeCard);
    }
}
