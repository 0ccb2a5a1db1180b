/*
 * Names the approval states as string constants; nameof makes each value equal its identifier, so
 * Approved is "Approved".
 */
namespace Fabric.Services.Data.Approval.Dto
{
    public static class ApprovalAvailabilityStrings
    {
        public const string Approved = nameof(Approved);
        public const string NotApproved = nameof(NotApproved);
        public const string LockedForApproval = nameof(LockedForApproval);
        public const string LockedForUnapproval = nameof(LockedForUnapproval);
    }
}
