// Stand-in for the phone's Xamarin.Essentials. The served package's netstandard build throws
// NotImplementedInReferenceAssemblyException on this machine, so this assembly gives the members
// the app calls, working here: preferences in a file under the app data folder, version tracking,
// connectivity, launcher and share (recorded and printed), device facts and a position.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>The activity hands the app to Essentials; its assembly gives the app's version.
    /// On the stand-in phone each launch is a new process, so version tracking starts afresh.</summary>
    public static class Platform
    {
        internal static Assembly AppAssembly;

        public static void Init(object activity, object bundle)
        {
            AppAssembly = activity.GetType().Assembly;
            VersionTracking.IsTracked = false;
        }
    }

    /// <summary>The app's private files folder: the personal folder of the stand-in device.</summary>
    public static class FileSystem
    {
        public static string AppDataDirectory =>
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
    }

    /// <summary>Key/value settings kept in a file under the app data folder.</summary>
    public static class Preferences
    {
        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.txt");

        static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains("=")))
                    values[Uri.UnescapeDataString(line.Substring(0, line.IndexOf('=')))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('=') + 1));
            return values;
        }

        public static string Get(string key, string defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void Set(string key, string value)
        {
            var values = Load();
            values[key] = value ?? "";
            File.WriteAllLines(FilePath, values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)));
        }
    }

    /// <summary>Remembers every version that has run, so the first launch of each version is known.
    /// As on the phone, the launch is recorded when version tracking is first used in the process.</summary>
    public static class VersionTracking
    {
        const string Key = "VersionTracking.Versions";
        internal static bool IsTracked;
        static bool isFirstLaunchForCurrentVersion;

        public static string CurrentVersion
        {
            get
            {
                Track();
                var assembly = Platform.AppAssembly ?? Assembly.GetEntryAssembly();
                return assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0]
                    ?? assembly.GetName().Version.ToString();
            }
        }

        public static bool IsFirstLaunchForCurrentVersion
        {
            get
            {
                Track();
                return isFirstLaunchForCurrentVersion;
            }
        }

        static void Track()
        {
            if (IsTracked)
                return;
            IsTracked = true;
            var versions = Preferences.Get(Key, "").Split('|').Where(v => v != "").ToList();
            isFirstLaunchForCurrentVersion = !versions.Contains(CurrentVersion);
            if (isFirstLaunchForCurrentVersion)
                Preferences.Set(Key, string.Join("|", versions.Concat(new[] { CurrentVersion })));
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> profiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = profiles;
        }

        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    /// <summary>The device is online unless switched off, as a user would with airplane mode.</summary>
    public static class Connectivity
    {
        static NetworkAccess access = NetworkAccess.Internet;

        public static NetworkAccess NetworkAccess
        {
            get => access;
            set
            {
                access = value;
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value, ConnectionProfiles));
            }
        }

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            access == NetworkAccess.None ? new ConnectionProfile[0] : new[] { ConnectionProfile.WiFi };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    /// <summary>Opening a link or a number: recorded and printed, as nothing here can show it.</summary>
    public static class Launcher
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri)
        {
            Opened.Add(uri);
            Console.WriteLine("[Launcher] opens " + uri);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Uri uri) => OpenAsync(uri.OriginalString);
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    /// <summary>The share sheet: what it was asked to share is recorded and printed.</summary>
    public static class Share
    {
        public static List<ShareFileRequest> Requests { get; } = new List<ShareFileRequest>();

        public static Task RequestAsync(ShareFileRequest request)
        {
            Requests.Add(request);
            Console.WriteLine($"[Share] {request.Title}: {request.File?.FullPath}");
            return Task.CompletedTask;
        }
    }

    public struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => name;
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    /// <summary>Describes the stand-in device.</summary>
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceType DeviceType => DeviceType.Virtual;
        public static string Manufacturer => "Stand-in";
        public static string Model => "Text screen";
        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    /// <summary>
    /// The stand-in device's position comes from the DEVICE_LOCATION setting ("latitude,longitude",
    /// by default a point in New Delhi); a setting that is not a position, e.g. "off", means the
    /// device has no fix, as a refused location would.
    /// </summary>
    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var parts = (Environment.GetEnvironmentVariable("DEVICE_LOCATION") ?? "28.6139,77.2090").Split(',');
            var style = System.Globalization.NumberStyles.Float;
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            if (parts.Length != 2 || !double.TryParse(parts[0], style, culture, out var latitude) || !double.TryParse(parts[1], style, culture, out var longitude))
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location
            {
                Latitude = latitude,
                Longitude = longitude,
                Accuracy = 10,
                Timestamp = DateTimeOffset.Now
            });
        }
    }
}
