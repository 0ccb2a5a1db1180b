namespace Fabric.ViewModels
{
    /**
     * \brief Interface that defines a callback for the Shift Details view
     */
    public interface IShiftDetailsCallback
    {
        /**
         * \brief Jump to ShiftDetails when this button is pressed
         *
         * \param[in] parameters Collection of values to prepopulate the ShiftDetails screen 
	 */
        void OnShiftDetailsPressed(ShiftDetailsParameters parameters);
    }
}
