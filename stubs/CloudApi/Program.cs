// Stand-in for the company's REST API, its identity service and the business search that the
// app's data services (004) call. One small ASP.NET Core program on 127.0.0.1 over HTTPS; its state
// is kept in memory, starts from seed.json, and every answer is computed from that state and the
// requests before it. Start: dotnet run --project stubs/CloudApi -- [--urls https://127.0.0.1:5443] [--seed file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CloudApi
{
    public static class CloudApiServer
    {
        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var metadata = typeof(CloudApiServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().ToDictionary(a => a.Key, a => a.Value);
            var seedPath = builder.Configuration["seed"] ?? metadata["DefaultSeed"];
            var certificateFolder = builder.Configuration["certificates"] ?? metadata["CertificateFolder"];
            var certificate = X509Certificate2.CreateFromPemFile(Path.Combine(certificateFolder, "cloudapi.crt"), Path.Combine(certificateFolder, "cloudapi.key"));
            builder.WebHost.ConfigureKestrel(k => k.ConfigureHttpsDefaults(h => h.ServerCertificate = certificate));
            if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("https://127.0.0.1:5443");

            var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), new JsonSerializerOptions(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } });
            var store = new Store(seed);
            var app = builder.Build();
            Routes.Map(app, store);
            return app;
        }
    }
}
