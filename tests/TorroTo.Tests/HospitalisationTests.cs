/*
 * Walks a registered form to the hospitalisation page and checks the rules there. These cover the
 * order of the validation alerts and the hospital state limiting the district list. They also
 * cover the test type choosing which labs are listed, lab search, and the Rapid Antigen kit and
 * result. The codes saved in PatientMasterNew are checked before the summary popup and the
 * preview. ToHospitalisation fills the earlier pages through FormSteps and returns the form ID,
 * and the last test refreshes labs from the server under two different answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class HospitalisationTests : PhoneTest
    {
        /// <summary>
        /// Names of the labs the lab list shows at the moment, after any search; the cast requires
        /// ItemsSource to hold LabList items.
        /// </summary>
        static List<string> Labs() => ((IEnumerable<LabList>)Phone.Find<ListView>("DetailedList").ItemsSource).Select(l => l.LabName).ToList();

        /// <summary>
        /// Logs in and fills the pages up to the conditions page with FormSteps' fixed values,
        /// ending on the hospitalisation page; returns the ID that Register read.
        /// </summary>
        string ToHospitalisation()
        {
            LogIn();
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            FormSteps.Specimen();
            FormSteps.Symptoms();
            FormSteps.Conditions();
            Page<hospitalisationDetails>();
            return formId;
        }

        [Fact]
        public void HospitalisedRtPcrFormShowsItsSummaryThenThePreview()
        {
            var formId = ToHospitalisation();
            Phone.Tap("SubmitBtn");
            // Submit checks the fields in order and stops at the first gap, so each step below
            // fills one field and expects the next alert.
            Assert.Equal("Please Select Yes or No in 'Has the patient been hospitalised?'!", LastAlert.Message);
            Phone.Tap("Rdo_Hospatilized_Yes");
            Phone.Tap("SubmitBtn");
            Assert.Equal("Please Select Date of Hospitalisation!", LastAlert.Message);
            var day = DateTime.Today.AddDays(-2);
            Phone.PickDate("B5_picker_Date_of_Hospitalisation", day);
            Phone.Pick("B5_Picker_Hospital_State", "HARYANA");
            // Choosing HARYANA limits the district picker to that state's two districts.
            Assert.Equal(new[] { "FARIDABAD", "GURUGRAM" }, Phone.Find<Picker>("B5_Picker_Hospital_District").Items);
            Phone.Pick("B5_Picker_Hospital_District", "GURUGRAM");
            // This hospital name is refused, while 'Medanta Hospital' passes.
            Phone.Type("B5_HospitalAddress", "Medanta, Gurugram");
            Phone.Tap("SubmitBtn");
            Assert.StartsWith("Invalid Hospital Name!", LastAlert.Message);
            Phone.Type("B5_HospitalAddress", "Medanta Hospital");
            Phone.Tap("SubmitBtn");
            Assert.Equal("Please select Test type!", LastAlert.Message);
            Phone.Tap("Labname");
            // The lab list needs a test type first, since the labs shown depend on it.
            Assert.Equal("Please select test type first!", LastAlert.Message);

            Phone.Tap("RT-PCR");
            Phone.Tap("SubmitBtn");
            Assert.Equal("Please select a Lab!", LastAlert.Message);
            Phone.Tap("Labname");
            // With RT-PCR the list has CENTRAL DELHI MEDICAL COLLEGE LAB but not SOUTH DELHI
            // DISTRICT LAB; the Rapid Antigen test below finds the reverse.
            Assert.Contains("CENTRAL DELHI MEDICAL COLLEGE LAB", Labs());
            Assert.DoesNotContain("SOUTH DELHI DISTRICT LAB", Labs());
            // The lower-case search 'central' still matches the upper-case lab name and leaves
            // only that lab.
            Phone.Type("searchBar", "central");
            Assert.Equal(new[] { "CENTRAL DELHI MEDICAL COLLEGE LAB" }, Labs());
            Phone.Tap("CENTRAL DELHI MEDICAL COLLEGE LAB");
            Phone.Tap("SubmitBtn");

            Assert.True(Visible("popupDetails"));
            Assert.Equal((formId, "RAVI SHANKAR", "LAB0702 - CENTRAL DELHI MEDICAL COLLEGE LAB"), (Text("Popup_Lbl_SampleID"), Text("Popup_Lbl_Name"), Text("popup_Lbl_labname")));
            var row = FormSteps.Row(formId);
            // Hospitalised Yes is saved as '0', the date as dd-MM-yyyy, HARYANA as 06, GURUGRAM as
            // 086, and RT-PCR as test type '0', with the Rapid Antigen fields left null.
            Assert.Equal(("0", day.ToString("dd-MM-yyyy"), "06", "086", "Medanta Hospital"), (row.Is_Hospitalized, row.Hosp_Date, row.Hosp_StateCode, row.Hosp_DistrictCode, row.Hosp_Name));
            Assert.Equal(("0", "LAB0702", null, null), (row.TestTypeCode, row.LabCode, row.RAT_KitCode, row.RAT_Date_Time));
            Phone.Tap("PopupSubmitBtn");
            Page<PreviewDetailsFilledPage>();
            Assert.Equal("Preview of BRARODEX ID " + formId, Text("Lbl_Preview"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void RapidAntigenNeedsAKitAndShowsItsResult()
        {
            var formId = ToHospitalisation();
            Phone.Tap("Rdo_Hospatilized_No");
            Phone.Tap("Rapid Antigen");
            Assert.True(Visible("Stack_RAT"));
            var sampleId = Phone.Find<Entry>("Entry_SampleID");
            // The Rapid Antigen sample ID is taken from the specimen page's TS01 and cannot be
            // edited.
            Assert.Equal(("TS01", false), (sampleId.Text, sampleId.IsEnabled));
            Phone.Tap("SubmitBtn");
            Assert.Equal("Please Select Kit Type!", LastAlert.Message);
            Phone.Tap("Kitname");
            Phone.Type("Kit_SearchBar", "panbio");
            // 'panbio' matches two kits, and the list keeps both.
            Assert.Equal(2, ((IEnumerable<RATKitType>)Phone.Find<ListView>("Kit_DetailedList").ItemsSource).Count());
            Phone.Tap("Panbio Covid Antigen Rapid Test (Abbott Rapid Diagnostics)");
            Phone.Pick("Picker_Result", "Antigen Positive");
            Phone.Tap("Labname");
            Assert.Contains("SOUTH DELHI DISTRICT LAB", Labs());
            Assert.DoesNotContain("CENTRAL DELHI MEDICAL COLLEGE LAB", Labs());
            Phone.Tap("SOUTH DELHI DISTRICT LAB");
            Phone.Tap("SubmitBtn");

            Assert.True(Visible("popupRATDetails"));
            Assert.Equal("Rapid Antigen Body Test Result : Antigen Positive", Text("popup_Lbl_RAT_Result"));
            // A positive result is shown on an OrangeRed label; the pending and negative colours
            // are checked in IncompleteFormsTests.
            Assert.Equal(Color.OrangeRed, Phone.Find<Label>("popup_Lbl_RAT_Result").BackgroundColor);
            Assert.Equal("LAB0703 - SOUTH DELHI DISTRICT LAB", Text("popup_Lbl_RAT_labname"));
            var row = FormSteps.Row(formId);
            // Not hospitalised is saved as '1', the Panbio kit as 15, Antigen Positive as '1' and
            // Rapid Antigen as test type '1'.
            Assert.Equal(("1", "15", "TS01", "1", "LAB0703", "1"), (row.Is_Hospitalized, row.RAT_KitCode, row.RAT_SampleID, row.RAT_Result, row.LabCode, row.TestTypeCode));
            // RAT_Date_Time holds today's date as yyyy-MM-dd followed by a space and the time.
            Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd "), row.RAT_Date_Time);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void LabRefreshBringsTheServersLabsAndDropsDeactivatedOnes()
        {
            ToHospitalisation();
            Phone.Tap("RT-PCR");
            Phone.Tap("Labname");
            Assert.DoesNotContain("NEW DELHI MUNICIPAL LAB", Labs());
            Assert.Contains("SHIMLA MEDICAL COLLEGE LAB", Labs());

            // One answer for each of the two questions the refresh asks: whether to update the
            // labs, then whether to update the other masters too.
            Phone.Answers.Enqueue("Yes, Update Labs");
            Phone.Answers.Enqueue("Don't Update Others");
            Phone.Tap("Btn_RefreshLab");
            // Updating labs alone adds NEW DELHI MUNICIPAL LAB but keeps SHIMLA and still lacks
            // BENGALURU; 'Update All' then adds BENGALURU and drops SHIMLA.
            Assert.Contains("NEW DELHI MUNICIPAL LAB", Labs());
            Assert.Contains("SHIMLA MEDICAL COLLEGE LAB", Labs());
            Assert.DoesNotContain("BENGALURU URBAN PHC LAB", Labs());

            Phone.Answers.Enqueue("Yes, Update Labs");
            Phone.Answers.Enqueue("Update All");
            Phone.Tap("Btn_RefreshLab");
            Assert.Contains("BENGALURU URBAN PHC LAB", Labs());
            Assert.DoesNotContain("SHIMLA MEDICAL COLLEGE LAB", Labs());
            // The lab spinner is hidden once the refresh has ended.
            Assert.False(Visible("Labs_Loading_activity"));
            Assert.Empty(Phone.Errors);
        }
    }
}
