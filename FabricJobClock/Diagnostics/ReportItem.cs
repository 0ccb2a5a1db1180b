/*
 * One recorded outcome: pass or fail, plus optional details text that is null when none was given.
 */
namespace Fabric.JobClock.Diagnostics
{
    public class ReportItem
    {
        public TestResult Result { get; set; }
        public string Details { get; set; }
    }
}
