/*
 * Checks the tabs after login. A server version newer than the app puts an update page first, and
 * its button opens the store link. The Help and More tabs open their links. The About tab shows
 * the version, and Logout ends the session, keeping or deleting incomplete forms according to the
 * user's answer.
 */
using System;
using System.Linq;
using AndroidHost;
using Xamarin.Essentials;
using Xunit;

namespace TorroTo.Tests
{
    public class HelpAboutTests : PhoneTest
    {
        const string StoreLink = "https://play.example/store/apps/details?id=com.torroto.rtpcr";

        [Fact]
        public void NewerVersionPutsUpdatePageFirstAndHelpAndAboutLinksOpen()
        {
            // The server reports version 2.0 with release notes; the update label shows them as
            // v2.0.0 and after 'Whats New :'.
            Store.SetCurrentVersion("2.0", "Faster forms.");
            Start();
            AcceptAndAskOtp("8765432109");
            Phone.RunUntil(() => App.AppUpdateHits == 1, TimeSpan.FromSeconds(10)); // the login tabs' Help checked the version
            Phone.Type("Entry_OTP", LastOtp("8765432109"));
            Phone.Tap("Login");
            Phone.Tap("Btn_Continue");

            var tabs = Phone.Chain().OfType<TabViewPage>().Single();
            Assert.Equal(new[] { typeof(UpdateNowPage), typeof(HomePage), typeof(HelpPage), typeof(AboutusPage) }, tabs.Children.Select(c => c.GetType()));
            Assert.Contains("new version(v2.0.0)", Text("Lbl_Update"));
            Assert.EndsWith("Whats New : Faster forms.", Text("Lbl_Update"));
            // The first two taps open the store link and keep the same tabs page, as Assert.Same
            // checks.
            Phone.Tap("Update Now");
            Phone.Tap("Update Now");
            Assert.Same(tabs, Phone.Chain().OfType<TabViewPage>().Single());
            Phone.Tap("Update Now"); // the last tap the code allows: back to (new) tabs
            Assert.NotSame(tabs, Phone.Chain().OfType<TabViewPage>().Single());
            Assert.Equal(Enumerable.Repeat(StoreLink, 3), Launcher.Opened);

            // Cleared so the next check sees only the Help and More links, in tap order.
            Launcher.Opened.Clear();
            Phone.SelectTab("Help");
            Phone.Tap("Detailed Manual");
            Phone.Tap("https://covid-portal.example");
            Phone.Tap("here");
            Phone.SelectTab("More");
            Phone.Tap("Privacy Policy");
            Phone.Tap("Our Website");
            Assert.Equal(new[] { "http://covid-portal.example/HelpDocs/Manual_RT-PCR%20App%20vf.pdf", "https://covid-portal.example/",
                "https://covid-portal.example/Citizen/SearchCCPerson.aspx", "https://covid19cc.example/PrivacyPolicy_RTPCR.htm", "https://www.developer.example" }, Launcher.Opened);
            Assert.Empty(Phone.Errors);
        }

        [Theory]
        [InlineData("Preserve", 2)]
        [InlineData("Purge", 0)]
        public void AboutShowsVersionAndLogoutEndsSessionKeepingOrPurgingIncompleteForms(string answer, int formsLeft)
        {
            LogIn(); // 2 incomplete forms recovered
            Phone.SelectTab("More");
            Assert.Equal("RT-PCR v1.0", Text("Lbl_AppNameWithVersion"));
            // Queued answers are taken in order by the two dialogs Logout raises: 'Yes' confirms,
            // then Preserve or Purge decides the incomplete forms, leaving 2 or 0 rows.
            Phone.Answers.Enqueue("Yes");
            Phone.Answers.Enqueue(answer);
            Phone.Tap("Logout");

            Page<EULAPage>();
            Assert.Equal(formsLeft, new PatientMasterNewDatabase().GetPatientMasterNew("select * from PatientMasterNew").Count());
            Assert.Null(Store.LiveSessionFor("9876543210"));
            // TokenID reads back as an empty string rather than the null default, so Logout set it
            // to empty instead of removing it.
            Assert.Equal("", Preferences.Get("TokenID", null));
            Assert.Empty(Phone.Errors);
        }
    }
}
