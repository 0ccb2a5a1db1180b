/*
 * Holds one employee's pay-period summary row: regular, two overtime and total hours with their
 * labels, the text and enabled state of a details button, and the underlying PayPeriodSummary.
 */
using Fabric.Model.DataObjects;

namespace Fabric.ViewModels
{
    public class ApprovalSummaryItem
    {
        public string EmployeeName { get; set; }
        public TimeCardHours RegularHours { get; set; }
        public TimeCardHours Overtime1Hours { get; set; }
        public TimeCardHours Overtime2Hours { get; set; }
        public TimeCardHours TotalHours { get; set; }
        public string RegularHoursLabel { get; set; }
        public string Overtime1HoursLabel { get; set; }
        public string Overtime2HoursLabel { get; set; }
        public string TotalHoursLabel { get; set; }
        public string DetailsButtonText { get; set; }
        public PayPeriodSummary Item { get; set; }
        public bool DetailsButtonEnabled { get; set; }
    }
}
