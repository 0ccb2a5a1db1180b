/*
 * Exercises the approval summary, detail and signature screens against pay periods kept on the
 * ApiServer, with the same per-test app start as the other classes. The summary's approve button
 * toggles a period between approved and unapproved on the server. With the approvalSignature
 * setting given, that button opens the signature screen instead, whose closing result the summary
 * then shows. Failures reach the user as snackbars, which the tests read from the host's events.
 */
using System;
using Xunit;

namespace Fabric.Tests
{
    /// <summary>
    /// The approval screens against the pay periods on the API stand-in.
    /// </summary>
    [Collection("App")]
    public class ApprovalTests
    {
        private readonly ApiServer _server;

        public ApprovalTests(ApiServer server)
        {
            _server = server;
        }

        [Fact]
        public void SummaryShowsProblemsDetailsAndTakesApproval()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            app.Settings.SetLong("employeePermissions", 1L << 28);
            // Two identical punches at the same time overlap each other, which the summary reports
            // as an Overlapping Time problem.
            TimeTests.Punch(ApiServer.Alex, DateTime.Today.AddHours(1), 2);
            TimeTests.Punch(ApiServer.Alex, DateTime.Today.AddHours(1), 2);

            app.Open("ApprovalSummaryFragment");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Unapproved" && app.Shows("ProblemsHeader")));
            Assert.Contains("Overlapping Time", app.Text("ProblemTextView"));

            app.Tap("DetailsButton");
            Assert.Equal("ApprovalDetailFragment", app.Top.GetType().Name);
            Assert.True(app.WaitFor(() => app.Shows("ProblemsIcon")));
            app.Back();
            Assert.Equal("ApprovalSummaryFragment", app.Top.GetType().Name);

            app.Tap("ApproveButton");
            // Approving flips both the status text and the button label; tapping again reverts the
            // period.
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Approved" && app.Text("ApproveButton") == "Unapprove"));
            app.Tap("ApproveButton");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Unapproved"));

            // With an unreachable API, changing the period fails and shows the retry snackbar.
            // Restoring the host lets the next approval go through.
            app.Settings.SetString("connectApiUrl", "127.0.0.1:1");
            app.Tap("PrevButton");
            Assert.True(app.WaitFor(() => app.TakeEvents().Contains("snackbar: There was a problem, try again.")));
            app.Settings.SetString("connectApiUrl", _server.Host);
            app.Tap("ApproveButton");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Approved"));
            // Reopening the summary reloads it from the server, so seeing Approved again shows the
            // approval was stored there.
            app.Open("ApprovalSummaryFragment");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Approved"));
            app.Tap("ApproveButton");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Unapproved"));

            var current = app.Text("WeekText");
            app.Tap("PrevButton");
            // Moving to an earlier week changes the week text and reveals the Next button.
            Assert.True(app.WaitFor(() => app.Text("WeekText") != current && app.Shows("NextButton")));
        }

        [Fact]
        public void LockedPeriodShowsItsStateAndRefusesAChange()
        {
            // This employee's previous period comes back approved, with the approve button
            // disabled.
            using var app = Apps.Start(_server, ApiServer.Maria);
            app.Open("ApprovalSummaryFragment");
            Assert.True(app.WaitFor(() => app.Shows("PrevButton")));
            app.Tap("PrevButton");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Approved" && app.Shows("NextButton")));
            Assert.False(app.Find("ApproveButton").Enabled);

            // The JSON argument opens the signature screen for the previous period directly,
            // without going through the summary.
            app.Open("ApprovalSignatureFragment", "{\"selectedPayPeriod\":\"Previous\"}");
            app.Draw("SignatureView", (60, 60), (200, 120));
            app.TakeEvents();
            app.Tap("SubmitButton");
            Assert.True(app.WaitFor(() => app.TakeEvents().Contains("snackbar: Unable to approve")));
            // After the refusal the busy view must clear, and the signature screen must stay open.
            Assert.True(app.WaitFor(() => !((dynamic)app.Top).IsBusyViewVisible));
            Assert.Equal("ApprovalSignatureFragment", app.Top.GetType().Name);
        }

        [Fact]
        public void SignatureIsSentWithTheApprovalAndTheSummaryFollows()
        {
            using var app = Apps.Start(_server, ApiServer.Alex);
            // With this setting, the approve button routes through the signature screen instead of
            // approving at once.
            app.Settings.SetString("approvalSignature", "signature");
            app.Settings.SetLong("employeePermissions", 1L << 28);
            app.Open("ApprovalSummaryFragment");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Unapproved" && app.Find("ApproveButton").Enabled));

            app.Tap("ApproveButton");
            Assert.Equal("ApprovalSignatureFragment", app.Top.GetType().Name);
            app.TakeEvents();
            app.Tap("SubmitButton");
            // Submitting before anything is drawn is refused with a snackbar.
            Assert.Contains("snackbar: Signature is required.", app.TakeEvents());
            // A stroke through three points hides the watermark, and the signature can then be
            // submitted.
            app.Draw("SignatureView", (60, 60), (200, 120), (340, 80));
            Assert.False(app.Shows("SignatureWatermarkLabel"));
            app.Tap("SubmitButton");

            Assert.True(app.WaitFor(() => app.Top.GetType().Name == "ApprovalSummaryFragment" && app.Text("ApprovalStatusText") == "Approved"));
            // The signature screen closes with a result carrying IsApproved true, and the summary
            // shows the new status.
            Assert.Contains(app.TakeEvents(), e => e.StartsWith("closed ApprovalSignatureFragment") && e.Contains("\"IsApproved\":true"));
            app.Tap("ApproveButton");
            Assert.True(app.WaitFor(() => app.Text("ApprovalStatusText") == "Unapproved"));
        }
    }
}
