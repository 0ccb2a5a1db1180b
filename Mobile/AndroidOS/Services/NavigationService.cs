/*
 * Carries out navigation requests for one fragment. Setup must provide it before any other
 * instance call, because each one reaches the fragment, its activity or its fragment manager
 * through Owner. Present either posts a "navigation" notification for native pages or shows a
 * dialog fragment tagged "dialog". Dismiss closes that tagged dialog, or finishes the activity
 * with the response as its result.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using DryIoc;
using Fabric.Assertions;
using Fabric.Services;
using Fabric.Services.Interfaces;
using Splat;

namespace Mobile.AndroidOS.Services
{
	internal class NavigationService : Fabric.Services.INavigationService, Mobile.AndroidOS.INavigationService
	{
		public Fragment Owner;

		public void Setup(Fragment owner)
		{
			Owner = owner;
		}

		public virtual void Present(Guid viewModelId, Screen screen, Extras extras)
		{
			Assert.IsNotNull(extras);
			// Only the first eight characters of the view model id are logged. Extras must be
			// non-null, since ToJson is called on it here.
			LogHost.Default.Info(string.Format("Navigator:Presenting from view model {0} (of {1}) to show screen {2} with extras {3}", viewModelId.ToString().Substring(0, 8), Owner, screen, extras.ToJson()));

			switch (screen)
			{
				case Screen.ApprovalSignature:
                case Screen.ApprovalDetail:
				case Screen.DataCache:
                case Screen.Collecting:
                case Screen.CollectionDetail:
                case Screen.Identifying:
				case Screen.ParPicker:
				case Screen.WhoAreYouPicker:
				case Screen.PurchaseOrderPicker:
				case Screen.SiteLocationPicker:
				case Screen.RolePicker:
				case Screen.ReportedByPicker:
				case Screen.TeamListPicker:
                case Screen.ShiftDetails:
				case Screen.ClockIn:
				case Screen.ClockOut:
				case Screen.ClockedInList:
				case Screen.CurrentPosition:
				case Screen.EmployeeChooser:
				case Screen.Help:
				case Screen.JobClock:
					// Native pages
					PresentNatively(viewModelId, screen, extras);
					break;

				case Screen.TimeCardGuide:
					// Native dialogs
					PresentDialog(Owner.FragmentManager, new Views.TimeCardGuideFragment(), extras);
					break;

				// Unlisted screens are only logged; nothing is shown.
				default:
					LogHost.Default.Info(string.Format("Screen {0} is not supported by the native DNHostFragment", screen));
					break;
			}
		}

		public virtual void Dismiss(Guid viewModelId, Screen screen, Extras response)
		{
			Assert.IsNotNull(response);
			LogHost.Default.Info(string.Format("Navigator:Dismissing screen {0} (with view model {1} of {2}) with extras {3}", screen, viewModelId.ToString().Substring(0, 8), Owner, response.ToJson()));

            if (screen == Screen.TimeCardGuide ||
                screen == Screen.PrivacyPolicy ||
                screen == Screen.CollectionDetailDialog)
			{
				// The lookup relies on the "dialog" tag that PresentDialog uses. With no fragment
				// under that tag, Dismiss is called on null and throws.
				var dialogFragment = (DialogFragment)Owner.FragmentManager.FindFragmentByTag("dialog");
				dialogFragment.Dismiss();
			}
			else
			{
                // The intent keys match those PresentNatively sends, so whoever receives the
                // activity result can read both the same way.
                var intent = new Intent();
                intent.PutExtra("viewModelId", viewModelId.ToString());
                intent.PutExtra("screen", screen.ToString());
                intent.PutExtra("extras", response.ToJson());
				var activity = Owner.Activity;
				activity.SetResult(Android.App.Result.Ok, intent);
				activity.Finish();
			}
		}

		public void ShowSnackbar(string message)
		{
			SnackbarUtility.SnackbarWithMessage(Owner.Activity, message, null, 2500L, null, null);
		}

		public Task<bool> ShowPrompt(string title, string message, string positiveText, string negativeText)
		{
			var taskCompletionSource = new TaskCompletionSource<bool>();
			var builder = new AlertDialog.Builder(Owner.Context);

			// The dialog is non-cancelable, so only the two buttons close it and complete the task
			// with true or false.
			builder.SetCancelable(false);
			builder.SetTitle(title);
			builder.SetMessage(message);
			builder.SetPositiveButton( positiveText, 
				(senderAlert, args) => 
				{
					taskCompletionSource.SetResult(true);
				});
			builder.SetNegativeButton( negativeText, 
				(senderAlert, args) => 
				{
					taskCompletionSource.SetResult(false);
				});
			builder.Show();

			// The returned task stays pending until a button is tapped; awaiting it does not block
			// the UI thread.
			return taskCompletionSource.Task;
		}

		public static void PresentDialog(FragmentManager fragmentManager, DialogFragment dialog, Extras extras)
		{
			dialog.Arguments = new Bundle();
			dialog.Arguments.PutString("extras", extras.ToJson());
			// The dialog is non-cancelable and shown under the "dialog" tag that Dismiss looks up.
			dialog.Cancelable = false;
			dialog.Show(fragmentManager, "dialog");
		}

		static void PresentNatively(Guid viewModelId, Screen screen, Extras extras)
		{
			var data = new System.Collections.Generic.Dictionary<string, string> { 
				{ "viewModelId", viewModelId.ToString() },
				{ "action", "present" },
				{ "screen", screen.ToString() },
				{ "extras", extras.ToJson() },
			};

			// Uses no instance state, because the notification service comes from the shared
			// container.
			Shared.Ioc.Container.Resolve<INotificationService>().Notify("navigation", data);
		}
	}
}
