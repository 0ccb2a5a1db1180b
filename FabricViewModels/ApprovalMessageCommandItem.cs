/*
 * Extends the approval command data with a message text.
 */
namespace Fabric.ViewModels
{
    public class ApprovalMessageCommandItem : ApprovalCommandItem
    {
        public string Message { get; set; }
    }
}
