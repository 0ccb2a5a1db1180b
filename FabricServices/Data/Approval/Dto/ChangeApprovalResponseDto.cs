/*
 * Holds the result and approval availability of a change, both as plain strings.
 */
namespace Fabric.Services.Data.Approval.Dto
{
    public class ChangeApprovalResponseDto
    {
        public string result { get; set; }

        public string approvalAvailability { get; set; }
    }
}
