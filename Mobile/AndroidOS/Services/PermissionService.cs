/*
 * Answers permission queries by checking runtime grants against the application context.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Fabric.Services;

namespace Mobile.AndroidOS.Services
{
    internal class PermissionService : IPermissionService
    {
        /// <summary>
        /// Only Location is handled; any other value throws.
        /// </summary>
        public bool HasPermission(Permission permission)
        {
            switch (permission)
            {
                case Permission.Location:
                    // Location counts as granted when coarse location is granted. No activity is
                    // needed, because the application context is used.
                    return ContextCompat.CheckSelfPermission(Application.Context, "android.permission.ACCESS_COARSE_LOCATION") == Android.Content.PM.Permission.Granted;
                default:
                    throw new ArgumentException("Unhandled permission " + permission.ToString());
            }
        }
    }
}
