/*
 * Two-valued result of a diagnostic test: pass or fail.
 */
namespace Fabric.JobClock.Diagnostics
{
    public enum TestResult
    {
        Pass,
        Fail
    }
}
