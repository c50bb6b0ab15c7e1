// Stand-in for the app's servers (key, SMS, data, save and PDF services and the patient registry;
// the SMS gateway is stood in for by printing): `dotnet run --project stubs/Server [-- --port N]`.
using TorroTo.Server;

var app = ServerApp.Create(args);
await app.StartAsync();
Console.WriteLine($"TorroTo stand-in server listening on {app.GetAddress()} (Ctrl+C to stop)");
await app.WaitForShutdownAsync();
