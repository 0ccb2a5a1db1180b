using System;
namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Contract shared by fragments hosted in a parent container.
    /// </summary>
    public interface IBaseFragment
    {
        /// <summary>
        /// Identifies the view model that backs this fragment.
        /// </summary>
        string ViewModelId();

        /// <summary>
        /// Invoked by the parent container to notify that a Fragment
        /// is being dismissed which can no longer accept input.
        /// </summary>
        /// <param name="screen">The dismissed screen command name</param>
        /// <param name="extras">String extras, usually in JSON, for the dismissed screen</param>
        void ScreenDismissed(string screen, string extras);
    }
}
