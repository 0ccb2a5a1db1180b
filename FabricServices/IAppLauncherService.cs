/*
 * Opens a given URI in the device's web browser.
 */
using System;

namespace Fabric.Services
{
    public interface IAppLauncherService
    {
        void LaunchWebBrowser (System.Uri url);
    }
}
