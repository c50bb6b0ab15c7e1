using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AndroidHost;
using Microsoft.AspNetCore.Builder;
using TorroTo.Droid;
using TorroTo.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    /// <summary>
    /// Each test: a fresh device folder, the replacement server on a free loopback port, and the
    /// app started on the stand-in phone as the Android head starts it.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly WebApplication Server;
        protected readonly Store Store;
        readonly string device = Directory.CreateTempSubdirectory("torroto-").FullName;
        /// <summary>
        /// Snapshot taken once, when the class is first used, of App's non-constant static fields
        /// as declared; the constructor restores from it.
        /// </summary>
        static readonly Dictionary<FieldInfo, object> Declared = typeof(App).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

        protected PhoneTest()
        {
            // Port 0 lets the server pick a free port, so the address is read back from the
            // started server.
            Server = ServerApp.Create(new[] { "--port", "0" });
            Server.StartAsync().GetAwaiter().GetResult();
            Store = Server.GetStore();
            // With the variable cleared, Geolocation reports its default position.
            Environment.SetEnvironmentVariable("DEVICE_LOCATION", null);
            Phone.Start(device);
            Preferences.Set("ServerAddress", Server.GetAddress());
            // A new process starts with App's statics as declared.
            foreach (var field in Declared)
                field.Key.SetValue(null, field.Value is ICollection ? Activator.CreateInstance(field.Key.FieldType) : field.Value is DateTime ? DateTime.Now : field.Value);
            // The setter raises ConnectivityChanged, which undoes a test that switched the device
            // offline.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Launcher.Opened.Clear();
            Share.Requests.Clear();
        }

        protected static void Start() => Phone.Launch(new MainActivity());

        protected static T Page<T>() where T : Page => Assert.IsType<T>(Phone.CurrentPage);

        protected static string Text(string name) => Phone.Find<Label>(name).Text;

        protected static bool Visible(string name) => ((VisualElement)Phone.Find(name)).IsVisible;

        protected Alert LastAlert => Phone.Alerts.Last();

        /// <summary>
        /// Reads the OTP from the last SMS the store recorded for that number.
        /// </summary>
        protected string LastOtp(string mobile) => Store.LastSmsTo(mobile).Otp;

        /// <summary>Accepts the EULA and asks for the collector's OTP.</summary>
        protected void AcceptAndAskOtp(string mobile)
        {
            Phone.Tick("Chk_PrivacyPolicy", true);
            Phone.Tap("Accept");
            Phone.Type("Entry_Mobile", mobile);
            Phone.Tap("Get OTP");
        }

        /// <summary>Logs a collector in from the start, answering the import popup with importAnswer.</summary>
        protected void LogIn(string mobile = "9876543210", bool remember = true, string importAnswer = "Yes")
        {
            Start();
            AcceptAndAskOtp(mobile);
            Phone.Type("Entry_OTP", LastOtp(mobile));
            Phone.Tick("CheckBtn", remember);
            Phone.Tap("Login");
            Phone.Tap("Btn_Continue");
            // The import popup is answered only when the login page is still showing it.
            if (Phone.CurrentPage is LoginPage && Visible("popupIncompleteForms"))
                Phone.Tap(importAnswer);
        }

        public void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
            Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
            Directory.Delete(device, true);
        }
    }
}
