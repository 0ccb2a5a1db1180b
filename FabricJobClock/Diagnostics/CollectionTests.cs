/*
 * Bulk-collection stress test over a Connector. For each size, it resets the device and writes
 * that many timestamped touches one command at a time. It then downloads them with a single
 * GetData call and compares each returned record with the touch written at the same index. The
 * outcome goes into a Report under "Collection-<size>", and progress and timing are sent to Trace.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Fabric.JobClock;
using Fabric.JobClock.Commanding;
using Fabric.JobClock.Connecting;

namespace Fabric.JobClock.Diagnostics
{
    public static class CollectionTests
    {
        public static async Task<Report> Run(Connector connector)
        {
            var report = new Report();
            Trace.Message("Starting Collection Test");

            var stopwatch = Stopwatch.StartNew();

            await connector.Invoke(new AuthenticateCommand());
            await connector.Invoke(new SetDownloadSizeCommand());
            var r = new Random();

            // Each list entry is one pass with that many records; there is one pass of 1000 here.
            var sizes = new List<int>
            {
                1000
            };

            foreach (var count in sizes)
            {
                // The pass number comes from IndexOf, so two equal sizes would print the same
                // number.
                Trace.Message($"Pass #{sizes.IndexOf(count) + 1} of {sizes.Count}");

                Trace.Message("Resetting");
                // The reset comes before writing because the check below expects response record i
                // to be touch i from this pass.
                await connector.Invoke(new FactoryDefaultsCommand());

                Trace.Message($"Generating {count} touches");

                var requests = new List<KeytabAddTouchRequest>();
                for (int i = 0; i < count; i++)
                {
                    requests.Add(new KeytabAddTouchRequest
                    {
                        Timestamp = new DateTime(2018, 1, 1, 12, 0, 0).AddMinutes(i),
                        KeytabFamilyCode = 1,
                        KeytabId = TestUtils.GenerateRandomKeytabId(r),
                    });
                }

                Trace.Message("Adding to JobClock");
                for (int i = 0; i < count; i++)
                {
                    await connector.Invoke(new KeytabAddTouchCommand(requests[i]));
                    // Progress is printed every 25 touches, skipping index 0; for example, at i =
                    // 250 of 1000 it prints "25%".
                    if (i > 0 && i % 25 == 0)
                    {
                        Trace.Message($"{(int)(((double)i / count) * 100)}%");
                    }
                }

                Trace.Message("Collecting");
                var collectStopwatch = Stopwatch.StartNew();
                bool success = true;
                // GetData with no request is expected to return all count records in the order
                // they were written.
                var response = (GetDataResponse)await connector.Invoke(new GetDataCommand());

                Trace.Message("Verifying");
                for (int i = 0; i < count; i++)
                {
                    // A record matches only if timestamp, family code and the 6-byte id are all
                    // equal, the id compared byte by byte. One mismatch fails the pass, but the
                    // loop still checks the rest.
                    if (requests[i].Timestamp != response.Records[i].Timestamp
                        || requests[i].KeytabFamilyCode != response.Records[i].FamilyCode
                        || !requests[i].KeytabId.SequenceEqual(response.Records[i].ButtonId))
                    {
                        success = false;
                    }
                }

                var resultStr = success ? "OK" : "FAIL";

                // collectStopwatch starts before GetData and is still running through
                // verification, so the rate covers both; 1000 records in 2500 ms prints "400.0
                // rec/sec".
                Trace.Message($"Result: {resultStr} ({(count / (collectStopwatch.ElapsedMilliseconds / 1000.0)).ToString("F1")} rec/sec)");
                if (success)
                {
                    report.AddPass($"Collection-{count}");
                }
                else
                {
                    report.AddFail($"Collection-{count}");
                }
            }

            // Total time is shown in minutes with one decimal, so 90000 ms prints "1.5".
            Trace.Message("Completed Collection Test (" + (stopwatch.ElapsedMilliseconds / 60000.0).ToString("N1") + " min.)");
            return report;
        }
    }
}
