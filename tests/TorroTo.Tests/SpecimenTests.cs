/*
 * Walks the specimen step's checks in the order they fire, then checks what the form row holds
 * once the step passes. The second test shows that switching to asymptomatic clears symptoms
 * recorded earlier and skips the symptoms step.
 */
using System;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    public class SpecimenTests : PhoneTest
    {
        [Fact]
        public void SpecimenNeedsTypeDateLabelAndStatusThenOpensSymptoms()
        {
            LogIn();
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            Page<SpecimenInfo>();
            Phone.Tap("Next_Btn");
            Assert.Equal("Please choose a specimen from the list", LastAlert.Message);
            Phone.Tap("Throat Swab");
            // Two specimens are ticked; below, both get the same date and label, and the specimen
            // code is stored as "1,2".
            Phone.Tap("Nasal Swab");
            Phone.Tap("Next_Btn");
            Assert.Equal("Please select Specimen collection date !", LastAlert.Message);

            // The date picker stops at today.
            var today = DateTime.Today;
            // The picker itself refuses tomorrow, so the collection date can be today at the
            // latest.
            Assert.Throws<InvalidOperationException>(() => Phone.PickDate("Date_CollectionDate", today.AddDays(1)));
            Phone.PickDate("Date_CollectionDate", today.AddDays(-1));
            Phone.Tap("Next_Btn");
            Assert.Equal("Please enter Sample ID", LastAlert.Message);
            Phone.Type("Entry_SampleID", "TS-01");
            Phone.Tap("Next_Btn");
            // A hyphen makes the sample ID invalid.
            Assert.StartsWith("Invalid Sample ID!", LastAlert.Message);
            // Surrounding spaces are trimmed, so the row stores "TS01".
            Phone.Type("Entry_SampleID", " TS01 ");
            Phone.Tap("Next_Btn");
            Assert.Equal("Please select 'Symptomatic' or 'Asymptomatic' first!", LastAlert.Message);
            Phone.Tap("Rdo_Symptomatic");
            Phone.Tap("Next_Btn");

            Page<ClinicalSymptoms>();
            var row = FormSteps.Row(formId);
            var day = today.AddDays(-1).ToString("dd/MM/yyyy");
            // Dates are saved as dd/MM/yyyy. Each ticked specimen gets its own date and label
            // columns, while an unticked one such as NPS stays null.
            Assert.Equal(("1,2", day, "TS01", day, "TS01", "1"), (row.SpecimenCode, row.TSDate, row.TSLabel, row.NSDate, row.NSLabel, row.PatientSignCode));
            Assert.Null(row.NPSLabel);
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void AsymptomaticOpensConditionsAndDropsEarlierSymptoms()
        {
            LogIn();
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            FormSteps.Specimen(symptomatic: true);
            FormSteps.Symptoms();
            // The symptomatic route recorded one symptom code.
            Assert.Equal("1", FormSteps.Row(formId).ClinicalSymptoms);

            Phone.Back();
            // Two Backs lead to the specimen step, as the next assertion checks.
            Phone.Back();
            Page<SpecimenInfo>();
            Phone.Tap("Rdo_Asymptomatic");
            Phone.Tap("Next_Btn");

            Page<UnderlyingMedicalConditions>();
            var row = FormSteps.Row(formId);
            // Choosing asymptomatic sets PatientSignCode to "0" and nulls both the symptom list
            // and the onset date.
            Assert.Equal("0", row.PatientSignCode);
            Assert.Null(row.ClinicalSymptoms);
            Assert.Null(row.ClinicalSymptoms_Onset_Date);
            Assert.Empty(Phone.Errors);
        }
    }
}
