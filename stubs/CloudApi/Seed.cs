// Stand-in for the company's REST API, identity service and business search (see Program.cs):
// the shape of the seed file that its state starts from.
using System;
using System.Collections.Generic;

namespace CloudApi
{
    public class Seed
    {
        public Guid CompanyId { get; set; }
        public Guid BreakCostCodeId { get; set; }
        public int TokenLifetimeSeconds { get; set; } = 3600;
        public string YelpApiKey { get; set; }
        public DateTime PayPeriodAnchor { get; set; }
        public int PayPeriodDays { get; set; } = 14;
        public List<SeedEmployee> Employees { get; set; } = new();
        public List<SeedLocation> Locations { get; set; } = new();
        public List<SeedCostCode> CostCodes { get; set; } = new();
        public List<SeedShift> Shifts { get; set; } = new();
        public List<SeedTimeRecord> TimeRecords { get; set; } = new();
        public List<SeedLock> LockedPayPeriods { get; set; } = new();
        public List<SeedBusiness> Businesses { get; set; } = new();
    }

    public class SeedEmployee
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public int LanguageId { get; set; }
        public bool Active { get; set; } = true;
        /// <summary>The PIN the host app signs this employee in with.</summary>
        public string Pin { get; set; }
    }

    public class SeedLocation
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public List<Guid> CostCodeIds { get; set; } = new();
    }

    public class SeedCostCode
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string NameSpanish { get; set; }
        public string NameFrench { get; set; }
        public bool Active { get; set; } = true;
        public bool IsDefault { get; set; }
        public int Color { get; set; }
    }

    /// <summary>A shift that repeats every week on the given day.</summary>
    public class SeedShift
    {
        public Guid EmployeeId { get; set; }
        public DayOfWeek Day { get; set; }
        public TimeSpan From { get; set; }
        public TimeSpan To { get; set; }
        public Guid LocationId { get; set; }
        public Guid CostCodeId { get; set; }
    }

    /// <summary>Worked time, DaysAgo days before the server starts; a missing Stop is left open.</summary>
    public class SeedTimeRecord
    {
        public Guid EmployeeId { get; set; }
        public int DaysAgo { get; set; }
        public TimeSpan? Start { get; set; }
        public TimeSpan? Stop { get; set; }
        public Guid LocationId { get; set; }
        public Guid CostCodeId { get; set; }
    }

    /// <summary>A pay period closed to changes, by its offset from the current one when the server starts.</summary>
    public class SeedLock
    {
        public Guid EmployeeId { get; set; }
        public int Offset { get; set; }
        public bool Approved { get; set; }
    }

    public class SeedBusiness
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public double Rating { get; set; }
        public int ReviewCount { get; set; }
        public string Url { get; set; }
        public string City { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
