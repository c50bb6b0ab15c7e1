/*
 * Checks what a start does after a session check has run. It moves rows from the old PatientMaster
 * table into PatientMasterNew and uploads forms and exception logs. It shows the incomplete count
 * with its colour and footer warning. It reloads a master table, setting its RequiredUpdate flag
 * back to N; the second test has only District changed on the server and expects a single extra
 * GetMasterData request.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class HomeTests : PhoneTest
    {
        /// <summary>
        /// Form IDs of the two forms LogIn imports; each must reach the server exactly once on the
        /// next start.
        /// </summary>
        static readonly string[] Imported = { "070942405100001", "070942405110002" };

        /// <summary>
        /// Reads one master's Y/N flag from RequiredUpdate; Single throws if that master has no row
        /// or more than one.
        /// </summary>
        static string Flag(string master) => new RequiredUpdateDatabase().GetRequiredUpdate("select * from RequiredUpdate").Single(r => r.MasterName == master).UpdateY_N;

        static int Districts() => new DistrictMasterDatabase().GetDistrictMaster("select * from DistrictMaster").Count();

        [Fact]
        public void HomeMovesLegacyFormsRefreshesMastersUploadsQueueAndWarns()
        {
            LogIn();
            // Sets the count the server reports for this collector before the session check below
            // fetches the optional logics.
            Store.OptionalLogics[0].AssignedIncompleteCount = 2;
            Phone.Tap("Add New Patient"); // the session check brings the optional logics and master flags
            Page<PersonDetails>();
            // A row in the old table; the next start moves it into PatientMasterNew with its name.
            new PatientMasterDatabase().AddPatientMaster(new PatientMaster { FormID = "070942301010001", PatientName = "OLD FORM", CurrentStatus = "I", IsSync = "N" });
            new PatientMasterNewDatabase().Custom("update PatientMasterNew set IsSync = 'S'");
            // Two local exception logs, which the next start sends to SaveExceptionLogTORTERIO.
            App.SaveExceptionLogToLocal("first", "", "one");
            App.SaveExceptionLogToLocal("second", "", "two");

            Start();
            // Waits up to ten seconds for the background uploads: the sync label must read 0 and
            // no exception log may keep SyncStatus 'S'.
            Phone.RunUntil(() => Text("Lbl_Sync") == "0" && !new ExceptionLogsDatabase().GetLogs("select * from ExceptionLogs where SyncStatus = 'S'").Any(), TimeSpan.FromSeconds(10));

            Assert.All(Imported, id => Assert.Equal(1, Store.GetForm(id).UploadCount));
            Assert.Equal(new[] { "one", "two" }, Store.ExceptionLogs.Where(l => l.Endpoint == "SaveExceptionLogTORTERIO").Select(l => l.Message).OrderBy(m => m));
            Assert.Empty(new PatientMasterDatabase().GetPatientMaster("select * from PatientMaster"));
            Assert.Equal("OLD FORM", new PatientMasterNewDatabase().GetDataByFormID("070942301010001").Single().PatientName);
            Assert.Equal("3", Text("Lbl_Incomplete"));
            Assert.Equal(Color.FromHex("#FF4500"), Phone.Find<StackLayout>("Stack_Incomplete").BackgroundColor);
            Assert.StartsWith("There are 3 forms pending as incomplete or Draft", Text("Lbl_FooterWarning"));
            Assert.Equal(Store.Master("District").Rows.Count, Districts());
            Assert.Equal("N", Flag("District"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void OnlyTheMasterTheServerChangedIsRefreshedNext()
        {
            LogIn();
            Phone.Tap("Add New Patient");
            Start(); // refreshes every master the first check flagged
            Store.Master("District").Rows.Add(new JsonObject { ["IDs"] = 999, ["StateCode"] = "07", ["DistrictCode"] = "999", ["DistrictName"] = "NEW DISTRICT", ["DistrictIndex"] = "999" });
            Store.MarkMasterChanged("District");

            Phone.Tap("Add New Patient");
            // The session check set District's flag to Y; State, unchanged on the server, stays N.
            Assert.Equal(("Y", "N"), (Flag("District"), Flag("State")));
            // Counts GetMasterData requests so far; the next start must add exactly one, for
            // District alone.
            int asked = Store.RequestLog.Count(r => r.EndsWith("/GetMasterData"));
            Start();

            Assert.Equal(asked + 1, Store.RequestLog.Count(r => r.EndsWith("/GetMasterData")));
            Assert.Equal(Store.Master("District").Rows.Count, Districts());
            Assert.Equal("N", Flag("District"));
        }
    }
}
