/*
 * Builds a person-details form and, when the person's mobile differs from the logged-in
 * collector's, locks the name and mobile fields. The constructor fills the state and country
 * pickers. It uses the lists cached on the static App class, and queries the local databases only
 * when those lists are empty. If a stored record exists for App.FormID, it prefills the form from
 * that record, locks the identity fields and shows the confirmed section instead of the OTP
 * controls. GetOTPBtn_Clicked first makes sure a location is known, then checks the name and
 * mobile before locking those fields. Both members read and write shared static App state, so
 * other pages see the lists and coordinates set here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    public partial class PersonDetails : ContentPage
    {
        private int dif;
        private int TimeInSecond = 30;
        private CountryListDatabase countryListDatabase;
        private PatientMasterNewDatabase patientMasterNewDatabase;
        private StateMasterDatabase stateMasterDatabase;
        private DistrictMasterDatabase DistrictMasterDatabase;
        private ExceptionLogsDatabase exceptionLogsDatabase;
        private EditRepeatDatabase editRepeatDatabase;
        private OccupationMasterDatabase occupationMasterDatabase;
        List<EditRepeat> Edit_RepeatTags;

        private int ManuallyStateChange = 0;
        private string OTPassword;
        private string State_Code;
        private string IsRepeated;
        private string OTP_Status;
        private string CheckCountOnServer;
        private string Mobile_Self;
        string[] SpecialCharactes = new string[]
       {
               "~",
               "[",
               "@",
               "^",
               "{",
               "%",
               "*",
               "|",
               "&",
               "<",
               "`",
               "}",
               "_",
               "=",
               "]",
               ">",
               ";",
               "?",
               "$",
               "'",
               "\""
       };

        public PersonDetails()
        {
            InitializeComponent();
            countryListDatabase = new CountryListDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();
            // The skip button shows only when App.AllowSkipOTP is exactly "Y"; a null, empty or
            // any other value hides it.
            if (!string.IsNullOrEmpty(App.AllowSkipOTP) && App.AllowSkipOTP == "Y")
                SkipOTPBtn.IsVisible = true;
            else
                SkipOTPBtn.IsVisible = false;
            editRepeatDatabase = new EditRepeatDatabase();
            // A mobile number already held on App is shown and made read-only, so the person's
            // number cannot be edited on this page.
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
            // The coordinates are shown as the raw strings stored on App, with no formatting or
            // rounding.
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            // The state list is loaded once and kept on App. The query sorts the login's state
            // first (sort key 0) and the rest by name, so index 0 selects the collector's own
            // state.
            if (App.State_List.Any())
            {
                Picker_State.ItemsSource = App.State_List;
                Picker_State.ItemDisplayBinding = new Binding("StateName");
                Picker_State.SelectedIndex = 0;
            }
            else
            {
                stateMasterDatabase = new StateMasterDatabase();
                App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", App.LoginValues.ElementAt<LoginStatus>(0).StateCode).ToList();
                Picker_State.ItemsSource = App.State_List;
                Picker_State.ItemDisplayBinding = new Binding("StateName");
                Picker_State.SelectedIndex = 0;
            }
            if (App.Country_List.Any())
            {
                Picker_Country.ItemsSource = App.Country_List;
                Picker_Country.ItemDisplayBinding = new Binding("name");
                Picker_Country.SelectedIndex = 0;
            }
            else
            {
                countryListDatabase = new CountryListDatabase();
                // Sorting on '0' for code IN and on the name for every other country puts IN
                // first, since the digit sorts before any letter. Index 0 is therefore India
                // whenever that row exists.
                App.Country_List = countryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList<CountryList>();
                if (App.Country_List.Any())
                {
                    Picker_Country.ItemsSource = App.Country_List;
                    Picker_Country.ItemDisplayBinding = new Binding("name");
                    Picker_Country.SelectedIndex = 0;
                }
                else
                {
                    // With an empty country table, the table is seeded and queried again on the
                    // main thread. This runs after the constructor returns, so the country picker
                    // is filled later.
                    Device.BeginInvokeOnMainThread(async delegate ()
                    {
                        Loading_activity.IsVisible = true;
                        (countryListDatabase = new CountryListDatabase()).InsertCountryList();
                        App.Country_List = countryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList<CountryList>();
                        Picker_Country.ItemsSource = App.Country_List;
                        Picker_Country.ItemDisplayBinding = new Binding("name");
                        Picker_Country.SelectedIndex = 0;
                        Loading_activity.IsVisible = false;
                    });
                }
            }


            Device.BeginInvokeOnMainThread(async delegate ()
            {
                Loading_activity.IsVisible = true;
                Loading_activity.IsVisible = false;
            });
            try
            {
                // Takes the first update entry whose master name contains the given text. If there
                // is none, ElementAt throws and the empty catch below ignores it.
                if (App.requiredUpdatesList.FindAll((RequiredUpdate x) => x.MasterName.Contains("RTPCRVaccineTypes")).ElementAt<RequiredUpdate>(0).UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async delegate ()
                    {
                        Loading_activity.IsVisible = true;
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch
            {
            }
            // Defaults for a new entry. State_Code starts as the login's state and may be replaced
            // by the stored record's state further down.
            State_Code = App.LoginValues.ElementAt(0).StateCode;
            OTPassword = "";
            IsRepeated = "0";
            CheckCountOnServer = "Y";
            Picker_AgeIn.SelectedIndex = 0;
            try
            {
                // App.Patient_Master_List is replaced with the records for the current FormID, and
                // only the first record is used to prefill. Any exception leaves the form partly
                // filled and is ignored.
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList<PatientMasterNew>();
                if (App.Patient_Master_List.Any())
                {
                    IsRepeated = "0";
                    CheckCountOnServer = "Y";
                    // The heading shows the name alone when FormID is empty or shorter than 12
                    // characters; otherwise it shows the name in upper case, then " - ", then the
                    // FormID.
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
                    // A stored record skips the OTP step. The request and confirm controls are
                    // hidden and disabled, and the confirmed section is shown.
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
                    // The years, months and days checks run in that order, and each later non-zero
                    // unit overwrites the earlier one. For example, AgeYear "2" with AgeMonths "3"
                    // ends with the "months" unit (index 1) and the text "3".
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
                    // The stored codes M, F and O map to picker indexes 0, 1 and 2. Any other code
                    // leaves the gender picker unselected.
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
                    // FindIndex returns -1 when the stored nationality code is not in the list, so
                    // the picker falls back to index 0, the first country in the sorted list.
                    Picker_Country.SelectedIndex = App.Country_List.FindIndex((CountryList s) => s.code == App.Patient_Master_List.ElementAt(0).NationalityCountryCode);
                    if (Picker_Country.SelectedIndex == -1)
                    {
                        Picker_Country.SelectedIndex = 0;
                    }
                    try
                    {
                        // When the record's state is not in the list, the picker keeps its default
                        // and State_Code stays the login's state.
                        int stateIndex = App.State_List.FindIndex((StateMaster st) => st.StateCode == App.Patient_Master_List.ElementAt(0).StateCode);
                        if (stateIndex != -1)
                        {
                            Picker_State.SelectedIndex = stateIndex;
                            State_Code = App.Patient_Master_List.ElementAt(0).StateCode;
                        }
                        else
                            State_Code = App.LoginValues.ElementAt(0).StateCode;
                    }
                    catch
                    {
                        // If the lookup throws, state and district fall back to the login's
                        // values.
                        Picker_State.SelectedIndex = 0;
                        State_Code = App.LoginValues.ElementAt(0).StateCode;
                        Picker_District.SelectedIndex = App.District_List.FindIndex((DistrictMaster dt) => dt.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                    }
                    // The district is matched on the record's district code. It falls back to the
                    // login's district only when the chosen state is the login's state; otherwise
                    // a missing match leaves the district picker unselected.
                    Picker_District.SelectedIndex = App.District_List.FindIndex((DistrictMaster dt) => dt.DistrictCode == App.Patient_Master_List.ElementAt(0).DistrictCode);
                    if (Picker_District.SelectedIndex == -1 && State_Code == App.LoginValues.ElementAt(0).StateCode)
                    {
                        Picker_District.SelectedIndex = App.District_List.FindIndex((DistrictMaster dt) => dt.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                    }
                    Stack_WhenConfiormOTP.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        private async void GetOTPBtn_Clicked(object sender, EventArgs e)
        {

            // A missing latitude, or a coordinate of exactly "0.00", counts as no location.
            if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
            {
                // The location is fetched once. If it is still missing, the coordinates of the
                // latest stored record are used; with no records, the user gets one retry.
                Loading_activity.IsVisible = true;
                Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                await App.GetLocation();
                Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
                if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                {
                    Loading_activity.IsVisible = false;

                    // FormID is held as text, so "latest" here means highest in text order. This
                    // record's latitude and longitude are copied onto App, and the method goes on
                    // with them.
                    List<PatientMasterNew> patientMasterNews = (patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC")).ToList<PatientMasterNew>();
                    if (patientMasterNews.Any())
                    {
                        App.Latitude = patientMasterNews.ElementAt(0).Latitude;
                        App.Longitude = patientMasterNews.ElementAt(0).Longitude;
                    }
                    else if (await DisplayAlert("RT-PCR", "Unable to continue since location not detected", "Retry", "Cancel"))
                    {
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
                        return;

                }

                // Only reached once some location is available, whether fetched or copied from a
                // stored record.
                Lbl_PleaseWait.Text = "Please Wait ...";
                Loading_activity.IsVisible = false;
            }
            // The name must pass App's validation first. A trimmed name under four characters, for
            // example "Ali", goes on only if the user picks "Continue".
            if (await App.ValidateName(Entry_Name.Text, "Patient Name"))
            {
                if (Entry_Name.Text.Trim().Length >= 4 || await DisplayAlert("RT-PCR", "Name appears too short!\nWould you like to continue with the same?", "Continue", "Change Name"))
                {
                    if (await App.ValidatePhoneNumber(Entry_Mobile_Phone.Text, "Mobile Number"))
                    {
                        // The person's mobile must differ from the logged-in collector's phone.
                        if (App.LoginValues.ElementAt<LoginStatus>(0).LoginPhoneNo != Entry_Mobile_Phone.Text)
                        {
                            // The button and the name and mobile fields are locked, so these
                            // values stay fixed for the rest of the flow.
                            GetOTPBtn.IsEnabled = false;
                            Entry_Mobile_Phone.IsEnabled = false;
                            Entry_Name.IsEnabled = false;
                            Loading_activity.IsVisible = true;
                            Loading_activity.IsVisible = false;
                        }
                        else
                            await DisplayAlert("RT-PCR", "Sample collector and person mobile cannot be same", "OK");
                    }
                }
                else
                {
                    // Choosing "Change Name" moves the cursor back to the name field and stops
                    // there.
                    Entry_Name.Focus();
                }
            }
        }
    }
}
