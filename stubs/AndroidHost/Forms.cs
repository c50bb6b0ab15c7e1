// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init: the platform services that Forms needs
// (main thread, timers, device facts, named sizes, system resources, app properties, storage),
// here backed by the stand-in phone's main loop (MainLoop) instead of Android's Looper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Forms.Init of Xamarin.Forms on Android; may be called again for a new app start.</summary>
        public static void Init(object activity, global::Android.OS.Bundle bundle)
        {
            // Init ignores its activity and bundle here, while the Xamarin.Forms Init on Android
            // keeps the activity as the Android context for its services.
            Phone.EnsureLoop();
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            Ticker.SetDefault(new PhoneTicker());
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new PhoneSystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PhoneDeserializer());
            Phone.HookMessages();
            IsInitialized = true;
        }
    }
}

namespace AndroidHost
{
    using Xamarin.Forms;

    /// <summary>What Android's Forms platform gives Xamarin.Forms, on the stand-in phone.</summary>
    sealed class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Phone.Loop.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub, while Android reports the theme from the current UI mode
        /// configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Loop.Post(_ => action(), null);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Phone.Loop.StartTimer(interval, callback);
        public Ticker CreateTicker() => new PhoneTicker();

        // DependencyService looks for [assembly: Dependency] in these; skip any whose attributes can't be read.
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a =>
        {
            if (a.IsDynamic) return false;
            try { a.GetCustomAttributes(typeof(DependencyAttribute), false); return true; }
            catch { return false; }
        }).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return targetElementType == typeof(Button) ? 14 : (targetElementType == typeof(Entry) || targetElementType == typeof(Editor)) ? 18 : 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        // Nothing on this machine draws images, and no run leaves it: image downloads get nothing.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());

        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneIsolatedStorage();

        /// <summary>
        /// Only writes a log line here, while Android opens the URI through an activity intent.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Log("[phone] open " + uri);
        public void QuitApplication() => Phone.Log("[phone] the app asked to quit");
        /// <summary>
        /// Gives 100 by 40 for every view and constraint, while Android measures the view's native
        /// control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));
    }

    /// <summary>A 1080x1920 phone at 2.625 pixels per unit, held upright.</summary>
    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo() => CurrentOrientation = DeviceOrientation.Portrait;
        /// <summary>
        /// Fixed screen size and scale in this stub, while Android reads them from the display
        /// metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);
        public override double ScalingFactor => 2.625;
    }

    /// <summary>No frames are drawn here: animations finish at once.</summary>
    sealed class PhoneTicker : Ticker
    {
        public override bool SystemEnabled => false;
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary in this stub, while Android fills it with the Device.Styles text
        /// styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties, kept in memory for the running device (Phone.Start clears them).</summary>
    sealed class PhoneDeserializer : IDeserializer
    {
        internal static Dictionary<string, object> Stored = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(Stored));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Stored = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's isolated storage: a folder under the device's data folder.</summary>
    sealed class PhoneIsolatedStorage : IIsolatedStorageFile
    {
        static string Root => Path.Combine(Phone.DataDirectory ?? Path.GetTempPath(), ".isolated");
        static string Full(string path) => Path.Combine(Root, path.TrimStart('/', '\\'));

        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
