namespace Mobile.AndroidOS.Views
{
    /// <summary>
    /// Contract for the sign-in screen.
    /// </summary>
    public interface ISignInFragment
    {
        /// <summary>
        /// Indicates that the login has failed
        /// </summary>
        void ShowError();
    }
}
