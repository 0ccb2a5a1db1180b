/*
 * Describes one session: employee and company ids, an install id, a dictionary cache and a
 * persistent cache.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services
{
    public interface ISession
    {
        Guid EmployeeId { get; }

        Guid CompanyId { get; }

        string InstallId { get; }

        Dictionary<string, object> Cache { get; }

        IPersistentCache PersistentCache { get; }
    }
}
