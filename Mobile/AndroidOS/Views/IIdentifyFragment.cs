/*
 * Reads a job clock serial; sets identify message and assign visibility.
 */
namespace Mobile.AndroidOS.Views
{
    public interface IIdentifyFragment
    {
        string GetJobClockSerial();

        void SetIdentifyMessage(string message);

        void SetIsAssignVisible(bool isVisible);
    }
}
