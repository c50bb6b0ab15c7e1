/*
 * Drives the preview page and the draft list through the emulated phone. After each action it
 * checks the three local status columns of the form row and what the fake server holds. Flags
 * reads those columns from the local row that the FormSteps helpers find by form ID, so each check
 * is a single tuple. The tests cover a final submit made offline, a saved draft that Home then
 * uploads, editing and deleting from the draft list, and forms that fail the preview's field check
 * and are sent back to PersonDetails.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class PreviewTests : PhoneTest
    {
        (string IsSync, string FormStatus, string CurrentStatus) Flags(string formId)
        {
            var row = FormSteps.Row(formId);
            return (row.IsSync, row.FormStatus, row.CurrentStatus);
        }

        [Fact]
        public void PreviewShowsTheJoinedFormAndFinalSubmitQueuesIt()
        {
            LogIn();
            var formId = FormSteps.ToPreview(Store, hospitalised: true, rapidAntigen: true);
            var shown = ((IEnumerable<PatientMasterNew>)Phone.Find<ListView>("DetailedList").ItemsSource).Single();
            Assert.Equal(("Ravi Shankar", "Mohan Lal", "34 Years", "Male", "9123456780"), (shown.PatientName, shown.PatientFatherName, shown.AgeYear, shown.Gender, shown.Mobile));
            Assert.Equal(("DELHI", "NEW DELHI", "12 Park Street, New Delhi", "110001", "India"), (shown.StateCode, shown.DistrictCode, shown.PatientAddress, shown.PatientPinCode, shown.NationalityCountryCode));
            Assert.Equal(("Throat Swab", "TS01", "Symptomatic", "Cough", "Diabetes"), (shown.SpecimenCode, shown.Extra16, shown.PatientSignCode, shown.ClinicalSymptoms, shown.PreExistingConditions));
            Assert.Equal(("Yes", "HARYANA", "GURUGRAM", "Medanta Hospital"), (shown.Is_Hospitalized, shown.Hosp_StateCode, shown.Hosp_DistrictCode, shown.Hosp_Name));
            Assert.Equal(("Rapid Antigen", "Abbott BinaxNOW COVID-19 Ag Card", "TS01", "Antigen Negative", "GOVT HOSPITAL LAB NEW DELHI"), (shown.TestTypeCode, shown.RAT_KitCode, shown.RAT_SampleID, shown.RAT_Result, shown.LabCode));
            // Submit is a StackLayout, so its IsEnabled is what shows that a fully filled form can
            // be submitted.
            Assert.True(Phone.Find<StackLayout>("Btn_Submit").IsEnabled);

            // The network is cut before submitting, so the final submit can only queue the form.
            // It stays at "S" below instead of reaching "Y" as the uploaded draft does in the next
            // test.
            Connectivity.NetworkAccess = NetworkAccess.None;
            // No answer is queued yet, so the confirmation goes unanswered; the next two
            // assertions show that the page and the flags stay as they were.
            Phone.Tap("Submit");
            Assert.StartsWith("Sure want to submit this BRARODEX sample?", LastAlert.Message);
            Page<PreviewDetailsFilledPage>();
            Assert.Equal((null, "I", "I"), Flags(formId));
            Phone.Answers.Enqueue("Submit");
            Phone.Tap("Submit");

            Page<HomePage>();
            // Final submit moves both statuses from "I" to "F", and "S" marks the form as queued
            // for upload.
            Assert.Equal(("S", "F", "F"), Flags(formId));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void SaveDraftEditAndDeleteSetTheirFlags()
        {
            LogIn();
            var formId = FormSteps.ToPreview(Store);
            Phone.Answers.Enqueue("Save");
            Phone.Tap("Save");

            // Queued as a draft (S, D, I), the Home it returns to uploads it.
            Page<HomePage>();
            Assert.Equal(("Y", "D", "I"), Flags(formId));
            // The server's copy also carries draft status "D", which shows that the upload on Home
            // reached it.
            Assert.Equal("D", Store.GetForm(formId).FormStatus);
            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Preview Form");
            // Choosing "Preview Form" from the action sheet opens the draft's preview, and its
            // Edit button leads back to PersonDetails.
            Phone.Tap("Ravi Shankar");
            Phone.Tap("Edit");
            Page<PersonDetails>();
            Assert.Equal("RAVI SHANKAR - " + formId, Text("Lbl_FormID"));
            // The edited form reopens with its saved father's name and age, and the OTP button
            // stays hidden.
            Assert.Equal(("Mohan Lal", "34", false), (Phone.Find<Entry>("Entry_F_Name").Text, Phone.Find<Entry>("Entry_Age").Text, Visible("GetOTPBtn")));
            // Opening a form for editing changes none of its flags.
            Assert.Equal(("Y", "D", "I"), Flags(formId));

            Phone.Tap("❌ Cancel");
            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Preview Form");
            Phone.Tap("Ravi Shankar");
            Phone.Answers.Enqueue("Yes");
            // Delete asks for confirmation, answered "Yes" here. The row becomes ("Y","R","R") and
            // the server records DeletedAt, so the deletion was uploaded.
            Phone.Tap("Delete");
            Page<HomePage>();
            Assert.Equal(("Y", "R", "R"), Flags(formId));
            Assert.NotNull(Store.GetForm(formId).DeletedAt);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void AnIncompleteFormIsSentBackToPersonDetails()
        {
            // The server's draft of MEENA GUPTA lost its address; it comes in with the login.
            Store.GetForm("070942405100001").PatientAddress = "";
            // Login comes after the server copy is changed, because the import at login is what
            // brings the blanked address onto the phone.
            LogIn();
            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Preview Form");
            Phone.Tap("MEENA GUPTA");

            // The label of each invalid field follows the message on its own line and ends with a
            // newline.
            Assert.Equal("Sorry, Following fields have invalid values. Please edit the form and try again!\n\nPatient Address\n", LastAlert.Message);
            Page<PersonDetails>();
            // The label shows the patient name, then " - ", then the form ID.
            Assert.Equal("MEENA GUPTA - 070942405100001", Text("Lbl_FormID"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void ASymptomaticFormWithoutSymptomsIsNotSubmitted()
        {
            // An asymptomatic draft, edited to symptomatic and left at B.1 without symptoms.
            LogIn(importAnswer: "No");
            // Declining the import at login keeps the server's unfinished forms off the phone, so
            // the draft list holds only the form made here.
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            FormSteps.Specimen(symptomatic: false);
            FormSteps.Conditions();
            FormSteps.Hospitalisation();
            // This closes the hospitalisation step, after which Save stores the form as a draft.
            Phone.Tap("PopupSubmitBtn");
            Phone.Answers.Enqueue("Save");
            Phone.Tap("Save");
            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Edit Form");
            Phone.Tap("Ravi Shankar");
            // From PersonDetails, Next_Btn leads to the specimen step. Switching to symptomatic
            // and going on opens the symptoms step, and Cancel leaves it without ticking any
            // symptom.
            Phone.Tap("Next_Btn");
            Phone.Tap("Rdo_Symptomatic");
            Phone.Tap("Next_Btn");
            Phone.Tap("❌ Cancel");

            Phone.Tap("Draft / Incomplete");
            Phone.Answers.Enqueue("Final Submit");
            Phone.Answers.Enqueue("Submit");
            // "Final Submit" picks the action on the draft and "Submit" confirms it. The preview
            // check then rejects the form because its symptoms are empty.
            Phone.Tap("Ravi Shankar");
            Assert.EndsWith("\n\nClinical Symptoms\n", LastAlert.Message);
            Page<PersonDetails>();
            // The flags are still those of the saved draft, so nothing was queued.
            Assert.Equal(("Y", "D", "I"), Flags(formId));
        }
    }
}
