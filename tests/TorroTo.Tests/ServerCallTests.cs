using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidHost;
using TorroTo.Server;
using Xamarin.Essentials;
using Xunit;

namespace TorroTo.Tests
{
    /// <summary>App's own calls to the server: the key and crypto, and the error paths its callers handle.</summary>
    public class ServerCallTests : PhoneTest
    {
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

            var pair = Store.Keys.Find(Preferences.Get("PublicEncryptionID", ""));
            Assert.Equal("9876543210", pair.TryOpen(App.Public_Encrypt("9876543210")));
            Assert.Equal("{\"OTPID\":\"7\"}", App.PublicDecrypt(TorroCrypto.Seal("{\"OTPID\":\"7\"}", pair.PublicKeyXml)));
            Assert.Equal("15/05/2024", TorroCrypto.Decrypt(App.Encrypt("15/05/2024"), Store.SharedSecret));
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
    }
}
