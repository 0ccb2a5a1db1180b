namespace Fabric.ViewModels
{
    public static class LocalizationConstants
    {
        /// <summary>
        /// The employeeLanguage setting's values.
        /// </summary>
        public enum Language
        {
            ENGLISH = 0,
            SPANISH = 1,
            FRENCH = 2
        }
    }
}
