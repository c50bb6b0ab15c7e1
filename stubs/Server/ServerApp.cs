// Stand-in for the app's servers as one program: the key service (/KeyService/GetPublicKey), the
// SMS service and SMS gateway (printing), the data, save and PDF services and the patient
// registry. ServerApp.Create builds it (Program.cs runs it; xunit tests run it in-process).
//   --port N     listen on http://127.0.0.1:N (default 5080; 0 = any free port)
//   --urls URLS  listen where ASP.NET's --urls says instead
//   --data FILE  seed from this data file instead of data.json beside the program
using System.Text;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace TorroTo.Server;

public static class ServerApp
{
    public const int DefaultPort = 5080;

    /// <summary>Builds the server (not started). The store is in app.Services as the singleton <see cref="Store"/>.</summary>
    public static WebApplication Create(string[] args)
    {
        args ??= Array.Empty<string>();
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(ServerApp).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });

        string? Arg(string name)
        {
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == name && i + 1 < args.Length) return args[i + 1];
                if (args[i].StartsWith(name + "=", StringComparison.Ordinal)) return args[i][(name.Length + 1)..];
            }
            return null;
        }

        if (Arg("--urls") == null)
        {
            var portText = Arg("--port");
            var port = DefaultPort;
            if (portText != null && (!int.TryParse(portText, out port) || port < 0 || port > 65535))
                throw new ArgumentException("--port wants a number from 0 to 65535, not " + portText);
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        }

        builder.Logging.ClearProviders();
        builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

        var store = Store.Load(Arg("--data"));
        builder.Services.AddSingleton(store);

        var app = builder.Build();

        app.Use(async (ctx, next) =>
        {
            lock (store.Sync) store.RequestLog.Add($"{ctx.Request.Method} {ctx.Request.Path}");
            await next();
        });

        app.MapGet("/", () => Results.Text("TorroTo stand-in server: KeyService, SMSService, GetData, SaveData, PDFService, registry.\n", "text/plain", Encoding.UTF8));
        app.MapGet("/KeyService/GetPublicKey", (Store s) =>
        {
            var pair = s.Keys.Create(s.Now);
            return Results.Json(new { PublicKey = pair.PublicKeyXml, PublicEncryptionID = pair.Kid }, Wire.ReplyJson);
        });
        SmsService.Map(app);
        GetDataService.Map(app);
        SaveDataService.Map(app);
        PdfService.Map(app);
        RegistryService.Map(app);
        return app;
    }

    /// <summary>The store of a server made by <see cref="Create"/>.</summary>
    public static Store GetStore(this WebApplication app) => app.Services.GetRequiredService<Store>();

    /// <summary>The address the started server listens on, e.g. "http://127.0.0.1:41234" (port 0 resolved).</summary>
    public static string GetAddress(this WebApplication app)
    {
        var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses;
        var first = addresses?.FirstOrDefault() ?? app.Urls.FirstOrDefault()
            ?? throw new InvalidOperationException("The server is not started.");
        return first.TrimEnd('/');
    }
}
