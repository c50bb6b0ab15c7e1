/*
 * FormSteps drives the new-form pages as a user would, each step starting where the one before
 * ends. Register reaches the details page with the patient's OTP confirmed. Details, Specimen,
 * Symptoms and Conditions each fill one page and press Next, and Hospitalisation fills B.3 and
 * submits. ToPreview chains all of them. Other test files reuse these fixed values, so changing
 * one changes their expected rows. PersonDetailsTests checks registration input rules, the OTP
 * timer, skipping the OTP, the details rules with their saved codes, and a session ended at
 * Accept.
 */
using System;
using System.Linq;
using AndroidHost;
using TorroTo.Server;
using Xamarin.Forms;
using Xunit;

namespace TorroTo.Tests
{
    /// <summary>A user's steps through the new-form pages, each from where the one before ends.</summary>
    static class FormSteps
    {
        /// <summary>
        /// The single local PatientMasterNew row for the form ID; Single throws if there is none or
        /// more than one.
        /// </summary>
        public static PatientMasterNew Row(string formId) => new PatientMasterNewDatabase().GetDataByFormID(formId).Single();

        /// <summary>Home → A.1 with the patient's OTP confirmed and the declaration accepted; the form's ID.</summary>
        public static string Register(Store store, string mobile = "9123456780", string name = "Ravi Shankar")
        {
            Phone.Tap("Add New Patient");
            Phone.Type("Entry_Name", name);
            Phone.Type("Entry_Mobile_Phone", mobile);
            Phone.Tap("Get OTP");
            // The OTP comes from the last SMS the server recorded for this mobile.
            Phone.Type("Entry_OTP", store.LastSmsTo(mobile).Otp);
            Phone.Tap("Confirm OTP");
            // Accept takes the declaration, and the popup button then leaves the registration
            // popup for the details section.
            Phone.Tap("Accept");
            Phone.Tap("PopupUpdateResultBtn");
            // The new form's ID as the app holds it in App.FormID after registration.
            return App.FormID;
        }

        /// <summary>A.1's details, then Next to A.2.</summary>
        public static void Details()
        {
            Phone.Type("Entry_F_Name", "Mohan Lal");
            Phone.Type("Entry_address", "12 Park Street, New Delhi");
            // These values pass the page's rules, and the district stays at the login state's
            // default.
            Phone.Type("Entry_PINCode", "110001");
            Phone.Pick("Picker_Gender", "Male");
            Phone.Type("Entry_Age", "34");
            Phone.Tap("Next_Btn");
        }

        public static void Specimen(bool symptomatic = true)
        {
            // Throat Swab as the specimen; the collection date entry is only tapped, and TS01
            // becomes the sample ID that the Rapid Antigen test later copies.
            Phone.Tap("Throat Swab");
            Phone.Tap("Entry_CollectionDate");
            Phone.Type("Entry_SampleID", "TS01");
            Phone.Tap(symptomatic ? "Rdo_Symptomatic" : "Rdo_Asymptomatic");
            Phone.Tap("Next_Btn");
        }

        public static void Symptoms()
        {
            Phone.Tap("Cough");
            Phone.Tap("Entry_OnsetDate");
            Phone.Tap("Next_Btn");
        }

        public static void Conditions()
        {
            Phone.Tap("Diabetes");
            Phone.Tap("Next_Btn");
        }

        /// <summary>B.3: hospitalised (today, Gurugram) or not, the test type (a rapid antigen test: a kit and the
        /// result if given) and the lab, then Next.</summary>
        public static void Hospitalisation(bool hospitalised = false, bool rapidAntigen = false, string result = "Antigen Negative", string lab = "GOVT HOSPITAL LAB NEW DELHI")
        {
            Phone.Tap(hospitalised ? "Rdo_Hospatilized_Yes" : "Rdo_Hospatilized_No");
            if (hospitalised)
            {
                // The date entry is only tapped, unlike the hospitalisation test that picks a date
                // two days back.
                Phone.Tap("Entry_Date_of_Hospitalisation");
                Phone.Pick("B5_Picker_Hospital_State", "HARYANA");
                Phone.Pick("B5_Picker_Hospital_District", "GURUGRAM");
                Phone.Type("B5_HospitalAddress", "Medanta Hospital");
            }
            Phone.Tap(rapidAntigen ? "Rapid Antigen" : "RT-PCR");
            if (rapidAntigen)
            {
                Phone.Tap("Kitname");
                Phone.Tap("Abbott BinaxNOW COVID-19 Ag Card");
                // A null result leaves the picker untouched, so the result stays pending.
                if (result != null) Phone.Pick("Picker_Result", result);
            }
            Phone.Tap("Labname");
            Phone.Tap(lab);
            Phone.Tap("SubmitBtn");
        }

