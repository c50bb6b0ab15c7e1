/*
 * Drives the app's demo mode through a simulated phone and checks that it runs entirely on its
 * own. DemoLogin gives each test the same path from launch to the demo login page. The first test
 * walks the whole flow: login, tabs, adding a patient, help, privacy policy and logout back to the
 * EULA. The second checks which numbers and OTPs the demo login refuses. Both tests finish by
 * asserting that the server request log is empty and that no errors were raised.
 */
using System.Linq;
using AndroidHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Demo = TorroTo.demo_mode;

namespace TorroTo.Tests
{
    public class DemoTests : PhoneTest
    {
        void DemoLogin(string mobile, string otp)
        {
            Start();
            Phone.Tap("View Demo");
            Page<Demo.LoginPage>();
            Phone.Type("Entry_Mobile", mobile);
            Phone.Tap("Get OTP");
            // When the number is refused, the OTP entry never appears, so the method stops there
            // and lets the caller check the message.
            if (!Visible("Entry_OTP")) return;
            Phone.Type("Entry_OTP", otp);
            Phone.Tap("Login");
        }

        [Fact]
        public void DemoRunsFromTheEulaWithoutTheServer()
        {
            DemoLogin("9000000000", "123456");
            Assert.Equal("Demo User", Text("Lbl_Username"));
            Phone.Tap("Btn_Continue");

            var tabs = Assert.IsType<Demo.TabViewPage>(Phone.Chain().OfType<TabbedPage>().Single());
            Assert.Equal(new[] { typeof(Demo.HomePage), typeof(Demo.HelpPage), typeof(Demo.AboutusPage) }, tabs.Children.Select(c => c.GetType()));
            Phone.Tap("Add New Patient");
            Page<Demo.PersonDetails>();
            Phone.Type("Entry_Name", "RAMESH KUMAR");
            Phone.Type("Entry_Mobile_Phone", "9811111111");
            Phone.Tap("GetOTPBtn");
            Phone.Type("Entry_OTP", "123456");
            Phone.Tap("ConfirmOTPBtn");
            Assert.True(Visible("popupI_am_authorized"));
            // The demo declaration makes no form, so Next still asks for the OTP.
            Phone.Tap("Btn_Auth_Accept");
            Phone.Tap("Next_Btn");
            Assert.Equal("Please confirm OTP first!", LastAlert.Message);
            Phone.Tap("Cancel");

            Phone.SelectTab("Help");
            Phone.Tap("Detailed Manual");
            Phone.SelectTab("More");
            Phone.Tap("Privacy Policy");
            Assert.IsType<HtmlWebViewSource>(Page<Demo.WebViewPage>().FindByName<WebView>("browser").Source);
            Phone.Back();
            // The answer is queued before the tap so that the logout confirmation prompt receives
            // "Yes".
            Phone.Answers.Enqueue("Yes");
            Phone.Tap("Logout");

            Page<EULAPage>();
            // Exactly one link went to the launcher, and the empty request log shows the demo
            // never called the server.
            Assert.Single(Launcher.Opened);
            Assert.Empty(Store.RequestLog);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void DemoLoginRefusesOtherNumbersAndOtps()
        {
            // The OTP is left empty because a refused number never reaches the OTP entry.
            DemoLogin("5000000000", "");
            Assert.Equal("Invalid Mobile Number", Text("Lbl_Message"));
            Assert.True(Visible("popupDetails"));

            // 8000000000 passes the number check but fails on the OTP. Of the pairs tried here,
            // only 9000000000 with 123456 logs in.
            DemoLogin("8000000000", "123456");
            Assert.Equal("Invalid OTP Entered", LastAlert.Message);
            DemoLogin("9000000000", "654321");
            Assert.Equal("Invalid OTP Entered", LastAlert.Message);
            Assert.False(Visible("popupDetails_Verified"));
            Assert.Empty(Store.RequestLog);
            Assert.Empty(Phone.Errors);
        }
    }
}
