/*
 * Single-method contract for pushing a confirmation message into a view.
 */
namespace Mobile.AndroidOS.Views
{
    public interface IMoveFragment
    {
        void SetConfirmMessage(string message);
    }
}
