/*
 * Collects named pass/fail results and free-text log lines. Each result is also echoed through
 * Trace as it is added. ToString returns "Passed" or a list of per-test failure counts, followed
 * by the accumulated log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fabric.JobClock.Diagnostics
{
    public class Report
    {
        /// <summary>
        /// The key is the test name and the list holds every result for it in the order added; a
        /// repeated name appends instead of replacing.
        /// </summary>
        public Dictionary<string, List<ReportItem>> Items { get; set; }
        private StringBuilder _log;

        public Report()
        {
            Items = new Dictionary<string, List<ReportItem>>();
            _log = new StringBuilder();
        }

        public void AddLog(string entry)
        {
            _log.AppendLine(entry);
        }

        private void AddItem(string test, TestResult result, string details)
        {
            if (!Items.ContainsKey(test))
            {
                Items[test] = new List<ReportItem>();
            }

            Items[test].Add(new ReportItem
            {
                Result = result,
                Details = details
            });

            // When details is null, the bracketed part is left out of the trace line.
            if (details == null)
            {
                Trace.Message($"{test}: {result}");
            }
            else
            {
                Trace.Message($"{test}: {result} ({details})");
            }
        }

        public void AddPass(string test, string details = null)
        {
            AddItem(test, TestResult.Pass, details);
        }

        public void AddFail(string test, string details = null)
        {
            AddItem(test, TestResult.Fail, details);
        }

        public override string ToString()
        {
            // Failures are summed across all tests; any single failure switches the output to the
            // failure listing.
            var failCount = 0;
            foreach (var key in Items.Keys)
            {
                var passed = Items[key].Count(x => x.Result == TestResult.Pass);
                var failed = Items[key].Count(x => x.Result == TestResult.Fail);
                failCount += failed;
            }

            if (failCount == 0)
            {
                return "Passed" + Environment.NewLine + _log.ToString();
            }

            // One line per test with failures; a test that failed twice prints "
            // Collection-1000:2".
            var fail = new StringBuilder("Failed:\n");
            foreach (var key in Items.Keys)
            {
                var failed = Items[key].Count(x => x.Result == TestResult.Fail);
                if (failed > 0)
                {
                    fail.Append($"  {key}:{failed}\n");
                }
            }

            return fail.ToString() + Environment.NewLine + _log.ToString();
        }
    }
}
