/*
 * Builds the Android dependency container and hands it to the shared setup, together with the same
 * user settings and notification service objects. Any exception during registration is logged with
 * a "SETP:" prefix and swallowed, so the app carries on with whatever got registered.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Views;
using DryIoc;
using Fabric.Android.Services;
using Fabric.Services;
using Fabric.Services.Interfaces;
using ReactiveUI;
using Splat;

namespace Mobile.AndroidOS
{
    public static class Setup
    {
        public static void RegisterServices()
        {
            try
            {
                var c = new global::DryIoc.Container();

                var userSettings        = new Services.UserSettings();
                var notificationService = new Services.NotificationService();

                // These two are registered as the exact objects created above, so resolving them
                // yields the same instances passed to the shared setup.
                c.UseInstance<IUserSettings>     (userSettings);
                c.Register<Context>              (Made.Of(() => Application.Context));
                // Type registrations use DryIoc's default transient reuse, so each resolve creates
                // a new service object.
                c.Register<IDirectionsService, DirectionsService>();
                c.UseInstance<INotificationService>(notificationService);
                c.Register<IPermissionService,     Services.PermissionService>();
                c.Register<IConnectivityService,   Services.ConnectivityService>();
                c.Register<IPositionService,       Services.PositionService>();
                c.Register<IAppLauncherService,    Services.AppLauncherService>();
                c.Register<IDeviceInfoService,     Services.DeviceInfoService>();
                c.Register<Fabric.Services.INavigationService, Services.NavigationService>();

                Locator.CurrentMutable.Register<IBindingTypeConverter>(() => new global::Mobile.AndroidOS.ValueConverters.BoolToViewStatesConverter(ViewStates.Invisible, ViewStates.Visible));

                global::Mobile.Shared.Setup.RegisterServices(c, userSettings, notificationService);
            }
            catch (Exception e)
            {
                LogHost.Default.Error(e, "SETP:" + e.Message);
            }
        }
    }
}
