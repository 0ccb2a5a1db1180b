using System;


namespace Fabric.ViewModels
{
    /**
     * \brief Interface that defines a callback for the Clocked In Details view.
     */
    public interface IClockInCallback
    {
        /**
         * \brief Jump to Clock In (in an alternate job) when this button is pressed.
         *
         * \param[in] locationName Name of the alternate location to prepopulate the Clock In screen.
         * \param[in] locationId ID of the alternate location to prepopulate the Clock In screen.
         * \param[in] costCodeName Name of the cost code to prepopulate the Clock In screen.
         * \param[in] costCodeId ID of the cost code to prepopulate the Clock In screen.
         */
        void OnClockInPressed(string locationName, Guid locationId, string costCodeName, Guid costCodeId);
    }
}
