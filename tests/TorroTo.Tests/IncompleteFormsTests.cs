/*
 * Checks the Draft / Incomplete list: its order and search, and the action sheet each row offers
 * for its form's state. It also checks what Edit, Delete, Final Submit and Update Result do to the
 * local row and to the server's copy. Act queues the answers before tapping, because the sheet and
 * each dialog after it take the next queued answer. The last test walks a saved draft through
 * every page without changes and expects the stored row to serialize exactly as before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class IncompleteFormsTests : PhoneTest
    {
        /// <summary>
        /// Patient names as the list shows them, after any search text.
        /// </summary>
        static List<string> Rows() => ((IEnumerable<PatientMasterNew>)Phone.Find<ListView>("DetailedList").ItemsSource).Select(p => p.PatientName).ToList();

        /// <summary>Taps the row and answers its action sheet (and the alerts after it); the buttons the sheet offered.</summary>
        static IReadOnlyList<string> Act(string patient, params string[] answers)
        {
            foreach (var answer in answers) Phone.Answers.Enqueue(answer);
            Phone.Tap(patient);
            // The latest action sheet is the one this tap opened, so its buttons are what the row
            // offered.
            return Phone.Alerts.Last(a => a.IsActionSheet).Buttons;
        }

        [Fact]
        public void ListSearchAndEachRowsActions()
        {
            // The login brings MEENA GUPTA (a draft) and AMIT SINGH (incomplete); a new draft joins them.
            LogIn();
            var formId = FormSteps.ToPreview(Store);
            // The Save button asks a question; 'Save' is queued as its answer.
            Phone.Answers.Enqueue("Save");
            Phone.Tap("Save");
            Phone.Tap("Draft / Incomplete");
            // The new draft leads the list, ahead of the two imported forms.
            Assert.Equal(new[] { "Ravi Shankar", "AMIT SINGH", "MEENA GUPTA" }, Rows());
            // Search matches a name in any letter case, a mobile number or a form ID, each leaving
            // one row.
            foreach (var (text, found) in new[] { ("ravi", "Ravi Shankar"), ("9898989898", "AMIT SINGH"), ("070942405100001", "MEENA GUPTA") })
            {
                Phone.Type("Srh_Search", text);
                Assert.Equal(new[] { found }, Rows());
            }
            // An empty search brings every row back.
            Phone.Type("Srh_Search", "");

            // An incomplete form offers only Edit and Delete, while the draft below also offers
            // Final Submit and Preview.
            Assert.Equal(new[] { "Edit Form", "Delete Entry", "Cancel" }, Act("AMIT SINGH", "Edit Form"));
            Assert.Equal("AMIT SINGH - 070942405110002", Text("Lbl_FormID"));
            Phone.Back();
            Act("AMIT SINGH", "Delete Entry", "Yes");
            // Delete keeps the row but marks it 'R', both locally and on the server.
            Assert.Equal(("R", "R"), (FormSteps.Row("070942405110002").FormStatus, Store.GetForm("070942405110002").FormStatus));

            Phone.Tap("Draft / Incomplete");
            Assert.Equal(new[] { "Final Submit", "Preview Form", "Edit Form", "Delete Entry", "Cancel" }, Act("MEENA GUPTA", "Edit Form"));
            Page<PersonDetails>();
            Phone.Back();
            // Final Submit and its confirmation send the form: it is saved as status F with IsSync
            // Y, and the server records a submit time.
            Act("Ravi Shankar", "Final Submit", "Submit");
            Page<HomePage>();
            Assert.Equal(("F", "F", "Y"), (FormSteps.Row(formId).FormStatus, FormSteps.Row(formId).CurrentStatus, FormSteps.Row(formId).IsSync));
            Assert.NotNull(Store.GetForm(formId).SubmittedAt);
            // One unfinished form is left after the delete and the submit.
            Assert.Equal("1", Text("Lbl_Incomplete"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void RapidAntigenDraftGetsItsResultLater()
        {
            LogIn(importAnswer: "No");
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            FormSteps.Specimen();
            FormSteps.Symptoms();
            FormSteps.Conditions();
            // A null result skips the result picker, leaving the Rapid Antigen result pending.
            FormSteps.Hospitalisation(hospitalised: true, rapidAntigen: true, result: null);
            // A pending result is shown on an Orange label.
            Assert.Equal(("Rapid Antigen Body Test Result : Pending", Color.Orange), (Text("popup_Lbl_RAT_Result"), Phone.Find<Label>("popup_Lbl_RAT_Result").BackgroundColor));

            // Without a result the preview's Submit sends the user back; the draft is kept.
            Phone.Tap("PopupRATSubmitBtn");
            Phone.Tap("Submit");
            Assert.Equal("Please Update result first", LastAlert.Message);
            Page<hospitalisationDetails>();
            Phone.Tap("SubmitBtn");
            Phone.Tap("PopupRATSubmitBtn");
            Phone.Answers.Enqueue("Save");
            Phone.Tap("Save");

            // Later, in a new process of the app: the draft offers "Update Result", with what was saved.
            App.State_List = new List<StateMaster>(); // as a new process has it
            Start();
            Phone.Tap("Draft / Incomplete");
            // A draft whose Rapid Antigen result is pending offers Update Result in place of Final
            // Submit.
            Assert.Equal(new[] { "Update Result", "Preview Form", "Edit Form", "Delete Entry", "Cancel" }, Act("Ravi Shankar", "Update Result"));
            Page<hospitalisationDetails>();
            // The reopened page restores the saved hospital state, district and kit, even with
            // App.State_List emptied.
            Assert.Equal(("HARYANA", "GURUGRAM"), (((StateMaster)Phone.Find<Picker>("B5_Picker_Hospital_State").SelectedItem)?.StateName, ((DistrictMaster)Phone.Find<Picker>("B5_Picker_Hospital_District").SelectedItem)?.DistrictName));
            Assert.Equal("Abbott BinaxNOW COVID-19 Ag Card", Phone.Find<Editor>("Kitname").Text);
            Phone.Pick("Picker_Result", "Antigen Negative");
            Phone.Tap("SubmitBtn");
            Assert.Equal(Color.Green, Phone.Find<Label>("popup_Lbl_RAT_Result").BackgroundColor);
            Phone.Tap("PopupRATSubmitBtn");
            Phone.Answers.Enqueue("Submit");
            Phone.Tap("Submit");

            var row = FormSteps.Row(formId);
            // Antigen Negative is saved as '2' both locally and on the server, and the hospital
            // codes survive the restart.
            Assert.Equal(("2", "06", "086", "F"), (row.RAT_Result, row.Hosp_StateCode, row.Hosp_DistrictCode, row.FormStatus));
            Assert.Equal("2", Store.GetForm(formId).RAT_Result);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void EditingADraftThroughEveryPageKeepsItsValues()
        {
            LogIn(importAnswer: "No");
            var formId = FormSteps.ToPreview(Store, hospitalised: true, rapidAntigen: true, result: "Antigen Positive", lab: "SOUTH DELHI DISTRICT LAB");
            Phone.Answers.Enqueue("Save");
            Phone.Tap("Save");
            // The result was read half an hour ago.
            var resultTime = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss");
            // A backdated result time makes the comparison catch any edit that rewrites
            // RAT_Date_Time with the current time.
            new PatientMasterNewDatabase().UpdateFormID("update PatientMasterNew set RAT_Date_Time = ? where FormID = ?", resultTime, formId);
            var saved = JsonConvert.SerializeObject(FormSteps.Row(formId));

            Phone.Tap("Draft / Incomplete");
            Act("Ravi Shankar", "Edit Form");
            // Next on each of the four earlier pages, then Submit on B.3, with nothing changed.
            foreach (var next in new[] { "Next_Btn", "Next_Btn", "Next_Btn", "Next_Btn", "SubmitBtn" })
                Phone.Tap(next);
            Assert.True(Visible("popupRATDetails"));
            // The whole row, serialized to JSON, must match the copy taken before editing.
            Assert.Equal(saved, JsonConvert.SerializeObject(FormSteps.Row(formId)));
            Assert.Empty(Phone.Errors);
        }
    }
}
