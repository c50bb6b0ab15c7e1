/*
 * Checks what happens at login when the server holds unfinished forms of the collector. The
 * popup's three answers either import them as incomplete, skip them, or queue them as deleted. A
 * second test previews a recovered form and checks that its specimen name and label come through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class RecoverFormsTests : PhoneTest
    {
        /// <summary>The forms 9876543210 left unfinished on the server (data.json).</summary>
        static readonly string[] Unfinished = { "070942405100001", "070942405110002" };

        [Theory]
        [InlineData("Yes", "I")]
        [InlineData("No", null)]
        [InlineData("Delete All", "R")]
        public void UnfinishedServerFormsAreImportedAtLoginAndThePopupDecides(string answer, string status)
        {
            Start();
            // A form from a different sender is put on the phone first. After login the table
            // holds only the imported forms, or nothing at all, so that earlier row is gone in
            // every case.
            new PatientMasterNewDatabase().AddPatientMasterNew(new PatientMasterNew { FormID = "290012405010001", SenderMobile = "8765432109", FormDate = "01-05-2024", CurrentStatus = "I" });
            AcceptAndAskOtp("9876543210");
            Phone.Type("Entry_OTP", LastOtp("9876543210"));
            Phone.Tap("Login");
            Phone.Tap("Btn_Continue");
            Assert.StartsWith("There are 2 incomplete forms pending for completion", Text("Lbl_IncompleteCountstring"));
            if (answer == "Delete All")
                Phone.Answers.Enqueue("Delete"); // its confirmation
            Phone.Tap(answer);

            // Ordering by FormID makes the rows line up with the order of Unfinished.
            var rows = new PatientMasterNewDatabase().GetPatientMasterNew("select * from PatientMasterNew order by FormID").ToList();
            Assert.Equal(status == null ? new string[0] : Unfinished, rows.Select(r => r.FormID));
            // Each imported row keeps the server's patient name, has no FormDate, and takes the
            // status the answer set.
            Assert.All(rows, r => Assert.Equal((status, null, Store.GetForm(r.FormID).PatientName), (r.CurrentStatus, r.FormDate, r.PatientName)));
            // Home's incomplete label counts only forms imported as incomplete.
            Assert.Equal(status == "I" ? "2" : "0", Text("Lbl_Incomplete"));
            if (status == "R") // queued as deleted, and Home uploads them
                Phone.RunUntil(() => Unfinished.All(id => Store.GetForm(id).IsDeleted), TimeSpan.FromSeconds(10));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void ARecoveredFormKeepsTheSpecimenOfItsFilledDate()
        {
            LogIn();
            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Preview Form");
            Phone.Tap("MEENA GUPTA");

            var shown = ((IEnumerable<PatientMasterNew>)Phone.Find<ListView>("DetailedList").ItemsSource).Single();
            // The preview shows the specimen name and label that the server stored for the form.
            Assert.Equal(("MEENA GUPTA", "Throat Swab", "TS-0001"), (shown.PatientName, shown.SpecimenCode, shown.Extra16));
            Assert.Empty(Phone.Errors);
        }
    }
}
