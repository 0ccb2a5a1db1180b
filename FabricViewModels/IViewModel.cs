using System;
using Fabric.Services;


namespace Fabric.ViewModels
{
	/**
	 * \brief Defines the redux interface view models.
	 */
    public interface IViewModel
    {
        /**
         * \brief A concrete view model implementing this interface will create a new screen instance.
         */
        Screen Screen { get; }

        /**
         * \brief Unique identifier for this view model instance/object.
         */
        Guid Id { get; }

        /**
         * \brief Stub subscription method. 
         */
        void Bind();
        /**
         * \brief Stub subscription removal method.
         */
        void Unbind();

        /**
         * \brief Prepares the subscriptions that observe data state for a particular screen.
         */
        void InitialUpdate();
        /**
         * \brief Save off a local copy of the current data object state.
         *
         * \details Data object state is needed to correctly update the UI (represented by the view model).
         */
        void Update();

        /**
         * \brief dismiss a screen and process its arguments
         *
         * \param[in] screen the screen enumeration
         * \param[in] extras the extra parameters
         */
        void ScreenDismissed(Screen screen, string extras);
    
        /**
         * \brief Relay command to dismiss/go to the previous screen
         */
        RelayCommand DismissCommand { get; }
    }
}
