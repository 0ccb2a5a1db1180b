/*
 * Opens a URI in whichever app handles viewing it, converting the .NET Uri to an Android one
 * through its string form.
 */
using System;

using Android.App;
using Android.Content;
using Android.Net;
using Fabric.Services;

namespace Mobile.AndroidOS.Services
{
    public class AppLauncherService : IAppLauncherService
    {
        public void LaunchWebBrowser(System.Uri uri)
        {
            var intent = new Intent(Intent.ActionView);
            // The application context is not an activity, so the new-task flag is required to
            // start one from it.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetData(Android.Net.Uri.Parse(uri.ToString()));

            Application.Context.StartActivity(intent);
        }
    }
}
