// Stand-in for the company's REST API, identity service and business search (see Program.cs):
// the routes, with the bodies and replies that the app's Refit interfaces define.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace CloudApi
{
    /// <summary>
    /// Maps all endpoints onto one Store: a token endpoint, a group of routes under a company and
    /// user path, and a business search. Each grouped route first passes a filter that needs a
    /// Bearer token the store accepts and the seed's company id in the path. The filter leaves the
    /// token's employee id in HttpContext.Items, and the approval route compares that id with the
    /// employee being approved. Punches posted to /punch go into the store, so later time record,
    /// hours-worked and summary requests are computed from them. The business search sits outside
    /// the group and checks a key of its own from the seed.
    /// </summary>
    public static class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
            var seed = store.Seed;

            app.MapPost("/connect/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                Guid.TryParse(form["company_id"], out var companyId);
                Guid.TryParse(form["employee_id"], out var employeeId);
                var issued = form["grant_type"] == "client_credentials" ? store.IssueToken(form["client_id"], companyId, employeeId) : null;
                return issued == null
                    ? Results.BadRequest(new { error = "invalid_grant" })
                    : Results.Ok(new { access_token = issued.Value.Token, expires_in = issued.Value.Lifetime, token_type = "Bearer" });
            });

            var api = app.MapGroup("/v3/companies/{companyId:guid}/users/{userId}");
            api.AddEndpointFilter(async (context, next) =>
            {
                var http = context.HttpContext;
                var header = http.Request.Headers.Authorization.ToString();
                var employee = header.StartsWith("Bearer ") ? store.CheckToken(header.Substring(7)) : null;
                if (employee == null) return Results.Unauthorized();
                if ((string)http.Request.RouteValues["companyId"] != seed.CompanyId.ToString()) return Results.StatusCode(403);
                http.Items["employee"] = employee.Value;
                return await next(context);
            });

            api.MapGet("/employees", (int? pageSize, string statusFilter) =>
                seed.Employees
                    .Where(e => statusFilter == "Active" ? e.Active : statusFilter == "Inactive" ? !e.Active : true)
                    .Take(pageSize ?? int.MaxValue)
                    .Select(e => new { id = e.Id, firstName = e.FirstName, middleName = e.MiddleName, lastName = e.LastName, suffix = e.Suffix, employeeNumber = e.Number, languageId = e.LanguageId }));

            api.MapGet("/employees/{employeeId:guid}/timerecords/latest", (Guid employeeId, DateTime? latestDateTime) =>
            {
                var latest = store.Records(employeeId).LastOrDefault();
                return latest == null || (latest.Start ?? latest.Stop) <= latestDateTime
                    ? Results.Ok(new { })
                    : Results.Ok(new { id = latest.Id, employeeId, startTime = latest.Start, stopTime = latest.Stop, locationId = latest.LocationId, costCodeId = latest.CostCodeId });
            });

            api.MapGet("/employees/{employeeId:guid}/timecard/hoursworked", (Guid employeeId, DateTime startDate, DateTime stopDate, string startDayOfWeek) =>
            {
                var employee = store.Employee(employeeId);
                if (employee == null) return Results.NotFound();
                var dayOfWeek = Enum.Parse<DayOfWeek>(startDayOfWeek, true);
                var records = store.Records(employeeId);
                var hours = store.Hours(records, dayOfWeek);
                var weeks = new List<object>();
                for (var week = Store.StartOfWeek(startDate, dayOfWeek); week <= stopDate; week = week.AddDays(7))
                {
                    weeks.Add(new
                    {
                        info = new { id = Store.WeekId(employeeId, week), startOfWeek = week, lastUpdated = DateTime.Now },
                        records = records.Where(r => r.Date >= week && r.Date < week.AddDays(7)).Select(r => TimeRecordDto(store, r, records, hours)).ToList()
                    });
                }
                return Results.Ok(new
                {
                    info = new { employeeId, employeeFirstName = employee.FirstName, employeeMiddleName = employee.MiddleName, employeeLastName = employee.LastName, employeeSuffix = employee.Suffix, employeeNumber = employee.Number },
                    results = weeks
                });
            });

            api.MapPost("/punch", (PunchBatch punches, bool? batch) =>
            {
                if (punches?.creates == null || punches.creates.Any(c => store.Employee(c.employeeId) == null)) return Results.BadRequest();
                store.AddPunches(punches.creates.Select(c => (c.employeeId, c.costCodeId, c.locationId, c.punchTime)));
                return Results.Ok();
            });

            api.MapGet("/schedule/shifts", (Guid entityId, DateTime fromDate, DateTime toDate) =>
            {
                var employee = store.Employee(entityId);
                if (employee == null) return Results.NotFound();
                var shifts = store.Shifts(entityId, fromDate, toDate).Select((s, i) =>
                {
                    var location = store.Location(s.Shift.LocationId);
                    var costCode = store.CostCode(s.Shift.CostCodeId);
                    return new
                    {
                        shiftId = DeterministicGuid($"{entityId}{s.From:O}{i}"),
                        fromDate = new DateTimeOffset(s.From), toDate = new DateTimeOffset(s.To),
                        costCodeId = costCode?.Id, costCodeNumber = costCode?.Number, costCodeName = costCode?.Name,
                        costCodeNameSpanish = costCode?.NameSpanish, costCodeNameFrench = costCode?.NameFrench,
                        locationId = location?.Id, locationNumber = location?.Number, locationName = location?.Name,
                        locationAddress = location == null ? null : new
                        {
                            Address1 = location.Address1, Address2 = location.Address2, City = location.City, State = location.State,
                            Zip = location.Zip, Latitude = location.Latitude, Longitude = location.Longitude
                        }
                    };
                }).ToList();
                return Results.Ok(new
                {
                    results = new[]
                    {
                        new
                        {
                            employeeId = employee.Id, employeeNumber = employee.Number, employeeFirstName = employee.FirstName,
                            employeeMiddleName = employee.MiddleName, employeeLastName = employee.LastName, employeeSuffix = employee.Suffix, shifts
                        }
                    }
                });
            });

            api.MapGet("/employees/{employeeId:guid}/timecard/summary", (Guid employeeId, int payPeriod) =>
            {
                var employee = store.Employee(employeeId);
                if (employee == null) return Results.NotFound();
                var period = store.PayPeriod(payPeriod);
                var records = store.Records(employeeId);
                var inPeriod = records.Where(r => r.Date >= period.Start && r.Date <= period.End).ToList();
                var hours = store.Hours(records, seed.PayPeriodAnchor.DayOfWeek);
                return Results.Ok(new
                {
                    employee = new { id = employee.Id, number = employee.Number, firstName = employee.FirstName, middleName = employee.MiddleName, lastName = employee.LastName, suffix = employee.Suffix },
                    previousPayPeriod = Range(store.PayPeriod(payPeriod - 1)),
                    currentPayPeriod = Range(period),
                    nextPayPeriod = Range(store.PayPeriod(payPeriod + 1)),
                    regular = inPeriod.Where(hours.ContainsKey).Sum(r => hours[r].Reg),
                    ot1 = inPeriod.Where(hours.ContainsKey).Sum(r => hours[r].Ot1),
                    ot2 = 0.0,
                    approvalAvailability = store.Availability(employeeId, period.Start),
                    exceptions = inPeriod.Select(r => new { timeRecordTime = r.Start ?? r.Stop, exceptionType = store.Problems(r, records) })
                        .Where(p => p.exceptionType != 0)
                });
            });

            api.MapPost("/approvals/{employeeId:guid}", (HttpContext http, Guid employeeId, ApprovalChange change) =>
            {
                string result;
                var period = store.PayPeriod(change.payPeriodOffset);
                if (change.payPeriodOffset != 0 && change.payPeriodOffset != -1) result = "InvalidPayPeriodOffset";
                else if (change.approvalType != "Employee") result = "InvalidApprovalType";
                else if ((Guid)http.Items["employee"] != employeeId) result = "InvalidApprover";
                else if (change.signature != null && !IsPng(change.signature, change.mimetype)) result = "GeneralFailure";
                else result = store.ChangeApproval(employeeId, period.Start, change.approve);
                return new { result, approvalAvailability = store.Availability(employeeId, period.Start) };
            });

            api.MapGet("/locations/{locationId:guid}/viewsets", (Guid locationId) =>
            {
                var location = store.Location(locationId);
                if (location == null) return Results.NotFound();
                return Results.Ok(location.CostCodeIds.Select(store.CostCode).Where(c => c != null).Select(c => new
                {
                    isDefault = c.IsDefault, color = c.Color, isActive = c.Active, excludeFromPolicyGroup = false,
                    id = c.Id, description = c.Name, type = "CostCode", activityNumber = c.Number, notes = (string)null
                }));
            });

            api.MapPost("/privacypolicy/accepted", (PrivacyAcceptance acceptance) => string.IsNullOrEmpty(acceptance?.Version) ? Results.BadRequest() : Results.Ok());

            // Yelp's business search matches the term as free text, allows a radius of at most
            // 40000 meters and a limit of at most 50, and returns many fields per business. This
            // stub keeps only businesses whose category equals the term. It applies the 40000
            // meter cut only when coordinates are given and otherwise matches the city. It puts no
            // cap on the limit and returns five fields.
            app.MapGet("/v3/businesses/search", (HttpRequest request, string term, string location, double? latitude, double? longitude, int? limit) =>
            {
                if (request.Headers.Authorization.ToString() != "Bearer " + seed.YelpApiKey) return Results.Unauthorized();
                var found = seed.Businesses
                    .Where(b => string.Equals(b.Category, term, StringComparison.OrdinalIgnoreCase))
                    .Select(b => new
                    {
                        Business = b,
                        Distance = latitude.HasValue && longitude.HasValue ? Store.DistanceMeters(latitude.Value, longitude.Value, b.Latitude, b.Longitude) : 0
                    })
                    .Where(b => latitude.HasValue && longitude.HasValue ? b.Distance <= 40000 : string.Equals(b.Business.City, location, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(b => b.Distance)
                    .ToList();
                return Results.Ok(new
                {
                    total = found.Count,
                    businesses = found.Take(limit ?? 20).Select(b => new
                    {
                        name = b.Business.Name, rating = b.Business.Rating, review_count = b.Business.ReviewCount, url = b.Business.Url, distance = Math.Round(b.Distance, 1)
                    })
                });
            });
        }

        private static object TimeRecordDto(Store store, TimeRecord r, List<TimeRecord> all, Dictionary<TimeRecord, (double Reg, double Ot1)> hours)
        {
            var location = store.Location(r.LocationId);
            var costCode = store.CostCode(r.CostCodeId);
            var problems = store.Problems(r, all);
            var worked = hours.TryGetValue(r, out var h) ? h : ((double, double)?)null;
            return new
            {
                id = r.Id, date = r.Date,
                locationName = location?.Name, locationNumber = location?.Number, locationId = r.LocationId,
                costCodeName = costCode?.Name, costCodeNumber = costCode?.Number, costCodeId = r.CostCodeId,
                startTime = r.Start, stopTime = r.Stop,
                ot1 = worked?.Item2, ot2 = worked.HasValue ? 0.0 : (double?)null, reg = worked?.Item1,
                exceptions = problems == 0 ? null : new { timeRecordTime = r.Start ?? r.Stop, exceptionType = problems }
            };
        }

        private static object Range((DateTime Start, DateTime End) period) => new { startDate = period.Start, endDate = period.End };

        private static Guid DeterministicGuid(string text)
            => new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text)));

        private static bool IsPng(string base64, string mimetype)
        {
            try
            {
                var bytes = Convert.FromBase64String(base64);
                return mimetype == "image/png" && bytes.Length > 8 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G';
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public class PunchBatch
        {
            public List<Guid> employeeIds { get; set; }
            public string startDate { get; set; }
            public string endDate { get; set; }
            public List<PunchCreate> creates { get; set; }
        }

        public class PunchCreate
        {
            public int rawEventTypeId { get; set; }
            public Guid employeeId { get; set; }
            public Guid costCodeId { get; set; }
            public Guid locationId { get; set; }
            public DateTime punchTime { get; set; }
            public int alternateKey { get; set; }
        }

        public class ApprovalChange
        {
            public int payPeriodOffset { get; set; }
            public bool approve { get; set; }
            public string approvalType { get; set; }
            public string deviceType { get; set; }
            public string signature { get; set; }
            public string mimetype { get; set; }
        }

        public class PrivacyAcceptance
        {
            public string Version { get; set; }
        }
    }
}
