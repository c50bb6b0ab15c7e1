/*
 * Checks the collector login. This covers the OTP flow with a resend and a wrong code, and the
 * refusal of numbers that are malformed, unknown or not authorized. It also covers taking over a
 * session held on another device, and 'Not Me!' after verification. The local LoginStatus row and
 * the TokenID preference are compared with the fake server's session for the number.
 */
using System;
using System.IO;
using System.Linq;
using AndroidHost;
using TorroTo.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class LoginTests : PhoneTest
    {
        const string Ravi = "8765432109"; // a collector with no unfinished forms on the server

        /// <summary>
        /// Enters an OTP and taps Login; the outcome appears as a popup.
        /// </summary>
        void OtpAndLogin(string otp)
        {
            Phone.Type("Entry_OTP", otp);
            Phone.Tap("Login");
        }

        /// <summary>Switches to another phone (a new device folder inside this test's) with the app not yet started.</summary>
        void OtherDevice()
        {
            // A new data folder gives the second phone storage of its own, so the server address
            // must be set again.
            Phone.Start(Path.Combine(Phone.DataDirectory, "other"));
            Preferences.Set("ServerAddress", Server.GetAddress());
            // Rerunning App's static initializer resets the static fields it sets, as a fresh
            // process would have them.
            typeof(App).TypeInitializer.Invoke(null, null);
        }

        [Fact]
        public void CollectorLogsInWithResentOtpAfterWrongOne()
        {
            Start();
            AcceptAndAskOtp(Ravi);
            Assert.True(Visible("Entry_OTP"));
            var first = LastOtp(Ravi);
            Phone.Tap("Resend OTP");
            // Resend sends a second SMS to the same number.
            Assert.Equal(2, Store.SentSms.Count(s => s.Mobile == Ravi));

            // A code chosen to differ from the first OTP.
            OtpAndLogin(first == "000000" ? "000001" : "000000");
            Assert.True(Visible("popupDetails"));
            Assert.Equal("Invalid OTP. Please try again.", Text("Lbl_Message"));
            Phone.Tap("TryAgainBtn");

            OtpAndLogin(LastOtp(Ravi));
            Assert.True(Visible("popupDetails_Verified"));
            Assert.Equal(new[] { "RAVI KUMAR", "KARNATAKA", "BENGALURU URBAN", "BENGALURU URBAN PHC COLLECTION CENTRE" },
                new[] { "Lbl_Username", "Lbl_StateName", "Lbl_DisName", "Lbl_CC" }.Select(Text));
            Phone.Tap("Btn_Continue");

            Assert.Single(Phone.Chain().OfType<TabViewPage>());
            var login = new LoginStatusDatabase().GetLoginStatus("select * from LoginStatus").Single();
            // LoginStatus keeps the number, auto login Y, the accepted EULA, and the LabTestID and
            // StateCode the server sent for this collector.
            Assert.Equal((Ravi, "Y", "Accepted", "0", "29"), (login.LoginPhoneNo, login.AutoLogin_Status, login.EULA_Status, login.LabTestID, login.StateCode));
            Assert.Equal(Preferences.Get("TokenID", ""), Store.LiveSessionFor(Ravi).TokenID);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void LowNumbersAndNumbersNotAuthorizedAreRefused()
        {
            Start();
            // This number is refused before any SMS goes out, as the empty SentSms shows.
            AcceptAndAskOtp("5999999999");
            Assert.True(Visible("popupDetails"));
            Assert.Equal("Invalid Mobile Number", Text("Lbl_Message"));
            Assert.Empty(Store.SentSms);
            Phone.Tap("TryAgainBtn");

            foreach (var refused in new[] { "9000011111", "7654321098" }) // not a collector; a collector of LabTestID 5
            {
                Phone.Type("Entry_Mobile", refused);
                Phone.Tap("Get OTP");
                // Both numbers get the unauthorized popup and no OTP field.
                Assert.True(Visible("popupUnauthorized"));
                Assert.False(Visible("Entry_OTP"));
                Phone.Tap("Try Again");
            }
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void SecondDeviceIsToldAndTakesOverWithContinue()
        {
            LogIn();
            var first = Store.LiveSessionFor("9876543210");

            OtherDevice();
            Start();
            AcceptAndAskOtp("9876543210");
            OtpAndLogin(LastOtp("9876543210"));
            Phone.Tap("Btn_Continue");
            Assert.True(Visible("popupAlreadyLogin"));
            Assert.Equal("You are already logged in on another device.\nPress Continue to logout from there and login here.", Text("Lbl_AlreadyLogin"));

            // Continue and the confirming Yes end the first device's session and open one here
            // with a new token.
            Phone.Tap("Continue");
            Phone.Tap("Yes");

            Assert.Single(Phone.Chain().OfType<TabViewPage>());
            // The session read before the takeover is no longer live on the server.
            Assert.False(first.IsLive);
            Assert.Equal(Preferences.Get("TokenID", ""), Store.LiveSessionFor("9876543210").TokenID);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void NotMeGoesBackToAFreshLogin()
        {
            Start();
            AcceptAndAskOtp(Ravi);
            OtpAndLogin(LastOtp(Ravi));
            Phone.Tap("Not Me!");

            // Not Me! raises an alert offering Exit and Try Again, and afterwards a LoginPage
            // outside the login tabs shows an empty mobile field.
            Assert.Equal(new[] { "Exit", "Try Again" }, LastAlert.Buttons);
            Page<LoginPage>();
            Assert.Empty(Phone.Chain().OfType<LoginTabViewPage>());
            Assert.True(string.IsNullOrEmpty(Phone.Find<Entry>("Entry_Mobile").Text));
        }
    }
}
