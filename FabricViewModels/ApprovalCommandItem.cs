/*
 * Holds an approval state, whether it may change, and a button label.
 */
namespace Fabric.ViewModels
{
    public class ApprovalCommandItem
    {
        public bool IsApproved { get; set; }
        public bool CanChangeApproval { get; set; }
        public string ButtonText { get; set; }
    }
}
