/*
 * Checks the upload queue in two cases. A form submitted offline waits, counted on Home, until the
 * button on Pending Sync uploads it. A form the server sends back returns as incomplete, with a
 * re-check mark in the draft list.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class SyncTests : PhoneTest
    {
        /// <summary>
        /// Reads the items the DetailedList currently shows.
        /// </summary>
        static List<PatientMasterNew> Listed() => ((IEnumerable<PatientMasterNew>)Phone.Find<ListView>("DetailedList").ItemsSource).ToList();

        [Fact]
        public void QueuedFormWaitsOfflineAndTheNextHomeUploadsIt()
        {
            LogIn();
            var formId = FormSteps.ToPreview(Store);
            Connectivity.NetworkAccess = NetworkAccess.None;
            Phone.Answers.Enqueue("Submit");
            Phone.Tap("Submit");
            // Home's pending-sync count, with the server still lacking SubmittedAt.
            Assert.Equal("1", Text("Lbl_Sync"));
            Assert.Null(Store.GetForm(formId).SubmittedAt);

            Phone.Tap("Pending Sync");
            Assert.Equal(new[] { formId }, Listed().Select(p => p.FormID));
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Phone.Tap("Btn_Sync");

            Page<HomePage>();
            Assert.Equal("0", Text("Lbl_Sync"));
            Assert.Equal("Y", FormSteps.Row(formId).IsSync);
            var stored = Store.GetForm(formId);
            Assert.NotNull(stored.SubmittedAt);
            // The server holds codes where the preview shows names, for example specimen "1".
            Assert.Equal(("F", "34", "110001", "1", "1", "3", "0", "LAB0701"), (stored.FormStatus, stored.AgeYear, stored.PatientPinCode, stored.SpecimenCode, stored.ClinicalSymptoms, stored.PreExistingConditions, stored.TestTypeCode, stored.LabCode));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void FormTheServerSendsBackShowsRedForReCheck()
        {
            LogIn(importAnswer: "No");
            var formId = FormSteps.ToPreview(Store);
            // The server's copy is removed under its Sync lock, and the submit that follows is
            // sent back.
            lock (Store.Sync) Store.Forms.Remove(formId);
            Phone.Answers.Enqueue("Submit");
            Phone.Tap("Submit");

            // The sent-back form gets IsSync "M" and returns to "I", so Home counts it as
            // incomplete.
            Assert.Equal(("M", "I"), (FormSteps.Row(formId).IsSync, FormSteps.Row(formId).CurrentStatus));
            Assert.Equal("1", Text("Lbl_Incomplete"));
            Phone.Tap("Draft / Incomplete");
            // The row takes its colour from Extra5 and shows the RecheckColor marker.
            Assert.Equal("#FF4500", Listed().Single().Extra5);
            Assert.True(Visible("RecheckColor"));
            Assert.Contains("--> Re-Check", Phone.Render());
            Assert.Empty(Phone.Errors);
        }
    }
}
