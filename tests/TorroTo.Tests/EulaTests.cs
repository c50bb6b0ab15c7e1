/*
 * Drives the EULA page on a simulated phone and checks what follows. Accepting works only once the
 * privacy box is ticked. Accept then fetches a public key, and on the first Accept of an app
 * version it reseeds the master tables. Declining clears the stored login. Each test starts the
 * app, acts through Phone taps and ticks, then checks the page shown, the alerts, local SQLite
 * rows, preferences and the fake server's Store.
 */
using System.Linq;
using AndroidHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using TorroTo.Server;
using Xunit;

namespace TorroTo.Tests
{
    public class EulaTests : PhoneTest
    {
        /// <summary>
        /// The master tables that the first Accept must fill; each must end with at least one row,
        /// so a name added here joins that check.
        /// </summary>
        static readonly string[] Masters = { "StateMaster", "DistrictMaster", "CountryList", "LabList", "RATResultType", "RATKitType", "CategoryMaster",
            "RT_PCR_TestType", "OccupationMaster", "ZoneMaster", "SpecimenMaster", "MedicalConditions", "ClinicalSymptom", "SampleCollectedFrom",
            "TravelModeMasters", "VaccineTypeMaster" };

        /// <summary>
        /// Counts rows through the app's own SQLite connection; the table name is joined straight
        /// into the SQL, and here only names from Masters are passed.
        /// </summary>
        static int Rows(string table) => DependencyService.Get<ISQLite>().GetConnection().ExecuteScalar<int>("select count(*) from " + table);

        /// <summary>
        /// Counts StateMaster rows with code 99, the marker that AddLeftOverState writes: 0 after
        /// Accept means the table was rebuilt, 1 means it was kept.
        /// </summary>
        static int LeftOverStates() => new StateMasterDatabase().GetStateMaster("select * from StateMaster where StateCode = ?", "99").Count();

        static void AddLeftOverState() => new StateMasterDatabase().AddStateMaster(new StateMaster { StateCode = "99", StateName = "LEFT OVER" });

        [Fact]
        public void AcceptNeedsPrivacyBoxThenGetsKeyReseedsTablesOnFirstLaunchAndOpensLogin()
        {
            Start();
            AddLeftOverState();
            Phone.Tap("Accept");
            Assert.Equal("Please read and accept privacy policy first!", LastAlert.Message);
            Page<EULAPage>();

            Phone.Tick("Chk_PrivacyPolicy", true);
            Phone.Tap("Accept");

            // The login tabs must be the second page in the navigation chain, with LoginPage as
            // the page shown.
            Assert.IsType<LoginTabViewPage>(Phone.Chain()[1]);
            Page<LoginPage>();
            // Accept stored the key's ID under PublicEncryptionID, and the server's key store must
            // know that ID.
            Assert.NotNull(Store.Keys.Find(Preferences.Get("PublicEncryptionID", "")));
            Assert.All(Masters, t => Assert.True(Rows(t) > 0, t + " is empty"));
            Assert.Equal(0, LeftOverStates());

            // A later launch of the same version keeps the tables as they are.
            Start();
            AddLeftOverState();
            Phone.Tick("Chk_PrivacyPolicy", true);
            Phone.Tap("Accept");
            Page<LoginPage>();
            Assert.Equal(1, LeftOverStates());
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void AcceptWithoutKeyServiceStaysOnEulaAndTheNextStartSeeds()
        {
            Start();
            // An address where the key request fails, as the exception log checked below shows.
            Preferences.Set("ServerAddress", "http://127.0.0.1:9");
            Phone.Tick("Chk_PrivacyPolicy", true);
            Phone.Tap("Accept");

            Page<EULAPage>();
            // The failed key request must leave no spinner and no alert; it is only recorded in
            // ExceptionLogs under the request's path.
            Assert.False(Visible("Loading_activity"));
            Assert.Empty(Phone.Alerts);
            Assert.Contains(new ExceptionLogsDatabase().GetLogs("select * from ExceptionLogs"), l => l.ExceptionFrom.EndsWith("/KeyService/GetPublicKey"));

            // The next start reaches the server: this version's first Accept with a key seeds the tables.
            Preferences.Set("ServerAddress", Server.GetAddress());
            Start();
            Phone.Tick("Chk_PrivacyPolicy", true);
            Phone.Tap("Accept");
            Page<LoginPage>();
            Assert.All(Masters, t => Assert.True(Rows(t) > 0, t + " is empty"));
        }

        [Fact]
        public void DeclineClearsLoginAndLinksAndDemoOpen()
        {
            Start();
            // A saved login row that Decline must delete.
            new LoginStatusDatabase().AddLoginStatus(new LoginStatus { LoginPhoneNo = "9876543210", AutoLogin_Status = "Y", EULA_Status = "Accepted" });
            Phone.Tap("Decline");
            Assert.Equal("Sorry, you cannot use this App without accepting the Terms and Conditions.", LastAlert.Message);
            Assert.Empty(new LoginStatusDatabase().GetLoginStatus("select * from LoginStatus"));

            Phone.Tap("here");
            Phone.Tap("privacy policy.");
            // Launcher.Opened records each URL in tap order: first the link behind 'here', then
            // the privacy policy.
            Assert.Equal(new[] { "https://lab-portal.example/Citizen/SearchCCPerson.aspx", "https://lab-portal.example/PrivacyPolicy-RTPCR.pdf" }, Launcher.Opened);

            Phone.Tap("View Demo");
            Page<demo_mode.LoginPage>();
            Assert.Empty(Phone.Errors);
        }
    }
}
