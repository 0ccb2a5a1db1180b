/*
 * Defines outcome codes for changing an approval, plus a result pairing the outcome with the
 * approval flags.
 */
namespace Fabric.Model.DataObjects
{
    public enum ChangeApprovalResult
    {
        Success,
        GeneralFailure,
        InvalidPayPeriodOffset,
        InvalidApprovalType,
        AuthorizationFailure,
        InvalidApprover,
        InvalidPayPeriodState,
        InvalidApprovalState
    };

    public class ChangeApproval
    {
        /// <summary>
        /// Defaults to Success, the enum's zero value, until it is assigned.
        /// </summary>
        public ChangeApprovalResult Result { get; set; }
        public bool IsApproved { get; set; }
        public bool CanChangeApproval { get; set; }
    }
}
