using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CloudApi;
using Fabric.Services;
using Microsoft.AspNetCore.Builder;

namespace Fabric.Tests
{
    /// <summary>
    /// The API stand-in running in this process on its own port, from its own copy of the seed.
    /// </summary>
    public sealed class ApiServer : IDisposable
    {
        public static readonly Guid Company = Guid.Parse("c0000000-0000-4000-8000-000000000001");
        public static readonly Guid Alex = Guid.Parse("e0000000-0000-4000-8000-000000000001");
        public static readonly Guid Maria = Guid.Parse("e0000000-0000-4000-8000-000000000002");
        public static readonly Guid Sam = Guid.Parse("e0000000-0000-4000-8000-000000000003");
        public static readonly Guid MainSt = Guid.Parse("10000000-0000-4000-8000-000000000001");
        public static readonly Guid Framing = Guid.Parse("cc000000-0000-4000-8000-000000000001");

        private readonly WebApplication _app;

        public ApiServer()
        {
            _app = CloudApiServer.Create(new[] { "--urls", "https://127.0.0.1:0" });
            _app.StartAsync().Wait();
            Host = new Uri(_app.Urls.First()).Authority;
        }

        /// <summary>host:port, as the connectApiUrl setting holds it.</summary>
        public string Host { get; }

        /// <summary>Settings of an app signed in as the employee against this server.</summary>
        public MemorySettings SignedIn(Guid employee)
        {
            var settings = new MemorySettings();
            settings.SetString("connectApiUrl", Host);
            settings.SetString("identityServerUrl", Host);
            settings.SetString("yelpApiUrl", Host);
            settings.SetString("yelpApiKey", "stand-in-key");
            settings.SetGuid("employeeGuid", employee);
            settings.SetGuid("cloudServiceCompanyGuid", Company);
            settings.SetString("installId", "test-install");
            return settings;
        }

        public void Dispose() => _app.StopAsync().Wait();
    }

    public class MemorySettings : IUserSettings
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public int GetInt(string key, int defaultValue) => _values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public void SetInt(string key, int value) => _values[key] = value;
        public long GetLong(string key, long defaultValue) => _values.TryGetValue(key, out var v) ? (long)v : defaultValue;
        public void SetLong(string key, long value) => _values[key] = value;
        public void SetString(string key, string value) => _values[key] = value;
        public string GetString(string key, string defaultValue) => _values.TryGetValue(key, out var v) ? (string)v : defaultValue;
        public void SetGuid(string key, Guid value) => _values[key] = value;
        public Guid GetGuid(string key, Guid defaultValue) => _values.TryGetValue(key, out var v) ? (Guid)v : defaultValue;
    }

    public static class TempFiles
    {
        public static string Database() => Path.Combine(Path.GetTempPath(), $"fabric-test-{Guid.NewGuid():N}.db3");
    }
}

namespace Fabric.Tests
{
    using global::Host;
    using Xunit;

    /// <summary>
    /// Tests of the whole app share its static container, so they run one at a time.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<ApiServer>
    {
    }

    public static class Apps
    {
        /// <summary>
        /// The app started by the example host in a data folder of its own, its cloud settings on
        /// the custom servers at the API stand-in, signed in as the employee when one is given.
        /// </summary>
        public static AppHost Start(ApiServer server, Guid? employee = null, string dataDirectory = null)
        {
            global::Android.App.Application.NetworkConnected = true;
            var host = new AppHost(dataDirectory ?? Path.Combine(Path.GetTempPath(), $"fabric-app-{Guid.NewGuid():N}"));
            host.UseApi(server.Host);
            var settings = host.Settings;
            if (employee != null)
            {
                settings.SetGuid("employeeGuid", employee.Value);
                settings.SetGuid("cloudServiceCompanyGuid", ApiServer.Company);
                settings.SetString("installId", "test-install");
                settings.SetString("employeeName", employee == ApiServer.Alex ? "Alex Doe" : "Maria Lopez");
            }
            return host;
        }

        public static string Text(this AppHost host, string id, int index = 0) => ((global::Android.Widget.TextView)host.Find(id, index)).Text;

        /// <summary>
        /// Whether a present of the screen with these extras reached the host.
        /// </summary>
        public static bool Presented(this System.Collections.Generic.List<string> events, string screen, string extras = "{}") =>
            events.Any(e => e.StartsWith("navigation:") && e.Contains($"action=present, screen={screen}, extras={extras}"));

        public static bool Shows(this AppHost host, string id, int index = 0)
        {
            try
            {
                host.Find(id, index);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
