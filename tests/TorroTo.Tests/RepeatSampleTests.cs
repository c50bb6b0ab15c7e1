/*
 * Exercises the repeat-sample search. The registry is asked first, and the app's own server is
 * asked when the registry has no hit or cannot be reached. It also checks the prefilled
 * PersonDetails page that a registry hit leads to. Each test starts from OpenRepeatSearch, which
 * clears the request log so later assertions see only the search's own calls. The two constants
 * are the log lines those calls leave.
 */
using System;
using System.Linq;
using System.Reflection;
using AndroidHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class RepeatSampleTests : PhoneTest
    {
        /// <summary>
        /// Request log lines for the registry lookup and for the own-server search.
        /// </summary>
        const string Registry = "POST /api/patients/brarodex_repeat_patient.php", OwnServer = "POST /GetData/GetDataByNameStateDistrictjson";

        /// <summary>Home's "Repeat Test" row is hidden and has no name: runs its Tapped handler, as the host can.</summary>
        void OpenRepeatSearch()
        {
            LogIn();
            var home = Page<HomePage>();
            // The private instance handler is found by reflection; if it is renamed, GetMethod
            // returns null and this helper fails.
            var handler = typeof(HomePage).GetMethod("RepeatSampleBtn", BindingFlags.Instance | BindingFlags.NonPublic);
            // The handler is invoked on the phone's loop with a null sender. RunUntilIdle then
            // lets the page push and the user check finish.
            Phone.Loop.Post(_ => handler.Invoke(home, new object[] { null, EventArgs.Empty }), null);
            Phone.RunUntilIdle();
            Page<RepeatSamplePage>();
            // Opening the page checks the user with the server; the test asserts that call and
            // then drops it from the log.
            Assert.Equal("POST /GetData/CheckValidUser", Store.RequestLog.Last());
            Store.RequestLog.Clear();
        }

        [Fact]
        public void RegistryHitOpensPrefilledRepeatForm()
        {
            OpenRepeatSearch();
            // An infant whose age the registry gives in days.
            Store.RegistryPatients.Single(p => p.PatientName == "PRIYA NAIR").AgeIn = "Days";
            Phone.Type("Entry_Previous_Mobile_Number1", "9822222222");
            Phone.Tap("Search");
            var infant = new RepeatSearchResultDatabase().GetRepeatSearchResult("select * from RepeatSearchResult").Single();
            // An age given in days lands in AgeDays alone, with years and months set to "0".
            Assert.Equal(("0", "0", "8"), (infant.AgeYear, infant.AgeMonths, infant.AgeDays));
            Phone.Back();
            Store.RequestLog.Clear();

            Phone.Type("Entry_Previous_Mobile_Number1", "9811111111");
            Phone.Tap("Search");

            Page<RepeatSample_SearchResultPage>();
            // A registry hit answers the search on its own, so the own server is not asked.
            Assert.Equal(new[] { Registry }, Store.RequestLog);
            Phone.Tap("RAHUL SHARMA");

            Page<PersonDetails>();
            Assert.Equal("RAHUL SHARMA", Phone.Find<Entry>("Entry_Name").Text);
            Assert.Equal("34", Phone.Find<Entry>("Entry_Age").Text);
            Assert.Equal("NEW DELHI", ((DistrictMaster)Phone.Find<Picker>("Picker_District").SelectedItem).DistrictName);
            // As with an edited form, the OTP button stays hidden for a repeat patient.
            Assert.False(Visible("GetOTPBtn"));
            Phone.Tap("Next_Btn");

            Page<SpecimenInfo>();
            var form = new PatientMasterNewDatabase().GetDataByFormID(App.FormID).Single();
            // The saved form marks the repeat with "1" and stores state and district as codes,
            // while the picker above shows the district name.
            Assert.Equal(("1", "9811111111", "12 JANPATH, NEW DELHI", "07", "094"), (form.RepeatedSample, form.Mobile, form.PatientAddress, form.StateCode, form.DistrictCode));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void EmptySearchIsRefusedAndRegistryMissOrFailureSearchesOwnServer()
        {
            OpenRepeatSearch();
            Phone.Tap("Search");
            Assert.Equal("Atleast one value is mandatory!", LastAlert.Message);
            // An empty search sends no request at all.
            Assert.Empty(Store.RequestLog);

            // Not in the registry: the app's server finds the collector's stored form.
            Phone.Type("Entry_PatientID", "P07094000003");
            Phone.Tap("Search");
            Page<RepeatSample_SearchResultPage>();
            // On a registry miss both calls are logged, with the registry first.
            Assert.Equal(new[] { Registry, OwnServer }, Store.RequestLog);
            Assert.Contains("KAVITA RAO", Phone.Render());

            // Registry unreachable: the app's server is asked all the same.
            Phone.Back();
            // Port 1 on the loopback address makes only the registry unreachable, while the own
            // server is still asked.
            Preferences.Set("RegistryAddress", "http://127.0.0.1:1");
            // The connection-failure alert is answered "Continue", after which the own server's
            // results still appear.
            Phone.Answers.Enqueue("Continue");
            Phone.Tap("Search");
            Page<RepeatSample_SearchResultPage>();
            Assert.Equal("Could not connect to DALRIVEX server. Please try again for DALRIVEX results", LastAlert.Message);
            Assert.Contains("KAVITA RAO", Phone.Render());
            Assert.Empty(Phone.Errors);
        }
    }
}
