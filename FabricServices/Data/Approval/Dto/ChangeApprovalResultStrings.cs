/*
 * Lists the outcome codes of an approval change as string constants, each equal to its own
 * identifier through nameof.
 */
namespace Fabric.Services.Data.Approval.Dto
{
    public static class ChangeApprovalResultStrings
    {
        /// <summary>
        /// Success is the only value naming a positive outcome; every other constant here names a
        /// kind of failure.
        /// </summary>
        public const string Success = nameof(Success);
        public const string GeneralFailure = nameof(GeneralFailure);
        public const string InvalidPayPeriodOffset = nameof(InvalidPayPeriodOffset);
        public const string InvalidApprovalType = nameof(InvalidApprovalType);
        public const string AuthorizationFailure = nameof(AuthorizationFailure);
        public const string InvalidApprover = nameof(InvalidApprover);
        public const string InvalidPayPeriodState = nameof(InvalidPayPeriodState);
        public const string InvalidApprovalState = nameof(InvalidApprovalState);
    }
}
