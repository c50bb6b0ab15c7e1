/*
 * Covers the app's server plumbing: fetching the key pair, round trips with the asymmetric key and
 * with the shared secret, and how an ended session or an unknown key sends the user back to the
 * EULA page. Call runs an app method on the phone's loop and pumps that loop until its task
 * finishes. This lets a synchronous test wait for an async server call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using TorroTo.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    /// <summary>App's own calls to the server: the key and crypto, and the error paths its callers handle.</summary>
    public class ServerCallTests : PhoneTest
    {
        /// <summary>
        /// The task is created inside the posted callback so that it starts on the phone's loop.
        /// Result rethrows a failed task's exception wrapped in an AggregateException.
        /// </summary>
        static T Call<T>(Func<Task<T>> call)
        {
            Task<T> task = null;
            Phone.Loop.Post(_ => task = call(), null);
            Phone.RunUntil(() => task != null && task.IsCompleted, TimeSpan.FromSeconds(30));
            return task.Result;
        }

        [Fact]
        public void KeyFromServerOpensBothWays()
        {
            Start();
            Assert.Equal(200, Call(App.GetPublicKey));

            // The key ID the app stored selects the server's pair. That pair then checks both
            // directions: the server opens what the app encrypts, and the app decrypts what the
            // server seals.
            var pair = Store.Keys.Find(Preferences.Get("PublicEncryptionID", ""));
            Assert.Equal("9876543210", pair.TryOpen(App.Public_Encrypt("9876543210")));
            Assert.Equal("{\"OTPID\":\"7\"}", App.PublicDecrypt(TorroCrypto.Seal("{\"OTPID\":\"7\"}", pair.PublicKeyXml)));
            Assert.Equal("15/05/2024", TorroCrypto.Decrypt(App.Encrypt("15/05/2024"), Store.SharedSecret));
            // Text that is not ciphertext decrypts to an empty string rather than throwing.
            Assert.Equal("", App.Decrypt("not a ciphertext"));
        }

        [Fact]
        public void EndedSessionOrForgottenKeySendsBackToEula()
        {
            LogIn();
            Store.EndSessions("9876543210");
            Phone.Tap("Add New Patient");
            Assert.Contains("session has expired", LastAlert.Message);
            Page<EULAPage>();

            LogIn(importAnswer: "No");
            Store.Keys.Forget(Preferences.Get("PublicEncryptionID", ""));
            Phone.Tap("Add New Patient");
            Assert.Contains("security key is not valid", LastAlert.Message);
            Page<EULAPage>();
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void KeyErrorsOfRequestsRunningTogetherAreAnnouncedOnce()
        {
            LogIn();
            var formId = FormSteps.ToPreview(Store);
            Connectivity.NetworkAccess = NetworkAccess.None;
            Phone.Answers.Enqueue("Submit");
            Phone.Tap("Submit");
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            DependencyService.Get<ISQLite>().GetConnection().Execute("update RequiredUpdate set UpdateY_N = 'Y'");
            Store.Keys.Forget(Preferences.Get("PublicEncryptionID", ""));
            Store.EndSessions("9876543210");
            // Alerts raised so far are counted, so that only those raised by the sync are checked
            // below.
            int alerts = Phone.Alerts.Count;
            Phone.Tap("Pending Sync");
            Phone.Tap("Btn_Sync");

            // Both the key and the session are invalid, yet exactly one alert is shown and nothing
            // is written to the exception log.
            Assert.Single(Phone.Alerts.Skip(alerts));
            Page<EULAPage>();
            Assert.Empty(new ExceptionLogsDatabase().GetLogs("select * from ExceptionLogs"));

            AcceptAndAskOtp("9876543210");
            Phone.Type("Entry_OTP", LastOtp("9876543210"));
            Phone.Tap("Login");
            Phone.Tap("Btn_Continue");
            Page<HomePage>();
            // After logging in again, Home uploads the form that was queued before the failure.
            Assert.NotNull(Store.GetForm(formId).SubmittedAt);
            Assert.Empty(Phone.Errors);
        }
    }
}
