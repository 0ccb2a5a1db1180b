/*
 * Contract with one method, BackPressed, that implementers answer with a bool.
 */
namespace Mobile.AndroidOS
{
    public interface IHostedFragment
    {
        bool BackPressed();
    }
}
