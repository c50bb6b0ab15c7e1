/*
 * Fills the symptoms and underlying-conditions steps and checks the codes and free text written to
 * the form row.
 */
using System;
using AndroidHost;
using Xunit;

namespace TorroTo.Tests
{
    public class SymptomsTests : PhoneTest
    {
        [Fact]
        public void SymptomsAndConditionsSaveTheirTicksTextAndOnsetDate()
        {
            LogIn();
            var formId = FormSteps.Register(Store);
            FormSteps.Details();
            FormSteps.Specimen(symptomatic: true);

            Phone.Tap("Next_Btn");
            Assert.Equal("Please select atleast one symptom!", LastAlert.Message);
            Phone.Type("Entry_Other", "Headache");
            // Text in the Other field alone passes the first check, so the onset date is asked for
            // next.
            Phone.Tap("Next_Btn");
            Assert.Equal("Please select date of onset of first symptom !", LastAlert.Message);
            // Cough is tapped twice and ends unticked, so the row stores the two remaining codes,
            // comma-separated.
            foreach (var symptom in new[] { "Fever", "Cough", "Loss Of Smell", "Cough" })
                Phone.Tap(symptom);
            var onset = DateTime.Today.AddDays(-3);
            Phone.PickDate("Date_Onset", onset);
            Phone.Tap("Next_Btn");

            Page<UnderlyingMedicalConditions>();
            var row = FormSteps.Row(formId);
            // The onset date is saved as dd/MM/yyyy.
            Assert.Equal(("5,7", "Headache", onset.ToString("dd/MM/yyyy")), (row.ClinicalSymptoms, row.ClinicalSymptoms_Others, row.ClinicalSymptoms_Onset_Date));

            // Nothing is required here; a second tap unticks.
            foreach (var condition in new[] { "Hypertension", "Diabetes", "Cancer", "Hypertension" })
                Phone.Tap(condition);
            Phone.Type("B4_Entry_AnyOthermedicalCondition", "Asthma");
            Phone.Tap("Next_Btn");

            Page<hospitalisationDetails>();
            row = FormSteps.Row(formId);
            Assert.Equal(("3,7", "Asthma"), (row.PreExistingConditions, row.PreExistingConditions_Others));
            Assert.Empty(Phone.Errors);
        }
    }
}
