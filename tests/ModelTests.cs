/*
 * Checks that a batch request lays its entries end to end from its start time. Each entry begins
 * where the previous one ended and stops one second before its hours run out, and every entry
 * carries the batch's location.
 */
using System;
using System.Linq;
using Fabric.Model.DataObjects;
using Xunit;

namespace Fabric.Tests
{
    public class ModelTests
    {
        [Fact]
        public void BatchEntriesFollowEachOtherAndEndOneSecondEarly()
        {
            var start = new DateTime(2026, 3, 2, 8, 0, 0);
            var employee = Guid.NewGuid();
            var location = Guid.NewGuid();
            var batch = new BatchRequest(start, employee, location);
            batch.AddEntry(2, Guid.Empty);
            batch.AddEntry(3, Guid.Empty);

            var entries = batch.GetEntries().ToList();

            Assert.Equal(start, entries[0].Start);
            // From 08:00, a 2-hour entry stops at 09:59:59. The next one, of 3 hours, starts at
            // 10:00 and stops at 12:59:59.
            Assert.Equal(start.AddHours(2).AddSeconds(-1), entries[0].Stop);
            Assert.Equal(start.AddHours(2), entries[1].Start);
            Assert.Equal(start.AddHours(5).AddSeconds(-1), entries[1].Stop);
            Assert.All(entries, e => Assert.Equal(location, e.LocationId));
        }
    }
}