        /// <summary>Home → the preview of a symptomatic form (B.3 as Hospitalisation's); its ID.</summary>
        public static string ToPreview(Store store, bool hospitalised = false, bool rapidAntigen = false, string result = "Antigen Negative", string lab = "GOVT HOSPITAL LAB NEW DELHI")
        {
            var formId = Register(store);
            Details();
            Specimen();
            Symptoms();
            Conditions();
            Hospitalisation(hospitalised, rapidAntigen, result, lab);
            // Rapid Antigen forms end on the RAT popup and others on the plain popup, each with
            // its own submit button.
            Phone.Tap(rapidAntigen ? "PopupRATSubmitBtn" : "PopupSubmitBtn");
            return formId;
        }
    }

    public class PersonDetailsTests : PhoneTest
    {
        [Fact]
        public void OtpStepRefusesBadInputThenRegistersThePatient()
        {
            // A real fix whose text holds "0.00".
            Environment.SetEnvironmentVariable("DEVICE_LOCATION", "10.0012,77.2090");
            LogIn();
            Phone.Tap("Add New Patient");
            Page<PersonDetails>();
            // Get OTP checks the name first, then the mobile number's form, then that the number
            // is not the collector's own 9876543210.
            Phone.Tap("Get OTP");
            Assert.Equal("Please enter Patient Name!", LastAlert.Message);
            Phone.Type("Entry_Name", "Ravi Shankar");
            Phone.Type("Entry_Mobile_Phone", "51234");
            Phone.Tap("Get OTP");
            Assert.StartsWith("Invalid Mobile Number!", LastAlert.Message);
            Phone.Type("Entry_Mobile_Phone", "9876543210");
            Phone.Tap("Get OTP");
            Assert.Equal("Sample collector and person mobile cannot be same", LastAlert.Message);

            // MEENA GUPTA's number: the server already has a form with it.
            Phone.Type("Entry_Mobile_Phone", "9812345678");
            Phone.Tap("Get OTP");
            var sms = Store.LastSmsTo("9812345678");
            // The SMS to a number already on a server form is recorded with category P.
            Assert.Equal("P", sms.Category);
            // Ten seconds in, the button counts down with 20 left and stays disabled; after the
            // full 30 it offers Resend OTP again.
            Phone.Wait(TimeSpan.FromSeconds(10));
            Assert.Equal("Resend in 20 S", Phone.Find<Button>("GetOTPBtn").Text);
            Assert.False(Phone.Find<Button>("GetOTPBtn").IsEnabled);
            Phone.Wait(TimeSpan.FromSeconds(20));
            Assert.Equal("Resend OTP", Phone.Find<Button>("GetOTPBtn").Text);
            Assert.True(Phone.Find<Button>("GetOTPBtn").IsEnabled);

            // A code chosen to differ from the one sent.
            Phone.Type("Entry_OTP", sms.Otp == "000000" ? "111111" : "000000");
            Phone.Tap("Confirm OTP");
            Assert.Equal("Invalid OTP. Please try again.", LastAlert.Message);
            // A wrong OTP keeps the authorization popup hidden.
            Assert.False(Visible("popupI_am_authorized"));
            Phone.Type("Entry_OTP", sms.Otp);
            Phone.Tap("Confirm OTP");
            // Accepting with an already used number raises a warning; its Continue is queued
            // before the tap, and the authorization popup then needs its own Accept.
            Phone.Answers.Enqueue("Continue");
            Phone.Tap("Accept");
            Assert.StartsWith("1 sample(s) are already registered with mobile number 9812345678.", LastAlert.Message);
            Assert.True(Visible("popupI_am_authorized"));
            Phone.Tap("Accept");

            var formId = Text("Popup_Lbl_SampleID");
            Assert.True(Visible("popupDetails"));
            Assert.Equal("RAVI SHANKAR", Text("Popup_Lbl_Name"));
            var stored = Store.GetForm(formId);
            // The server's form keeps the name as typed, OTP status V and the OTP used, while the
            // popup shows the name in capitals.
            Assert.Equal(("Ravi Shankar", "9812345678", "V", sms.Otp), (stored.PatientName, stored.Mobile, stored.OTPConfirmStatus, stored.OTPUsed));
            var row = FormSteps.Row(formId);
            // The local row carries the server's PatientID, starts as 'I' in both status fields,
            // and keeps the latitude text from DEVICE_LOCATION with its zeros, '10.0012'.
            Assert.Equal((stored.PatientID, "I", "I", "V", "10.0012"), (row.PatientID, row.FormStatus, row.CurrentStatus, row.OTPConfirmStatus, row.Latitude));
            Phone.Tap("PopupUpdateResultBtn");
            // After the popup, the OTP section is hidden and the section for a confirmed OTP is
            // shown.
            Assert.True(Visible("Stack_WhenConfiormOTP"));
            Assert.False(Visible("StackConfirmOTP"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void SkipOtpOnlyWhenTheServerAllowsIt()
        {
            // The server collector's AllowSkipOTP decides whether Skip OTP is offered, and it is
            // read again each time Add New Patient opens the page.
            Store.FindCollector("9876543210").AllowSkipOTP = "N";
            LogIn();
            Phone.Tap("Add New Patient");
            Assert.False(Visible("SkipOTPBtn"));

            // Cancel leaves the page, so Add New Patient can reopen it after the flag changes.
            Phone.Tap("❌ Cancel");
            Store.FindCollector("9876543210").AllowSkipOTP = "Y";
            Phone.Tap("Add New Patient");
            Phone.Type("Entry_Name", "Sita Devi");
            Phone.Type("Entry_Mobile_Phone", "9000011111");
            Phone.Tap("Skip OTP");
            Phone.Tap("Accept");

            var formId = Text("Popup_Lbl_SampleID");
            // A skipped OTP is stored as S on both sides, and no SMS is sent.
            Assert.Equal("S", Store.GetForm(formId).OTPConfirmStatus);
            Assert.Equal("S", FormSteps.Row(formId).OTPConfirmStatus);
            Assert.Null(Store.LastSmsTo("9000011111"));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void DetailsFollowThePageRulesAndNextSavesThem()
        {
            LogIn();
            var formId = FormSteps.Register(Store);
            Phone.Tap("Next_Btn");
            Assert.Equal("Please provide Patient address!", LastAlert.Message);
            // 'Mohan 2' is refused as a father's name, while 'Mohan Lal' passes.
            Phone.Type("Entry_F_Name", "Mohan 2");
            Phone.Tap("Next_Btn");
            Assert.StartsWith("Invalid father name!", LastAlert.Message);
            Phone.Type("Entry_F_Name", "Mohan Lal");
            // A short address is refused as incomplete, and one with a semicolon as holding an
            // invalid character, each with its own alert.
            foreach (var (address, message) in new[] { ("Park St", "Please provide complete Patient address!"), ("12 Park Street; Delhi", "Invalid Character ';' found in Patient address!") })
            {
                Phone.Type("Entry_address", address);
                Phone.Tap("Next_Btn");
                Assert.Equal(message, LastAlert.Message);
            }
            Phone.Type("Entry_address", "12 Park Street, Mysuru");

            // Age and its unit: 0 years, 121 years, 15 months are cleared with the rule's message.
            foreach (var (age, unit, message) in new[] { ("0", "Years", "For age less than 1 year kindly provide age in months!"), ("121", "Years", "Age should be between 1 to 120 Years!"), ("15", "Months", "Age should be between 1 to 11 months!") })
            {
                Phone.Type("Entry_Age", age);
                Phone.Pick("Picker_AgeIn", unit);
                Assert.Equal(message, LastAlert.Message);
                Assert.True(string.IsNullOrEmpty(Phone.Find<Entry>("Entry_Age").Text));
            }
            // 7 stays under the Months unit picked last and is saved as 0 years, 7 months, 0 days.
            Phone.Type("Entry_Age", "7");
            // Transgender is saved as gender 'O'.
            Phone.Pick("Picker_Gender", "Transgender");
            Phone.Type("Entry_PINCode", "5700");
            Phone.Tap("Next_Btn");
            // A four-digit PIN is refused, while six digits pass.
            Assert.Equal("Invalid PIN Code!", LastAlert.Message);
            Phone.Type("Entry_PINCode", "570001");

            // The login state's districts first; "Change" opens the state picker and the districts follow.
            Assert.Equal("NEW DELHI", ((DistrictMaster)Phone.Find<Picker>("Picker_District").SelectedItem).DistrictName);
            Phone.Tap("Btn_ChangeState");
            Phone.Pick("Picker_State", "KARNATAKA");
            // KARNATAKA's districts replace the login state's with none selected, so Next asks for
            // a district.
            Assert.Equal(new[] { "BENGALURU URBAN", "MYSURU" }, Phone.Find<Picker>("Picker_District").Items);
            Phone.Tap("Next_Btn");
            Assert.Equal("Select select District!", LastAlert.Message);
            Phone.Pick("Picker_District", "MYSURU");
            Phone.Tap("Next_Btn");

            Page<SpecimenInfo>();
            var row = FormSteps.Row(formId);
            // Nationality is saved as IN without being chosen, KARNATAKA as 29 and MYSURU as 577.
            Assert.Equal(("Mohan Lal", "12 Park Street, Mysuru", "570001", "IN", "O"), (row.PatientFatherName, row.PatientAddress, row.PatientPinCode, row.NationalityCountryCode, row.Gender));
            Assert.Equal(("0", "7", "0", "29", "577"), (row.AgeYear, row.AgeMonths, row.AgeDays, row.StateCode, row.DistrictCode));
            Assert.Empty(Phone.Errors);
        }

        [Fact]
        public void EndedSessionAtAcceptSendsTheUserToLogIn()
        {
            LogIn();
            Phone.Tap("Add New Patient");
            Phone.Type("Entry_Name", "Sita Devi");
            Phone.Type("Entry_Mobile_Phone", "9000011111");
            Phone.Tap("Skip OTP");
            // The server ends the collector's sessions between Skip OTP and Accept, so Accept
            // meets an expired session.
            Store.EndSessions("9876543210");
            Phone.Tap("Accept");

            Assert.StartsWith("Your session has expired", LastAlert.Message);
            Page<EULAPage>();
            // No form with the patient's number reaches the server.
            Assert.DoesNotContain(Store.Forms.Values, f => f.Mobile == "9000011111");
            Assert.Empty(Phone.Errors);
        }
    }
}
