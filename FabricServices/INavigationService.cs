/*
 * Presents and dismisses screens for a sender with extras, and shows snackbar messages. It also
 * shows a prompt with two button texts, whose task returns the answer as a bool.
 */
using System;
using System.Threading.Tasks;

namespace Fabric.Services
{
	public interface INavigationService
    {
        void Present(Guid senderId, Screen screen, Extras extras);

        void Dismiss(Guid senderId, Screen screen, Extras extras);

        void ShowSnackbar(string message);

        Task<bool> ShowPrompt(string title, string message, string positiveText, string negativeText);
    }
}
