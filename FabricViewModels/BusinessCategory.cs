namespace Fabric.ViewModels
{
    /**
     * \brief Enum that represents what industry a tenant is categorized with.
     */
    public enum BusinessCategory
    {
        /**
         * \brief Hospital
         */
        Hospital,
        /// <summary>
        /// Implicit values: Hospital is 0 and Restaurant is 1. Reordering changes them.
        /// </summary>
        Restaurant
    }
}
