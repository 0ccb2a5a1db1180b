// Stand-in for the company's REST API, identity service and business search (see Program.cs):
// the state it keeps in memory and what it computes from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CloudApi
{
    public class TimeRecord
    {
        public string Id { get; } = Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
        public Guid EmployeeId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? Stop { get; set; }
        public Guid LocationId { get; set; }
        public Guid CostCodeId { get; set; }
        public DateTime Date => (Start ?? Stop).Value.Date;
        public double? Hours => Start.HasValue && Stop.HasValue ? Math.Round((Stop.Value - Start.Value).TotalHours, 2) : null;
    }

    public class Store
    {
        public const int MissingStart = 1, MissingStop = 2, MissingLocation = 4, MissingCostCode = 8, Overlapping = 16;
        private const double WeeklyRegularHours = 40;

        private readonly object _lock = new object();
        private readonly Dictionary<string, (Guid EmployeeId, DateTime Expires)> _tokens = new();
        private readonly List<TimeRecord> _records = new();
        private readonly Dictionary<(Guid, DateTime), bool> _approvals = new();
        private readonly HashSet<(Guid, DateTime)> _locks = new();

        public Store(Seed seed)
        {
            Seed = seed;
            var today = DateTime.Today;
            foreach (var r in seed.TimeRecords)
            {
                var day = today.AddDays(-r.DaysAgo);
                _records.Add(new TimeRecord
                {
                    EmployeeId = r.EmployeeId, LocationId = r.LocationId, CostCodeId = r.CostCodeId,
                    Start = r.Start.HasValue ? day + r.Start.Value : null,
                    Stop = r.Stop.HasValue ? day + r.Stop.Value : null
                });
            }
            foreach (var l in seed.LockedPayPeriods)
            {
                var period = PayPeriod(l.Offset);
                _locks.Add((l.EmployeeId, period.Start));
                _approvals[(l.EmployeeId, period.Start)] = l.Approved;
            }
        }

        public Seed Seed { get; }

        public SeedEmployee Employee(Guid id) => Seed.Employees.FirstOrDefault(e => e.Id == id);

        public SeedLocation Location(Guid id) => Seed.Locations.FirstOrDefault(l => l.Id == id);

        public SeedCostCode CostCode(Guid id) => Seed.CostCodes.FirstOrDefault(c => c.Id == id);

        /// <summary>A token for an active employee of the company, or null.</summary>
        public (string Token, int Lifetime)? IssueToken(string clientId, Guid companyId, Guid employeeId)
        {
            if (string.IsNullOrEmpty(clientId) || companyId != Seed.CompanyId || Employee(employeeId)?.Active != true) return null;
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            lock (_lock) _tokens[token] = (employeeId, DateTime.Now.AddSeconds(Seed.TokenLifetimeSeconds));
            return (token, Seed.TokenLifetimeSeconds);
        }

        /// <summary>The employee a valid token was issued to, or null.</summary>
        public Guid? CheckToken(string token)
        {
            lock (_lock)
            {
                return token != null && _tokens.TryGetValue(token, out var t) && t.Expires > DateTime.Now ? t.EmployeeId : null;
            }
        }

        /// <summary>
        /// Punches are paired per employee in the order posted: a punch on a work cost code starts a
        /// record, and a punch on the break cost code ends the open one. A break with nothing open
        /// makes a record with no start; a record never ended has no stop.
        /// </summary>
        public void AddPunches(IEnumerable<(Guid EmployeeId, Guid CostCodeId, Guid LocationId, DateTime Time)> punches)
        {
            lock (_lock)
            {
                var open = new Dictionary<Guid, TimeRecord>();
                foreach (var p in punches)
                {
                    if (p.CostCodeId == Seed.BreakCostCodeId)
                    {
                        if (open.Remove(p.EmployeeId, out var record)) record.Stop = p.Time;
                        else _records.Add(new TimeRecord { EmployeeId = p.EmployeeId, LocationId = p.LocationId, Stop = p.Time });
                    }
                    else
                    {
                        var record = new TimeRecord { EmployeeId = p.EmployeeId, LocationId = p.LocationId, CostCodeId = p.CostCodeId, Start = p.Time };
                        open[p.EmployeeId] = record;
                        _records.Add(record);
                    }
                }
            }
        }

        public List<TimeRecord> Records(Guid employeeId)
        {
            lock (_lock) return _records.Where(r => r.EmployeeId == employeeId).OrderBy(r => r.Start ?? r.Stop).ToList();
        }

        public int Problems(TimeRecord record, List<TimeRecord> all)
        {
            var bits = 0;
            if (!record.Start.HasValue) bits |= MissingStart;
            if (!record.Stop.HasValue) bits |= MissingStop;
            if (Location(record.LocationId) == null) bits |= MissingLocation;
            if (CostCode(record.CostCodeId) == null) bits |= MissingCostCode;
            if (record.Start.HasValue && record.Stop.HasValue && all.Any(o => o != record && o.Start < record.Stop && o.Stop > record.Start))
                bits |= Overlapping;
            return bits;
        }

        /// <summary>
        /// Regular and overtime hours of each record: in each week, the first 40 hours worked are
        /// regular and the rest overtime (OT1).
        /// </summary>
        public Dictionary<TimeRecord, (double Reg, double Ot1)> Hours(List<TimeRecord> records, DayOfWeek startDayOfWeek)
        {
            var result = new Dictionary<TimeRecord, (double, double)>();
            foreach (var week in records.Where(r => r.Hours.HasValue).GroupBy(r => StartOfWeek(r.Date, startDayOfWeek)))
            {
                double worked = 0;
                foreach (var r in week.OrderBy(r => r.Start))
                {
                    var reg = Math.Max(0, Math.Min(r.Hours.Value, WeeklyRegularHours - worked));
                    worked += r.Hours.Value;
                    result[r] = (Math.Round(reg, 2), Math.Round(r.Hours.Value - reg, 2));
                }
            }
            return result;
        }

        public static DateTime StartOfWeek(DateTime date, DayOfWeek startDayOfWeek)
            => date.Date.AddDays(-((7 + (date.DayOfWeek - startDayOfWeek)) % 7));

        public static string WeekId(Guid employeeId, DateTime startOfWeek)
            => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes($"{employeeId}{startOfWeek:yyyyMMdd}"))).Substring(0, 24).ToLowerInvariant();

        /// <summary>The pay period offset periods from the one holding today; End is its last day.</summary>
        public (DateTime Start, DateTime End) PayPeriod(int offset)
        {
            var days = (DateTime.Today - Seed.PayPeriodAnchor.Date).Days;
            var index = (int)Math.Floor(days / (double)Seed.PayPeriodDays) + offset;
            var start = Seed.PayPeriodAnchor.Date.AddDays(index * Seed.PayPeriodDays);
            return (start, start.AddDays(Seed.PayPeriodDays - 1));
        }

        public string Availability(Guid employeeId, DateTime periodStart)
        {
            lock (_lock)
            {
                var approved = _approvals.TryGetValue((employeeId, periodStart), out var a) && a;
                if (_locks.Contains((employeeId, periodStart))) return approved ? "LockedForUnapproval" : "LockedForApproval";
                return approved ? "Approved" : "NotApproved";
            }
        }

        /// <summary>Approves or unapproves an open pay period; a locked one refuses.</summary>
        public string ChangeApproval(Guid employeeId, DateTime periodStart, bool approve)
        {
            lock (_lock)
            {
                if (_locks.Contains((employeeId, periodStart))) return "InvalidPayPeriodState";
                _approvals[(employeeId, periodStart)] = approve;
                return "Success";
            }
        }

        /// <summary>Weekly shifts of the employee that start within the range.</summary>
        public IEnumerable<(SeedShift Shift, DateTime From, DateTime To)> Shifts(Guid employeeId, DateTime from, DateTime to)
        {
            for (var day = from.Date; day <= to; day = day.AddDays(1))
                foreach (var s in Seed.Shifts.Where(s => s.EmployeeId == employeeId && s.Day == day.DayOfWeek))
                    if (day + s.From >= from && day + s.From <= to)
                        yield return (s, day + s.From, day + s.To);
        }

        public static double DistanceMeters(double lat1, double lon1, double lat2, double lon2)
        {
            double Rad(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Rad(lat2 - lat1) / 2), 2)
                    + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(Rad(lon2 - lon1) / 2), 2);
            return 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
