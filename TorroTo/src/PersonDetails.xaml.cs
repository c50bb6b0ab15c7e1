/*
 * Collects a person's name, contact, age, gender, country, state and district for an RT-PCR form,
 * and confirms the mobile number through an OTP. The constructor fills the state and country
 * pickers from cached lists on App, or from local databases when those lists are empty. If a saved
 * patient record exists for App.FormID, the constructor loads it into the fields, locks the
 * identity fields and hides the OTP step. GetOTPBtn_Clicked makes sure coordinates are available,
 * validates the name and phone, and then calls SendOTP. State is shared through App static members
 * (lists, coordinates, login values) and through the page fields State_Code, IsRepeated and
 * CheckCountOnServer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TorroTo
{
    public partial class PersonDetails : ContentPage
    {

        /// <summary>
        /// Database helpers created in the constructor; countryListDatabase and stateMasterDatabase
        /// are assigned again later when their tables have to be queried or seeded.
        /// </summary>
        CountryListDatabase countryListDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;
        StateMasterDatabase stateMasterDatabase;
        DistrictMasterDatabase DistrictMasterDatabase;
        ExceptionLogsDatabase exceptionLogsDatabase;
        EditRepeatDatabase editRepeatDatabase;
        OccupationMasterDatabase occupationMasterDatabase;

        private List<EditRepeat> Edit_RepeatTags;
        int TimeInSecond = 30;
        int ManuallyStateChange;
        /// <summary>
        /// State_Code starts as the logged-in user's state and is replaced by a saved patient's
        /// state only when that state code is found in App.State_List.
        /// </summary>
        String OTPassword = "", State_Code;
        /// <summary>
        /// IsRepeated and CheckCountOnServer are string flags, set to "0" and "Y" in the
        /// constructor both before and after a saved record is loaded.
        /// </summary>
        String IsRepeated, OTP_Status, CheckCountOnServer, Mobile_Self;


        string[] SpecialCharactes =
       {
                    "~","[","@","^","{","%","*","|","&","<","`","}","_","=","]",">",";","?","$","'","\""
                };
        public PersonDetails()
        {
            InitializeComponent();
            
            countryListDatabase = new CountryListDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();

            // The skip button is visible only when App.AllowSkipOTP is exactly "Y"; a null value
            // just compares unequal, so the button is hidden.
            if (!string.IsNullOrEmpty(App.AllowSkipOTP) & App.AllowSkipOTP == "Y")
            {
                SkipOTPBtn.IsVisible = true;
            }
            else
            {
                SkipOTPBtn.IsVisible = false;
            }
            editRepeatDatabase = new EditRepeatDatabase();

            // A mobile number already held on App is filled in and locked so it cannot be edited
            // on this page.
            if (!string.IsNullOrEmpty(App.PatientMobileNo))
            {
                Entry_Mobile_Phone.Text = App.PatientMobileNo;
                Entry_Mobile_Phone.IsEnabled = false;
            }
            DistrictMasterDatabase = new DistrictMasterDatabase();
            stateMasterDatabase = new StateMasterDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            countryListDatabase = new CountryListDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            

            // Shows the coordinates as they are when the page is built; GetOTPBtn_Clicked rewrites
            // this label after each new location attempt.
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

            // App.State_List acts as a cache, so only the first page built after startup queries
            // StateMaster.
            if (App.State_List.Any())
            {
                // From the App Memory
                Picker_State.ItemsSource = App.State_List;
                Picker_State.ItemDisplayBinding = new Binding("StateName");
                Picker_State.SelectedIndex = 0;
            }
            else
            {

                    stateMasterDatabase = new StateMasterDatabase();
                    // The CASE expression sorts the login user's state code as 0 and every other
                    // state as 1, then sorts by name, so index 0 is the user's own state. For
                    // example, a user in state "07" gets "07" first and the remaining states
                    // alphabetically.
                    App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", App.LoginValues.ElementAt(0).StateCode).ToList();
                    Picker_State.ItemsSource = App.State_List;
                    Picker_State.ItemDisplayBinding = new Binding("StateName");
                    Picker_State.SelectedIndex = 0;
                
            }





            if (App.Country_List.Any())
            {
                // From the App Memory
                Picker_Country.ItemsSource = App.Country_List;
                Picker_Country.ItemDisplayBinding = new Binding("name");
                Picker_Country.SelectedIndex = 0;
            }
            else
            {
               
                    countryListDatabase = new CountryListDatabase();

                    
                    // The CASE expression gives the code 'IN' the sort key '0' and every other row
                    // its name; '0' sorts before letters, so that country comes first and becomes
                    // the default selection.
                    App.Country_List = countryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();

                    if (App.Country_List.Any())
                    {
                        Picker_Country.ItemsSource = App.Country_List;
                        Picker_Country.ItemDisplayBinding = new Binding("name");
                        Picker_Country.SelectedIndex = 0;
                    }
                    else
                    {
                        // An empty CountryList table is seeded through InsertCountryList and read
                        // again on the main thread, with the spinner shown until the picker is
                        // bound.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            Loading_activity.IsVisible = true;
                            countryListDatabase = new CountryListDatabase();                            
                            countryListDatabase.InsertCountryList();
                            App.Country_List = countryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();
                            Picker_Country.ItemsSource = App.Country_List;
                            Picker_Country.ItemDisplayBinding = new Binding("name");
                            Picker_Country.SelectedIndex = 0;
                            Loading_activity.IsVisible = false;
                        });
                    }
                
            }


            // Vaccine type master data is loaded every time the page is built, with the spinner
            // visible during the await.
            Device.BeginInvokeOnMainThread(async () =>
            {
                Loading_activity.IsVisible = true;
                await App.VaccineTypeMaster();
                Loading_activity.IsVisible = false;
            });

            try
            {
                // A second load runs when the first RTPCRVaccineTypes entry in
                // App.requiredUpdatesList is flagged "Y". If there is no such entry, ElementAt(0)
                // throws, the empty catch swallows it and no extra load runs.
                if(App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRVaccineTypes")).ElementAt(0).UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.VaccineTypeMaster();
                        Loading_activity.IsVisible = false;
                    });
                }

            }
            catch { }

            // These defaults apply to a new entry; the saved-record branch below may overwrite
            // State_Code.
            State_Code = App.LoginValues.ElementAt(0).StateCode;
            OTPassword = "";
            IsRepeated = "0";
            CheckCountOnServer = "Y";

            // Age unit indexes are 0 for years, 1 for months and 2 for days, matching the AgeYear,
            // AgeMonths and AgeDays branches below.
            Picker_AgeIn.SelectedIndex = 0;

            try
            {
                // With no record for App.FormID the list is empty and the page stays in new-entry
                // mode with the OTP step visible.
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();

                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        IsRepeated = "0";
                        CheckCountOnServer = "Y";

                        // A missing Form ID, or one shorter than 12 characters, shows only the
                        // upper-cased name. Otherwise the header reads "NAME - FormID"; for
                        // example, the name "abc" with a 14-character ID gives "ABC - " followed
                        // by the ID.
                        if (string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).FormID) || App.Patient_Master_List.ElementAt(0).FormID.Length < 12)
                        {
                            Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() ?? "";
                        }
                        else
                        {
                            Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;
                        }

                        Entry_F_Name.Text = App.Patient_Master_List.ElementAt(0).PatientFatherName;
                        Entry_address.Text = App.Patient_Master_List.ElementAt(0).PatientAddress;

                        // A saved record has already passed the OTP step, so the OTP controls are
                        // hidden and disabled and the section shown after confirmation is
                        // displayed instead.
                        GetOTPBtn.IsVisible = false;
                        StackConfirmOTP.IsVisible = false;
                        Stack_WhenConfiormOTP.IsVisible = true;
                        GetOTPBtn.IsEnabled = false;
                        ConfirmOTPBtn.IsEnabled = false;

                        Picker_Country.ItemsSource = App.Country_List;
                        Picker_Country.ItemDisplayBinding = new Binding("name");



                        Entry_Mobile_Phone.IsEnabled = false;
                        Entry_OTP.IsEnabled = false;
                        Entry_Name.IsEnabled = false;
                        Entry_Name.Text = App.Patient_Master_List.ElementAt(0).PatientName;
                        Entry_PINCode.Text = App.Patient_Master_List.ElementAt(0).PatientPinCode;

                        // Years, months and days are checked in that order, so the last nonzero
                        // value wins. For example, AgeYear "0", AgeMonths "5" and AgeDays ""
                        // select index 1 with the text "5".
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).AgeYear) && App.Patient_Master_List.ElementAt(0).AgeYear != "0")
                        {
                            Picker_AgeIn.SelectedIndex = 0;
                            Entry_Age.Text = App.Patient_Master_List.ElementAt(0).AgeYear;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).AgeMonths) && App.Patient_Master_List.ElementAt(0).AgeMonths != "0")
                        {
                            Picker_AgeIn.SelectedIndex = 1;
                            Entry_Age.Text = App.Patient_Master_List.ElementAt(0).AgeMonths;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).AgeDays) && App.Patient_Master_List.ElementAt(0).AgeDays != "0")
                        {
                            Picker_AgeIn.SelectedIndex = 2;
                            Entry_Age.Text = App.Patient_Master_List.ElementAt(0).AgeDays;
                        }
                        // Gender codes M, F and O map to indexes 0, 1 and 2; any other value
                        // leaves the picker selection unchanged.
                        if (App.Patient_Master_List.ElementAt(0).Gender == "M")
                        {
                            Picker_Gender.SelectedIndex = 0;
                        }
                        else if (App.Patient_Master_List.ElementAt(0).Gender == "F")
                        {
                            Picker_Gender.SelectedIndex = 1;
                        }
                        else if (App.Patient_Master_List.ElementAt(0).Gender == "O")
                        {
                            Picker_Gender.SelectedIndex = 2;
                        }


                        Entry_Mobile_Phone.Text = App.Patient_Master_List.ElementAt(0).Mobile;

                        // FindIndex returns -1 when the saved nationality code is not in the list,
                        // and the check below then falls back to the first country.
                        Picker_Country.SelectedIndex = App.Country_List.FindIndex(s => s.code == App.Patient_Master_List.ElementAt(0).NationalityCountryCode);
                        if (Picker_Country.SelectedIndex == -1)
                        {
                            Picker_Country.SelectedIndex = 0;
                        }


                        try
                        {
                            // When the saved state is found it is selected and becomes State_Code.
                            // Otherwise the picker keeps its current selection and State_Code
                            // falls back to the login state.
                            var stateIndex = App.State_List.FindIndex(st => st.StateCode == App.Patient_Master_List.ElementAt(0).StateCode);
                            if (stateIndex != -1)
                            {
                                Picker_State.SelectedIndex = stateIndex;
                                State_Code = App.Patient_Master_List.ElementAt(0).StateCode;
                            }
                            else
                            {
                                State_Code = App.LoginValues.ElementAt(0).StateCode;
                            }
                        }
                        catch
                        {
                            // If the lookup throws, the page falls back to the first state, the
                            // login state code and the login user's district.
                            Picker_State.SelectedIndex = 0;
                            State_Code = App.LoginValues.ElementAt(0).StateCode;
                            Picker_District.SelectedIndex = App.District_List.FindIndex(dt => dt.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);

                        }







                        // The saved district code is tried first. When it is missing, the login
                        // user's district is used only if the state in effect is the login state,
                        // because another state's district would not match.
                        Picker_District.SelectedIndex = App.District_List.FindIndex(dt => dt.DistrictCode == App.Patient_Master_List.ElementAt(0).DistrictCode);
                        if (Picker_District.SelectedIndex == -1 && State_Code == App.LoginValues.ElementAt(0).StateCode)
                        {
                            Picker_District.SelectedIndex = App.District_List.FindIndex(dt => dt.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                        }
                        Stack_WhenConfiormOTP.IsEnabled = true;

                    }
                    catch
                    {

                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles the get-OTP tap. Location is resolved in this order: a fresh fix, then the
        /// coordinates of the saved form that sorts first by FormID in descending order, then a
        /// Retry/Cancel prompt allowing one more attempt. Cancel or a failed retry returns before
        /// any validation. After that, the name and phone are validated and SendOTP is awaited with
        /// the spinner shown.
        /// </summary>
        private async void GetOTPBtn_Clicked(object sender, EventArgs e)
        {
            // Coordinates that are empty or "0.00" are treated as not yet detected, so one
            // fresh fix is tried before the name and phone are checked.
            if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
            {
                Loading_activity.IsVisible = true;
                Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                await App.GetLocation();
                Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

                if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                {
                    Loading_activity.IsVisible = false;
                    // Reusing the stored coordinates of a saved form lets work continue when the
                    // device cannot get a fix.
                    var lastSavedForm = patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC").ToList();
                    if (lastSavedForm.Any())
                    {
                        App.Latitude = lastSavedForm.ElementAt(0).Latitude;
                        App.Longitude = lastSavedForm.ElementAt(0).Longitude;
                    }
                    else
                    {
                        bool answer = await DisplayAlert("RT-PCR", "Unable to continue since location not detected", "Retry", "Cancel");
                        if (answer)
                        {
                            // re- Get location
                            Loading_activity.IsVisible = true;
                            Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                            await App.GetLocation();
                            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;


                            if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                            {
                                Loading_activity.IsVisible = false;
                                await DisplayAlert("RT-PCR", "Unable to continue since location not detected. Please try again", "OK");
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // Restores the generic wait text so later spinners no longer mention location.
                Lbl_PleaseWait.Text = "Please Wait ...";
                Loading_activity.IsVisible = false;
            }

            if (await App.ValidateName(Entry_Name.Text, "Patient Name"))
            {
                // A trimmed name under 4 characters is allowed only after the user confirms it;
                // choosing "Change Name" focuses the field and stops.
                if (Entry_Name.Text.Trim().Length < 4)
                {
                    bool answer = await DisplayAlert("RT-PCR", "Name appears too short!\nWould you like to continue with the same?", "Continue", "Change Name");
                    if (!answer)
                    {
                        Entry_Name.Focus();
                        return;
                    }
                }

                if (await App.ValidatePhoneNumber(Entry_Mobile_Phone.Text, "Mobile Number"))
                {

                    // The person's mobile number must differ from the logged-in collector's phone;
                    // if they match, only an alert is shown and no OTP is sent.
                    if (App.LoginValues.ElementAt(0).LoginPhoneNo != Entry_Mobile_Phone.Text)
                    {
                        // The button, phone and name are disabled before sending, so the number
                        // the OTP goes to cannot change during the request.
                        GetOTPBtn.IsEnabled = false;
                        Entry_Mobile_Phone.IsEnabled = false;
                        Entry_Name.IsEnabled = false;


                        Loading_activity.IsVisible = true;
                        await SendOTP(Entry_Mobile_Phone.Text);
                        Loading_activity.IsVisible = false;

                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", "Sample collector and person mobile cannot be same", "OK");
                    }
                }
            }
        }
    }
}
