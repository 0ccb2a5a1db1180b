/*
 * Holds the fields sent to change an approval. The pay period is given as an integer offset, not
 * as dates.
 */
namespace Fabric.Services.Data.Approval.Dto
{
    public class ChangeApprovalRequestDto
    {
        public int payPeriodOffset { get; set; }

        public bool approve { get; set; }

        public string approvalType { get; set; }

        public string deviceType { get; set; }

        public string signature { get; set; }

        public string mimetype { get; set; }
    }
}
