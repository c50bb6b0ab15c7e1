/*
 * Drives the demo-mode patient details page, from the first name-and-mobile step through saving
 * the full record and moving on to specimen entry. SkipOTPBtn_Clicked makes sure a location is
 * known, checks the name and mobile number, locks those fields and opens the authorization popup.
 * Next_Btn_Clicked runs only when a PatientMasterNew row exists for App.FormID and the OTP
 * confirmation stack is visible. It checks each remaining field in a fixed order, writes them back
 * with UpdatePatientRecord and pushes SpecimenInfo. Shared App lists (State_List, District_List,
 * Country_List, LoginValues) are indexed by picker positions, so picker items and list order must
 * stay aligned. Picker_State_SelectedIndexChanged rebuilds App.District_List for that reason.
 */
using TorroTo.demo_mode;
using SQLite;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// Runs the first step of the form, and only while the OTP confirmation stack is hidden. It
        /// resolves the location, checks the name, then the mobile number, locks the entered values
        /// and ends by showing the authorization popup; each failed check shows an alert and
        /// returns early.
        /// </summary>
        async void SkipOTPBtn_Clicked(object sender, EventArgs e)
        {
            if (!Stack_WhenConfiormOTP.IsVisible)
            {
                // Location counts as missing when latitude is empty or either coordinate string
                // is "0.00". The coordinates are strings, so this is a text match, not a numeric
                // comparison.
                if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                {
                    Loading_activity.IsVisible = true;
                    Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                    await App.GetLocation();
                    Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

                    // Still no usable location after GetLocation, so the handler borrows
                    // coordinates from the saved form with the highest FormID before it gives up.
                    if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                    {
                        Loading_activity.IsVisible = false;
                        // Sorting by FormID DESC makes ElementAt(0) the newest saved form. For
                        // example, with saved forms 3 and 7, the coordinates of form 7 become
                        // App.Latitude and App.Longitude.
                        var patientMasterList = patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC").ToList();
                        if (patientMasterList.Any())
                        {
                            App.Latitude = patientMasterList.ElementAt(0).Latitude;
                            App.Longitude = patientMasterList.ElementAt(0).Longitude;
                        }
                        else
                        {
                            // The user is asked to retry only when nothing is saved locally. One
                            // retry is allowed, and Cancel ends the handler with nothing locked or
                            // changed.
                            var retry = await DisplayAlert("RT-PCR", "Unable to continue since location not detected", "Retry", "Cancel");
                            if (retry)
                            {
                                Loading_activity.IsVisible = true;
                                Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                                await App.GetLocation();
                                Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
                                // A failed retry stops the handler here. A successful one falls
                                // through to the name checks like the normal path.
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
                    // Resets the wait label to its generic text, so later loading states do not
                    // still say the location is being fetched.
                    Lbl_PleaseWait.Text = "Please Wait ...";
                    Loading_activity.IsVisible = false;
                }

                // App.ValidateName returning false stops the flow. A valid name shorter than four
                // characters after trimming, such as "abc", needs the user to choose Continue;
                // Change Name refocuses the entry and stops.
                if (await App.ValidateName(Entry_Name.Text, "Patient Name"))
                {
                    if (Entry_Name.Text.Trim().Length < 4)
                    {
                        if (!await DisplayAlert("RT-PCR", "Name appears too short!\nWould you like to continue with the same?", "Continue", "Change Name"))
                        {
                            Entry_Name.Focus();
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }

                // An empty number is reported here, before ValidatePhoneNumber is reached.
                if (string.IsNullOrEmpty(Entry_Mobile_Phone.Text))
                {
                    await DisplayAlert("RT-PCR", "Please enter 10 digit mobile number", "OK");
                    return;
                }

                if (await App.ValidatePhoneNumber(Entry_Mobile_Phone.Text, "Mobile Number"))
                {
                    // Exact string comparison with the logged-in collector's number from the first
                    // LoginValues entry, so the person's mobile must differ from the collector's
                    // own number.
                    if (App.LoginValues.ElementAt(0).LoginPhoneNo == Entry_Mobile_Phone.Text)
                    {
                        await DisplayAlert("RT-PCR", "Sample collector and person mobile cannot be same", "OK");
                        return;
                    }
                    else
                    {
                        // Locks the name, number and GetOTP button once they pass the checks. This
                        // handler never re-enables them, so later steps work with these values.
                        GetOTPBtn.IsEnabled = false;
                        Entry_Mobile_Phone.IsEnabled = false;
                        Entry_Name.IsEnabled = false;
                    }
                }
                else
                {
                    return;
                }

                if (!string.IsNullOrEmpty(Entry_Name.Text) && !string.IsNullOrEmpty(Entry_Mobile_Phone.Text))
                {
                    try
                    {
                        Loading_activity.IsVisible = true;
                        // OTP_Status becomes "S" the first time this succeeds and "G" on any later
                        // success while it already holds a value.
                        if (string.IsNullOrEmpty(OTP_Status))
                        {
                            OTP_Status = "S";
                        }
                        else
                        {
                            OTP_Status = "G";
                        }

                    }
                    catch (Exception ex)
                    {
                        // On an exception the user gets a generic alert, the overlay is hidden and
                        // the handler returns without opening the authorization popup.
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        await this.DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                        Loading_activity.IsVisible = false;
                        exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        return;
                    }
                    Loading_activity.IsVisible = false;
                    popupI_am_authorized.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Replaces the whole navigation stack with a fresh TabViewPage root, so Back cannot return
        /// to this form.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Saves the second part of the form. Without a stored row for App.FormID, it only reports
        /// the first missing item (name, mobile, or OTP confirmation). With a row, checks run in
        /// order: OTP confirmation, father name, address, age, gender, country, age unit, district,
        /// PIN, mobile. Only after all pass does it update the row and push SpecimenInfo.
        /// </summary>
        async void Next_Btn_Clicked(object sender, EventArgs e)
        {
            PatientMasterNew patientMasterNew = new PatientMasterNew();
            // Reloads the row for the current form into the shared App.Patient_Master_List, which
            // PopupUpdateResultBtn_Clicked also reads later.
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            if (App.Patient_Master_List.Any())
            {
                patientMasterNew.PatientFatherName = Entry_F_Name.Text;
                // The visibility of Stack_WhenConfiormOTP is the signal that the OTP step is
                // complete; nothing is saved until it is shown.
                if (!Stack_WhenConfiormOTP.IsVisible)
                {
                    await DisplayAlert("RT-PCR", "Please confirm OTP first!", "OK");
                }
                else
                {
                    // Father name is optional and is checked by App.ValidateName only when some
                    // text was entered.
                    if (!string.IsNullOrEmpty(Entry_F_Name.Text) || !string.IsNullOrWhiteSpace(Entry_F_Name.Text))
                    {
                        if (await App.ValidateName(Entry_F_Name.Text, "father name"))
                        {
                            patientMasterNew.PatientFatherName = Entry_F_Name.Text;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // A blank address shows an alert without returning. All later checks sit in
                    // the else branch, so nothing else runs and nothing is saved.
                    if (string.IsNullOrEmpty(Entry_address.Text) || string.IsNullOrWhiteSpace(Entry_address.Text))
                    {
                        await DisplayAlert("RT-PCR", "Please provide Patient address!", "OK");
                        Entry_address.Focus();
                    }
                    else
                    {
                        // At least 10 characters after trimming; for example "12 Road" (7) is
                        // rejected as incomplete.
                        if (Entry_address.Text.Trim().Length < 10)
                        {
                            await DisplayAlert("RT-PCR", "Please provide complete Patient address!", "OK");
                            Entry_address.Focus();
                            return;
                        }

                        if (!string.IsNullOrEmpty(Entry_address.Text))
                        {
                            // The first entry of SpecialCharactes found in the address is named in
                            // the alert, and the save stops there.
                            foreach (var item in SpecialCharactes)
                            {
                                if (Entry_address.Text.Contains(item))
                                {
                                    await DisplayAlert("RT-PCR", "Invalid Character '" + item + "' found in Patient address!", "OK");
                                    Entry_address.Focus();
                                    return;
                                }
                            }

                            // \p{Cs} matches UTF-16 surrogate code units, so any character outside
                            // the Basic Multilingual Plane, which covers most emoji, rejects the
                            // address.
                            Regex regex = new Regex(@"\p{Cs}");
                            if (regex.IsMatch(Entry_address.Text))
                            {
                                await DisplayAlert("RT-PCR", "Emoji symbols found in Patient address!", "OK");
                                return;
                            }
                            // The address is stored trimmed of leading and trailing whitespace.
                            patientMasterNew.PatientAddress = Entry_address.Text.Trim();
                        }
                        else
                        {
                            patientMasterNew.PatientAddress = Entry_address.Text;
                        }                        
                        if (string.IsNullOrEmpty(Entry_Age.Text) || string.IsNullOrWhiteSpace(Entry_Age.Text))
                        {
                            await DisplayAlert("RT-PCR", "Please Enter Age!", "OK");
                            Entry_Age.Focus();
                        }
                        else
                        {
                            if (Picker_Gender.SelectedIndex == -1)
                            {
                                await DisplayAlert("RT-PCR", "Please select gender!", "OK");
                                Picker_Gender.Focus();
                            }
                            else
                            {
                                if (Picker_Country.SelectedIndex == -1)
                                {
                                    await DisplayAlert("RT-PCR", "Please Select Country", "OK");
                                    Picker_Country.Focus();
                                }
                                else
                                {
                                    // The age unit picker decides which single field gets the
                                    // typed number, and the other two fields get "0". For example,
                                    // unit index 1 with "6" stores AgeYear "0", AgeMonths "6",
                                    // AgeDays "0". Range checks for each unit happen earlier in
                                    // Entry_Age_TextChanged.
                                    if (Picker_AgeIn.SelectedIndex == 0)
                                    {
                                        patientMasterNew.AgeYear = Entry_Age.Text;
                                        patientMasterNew.AgeMonths = "0";
                                        patientMasterNew.AgeDays = "0";
                                    }
                                    else if (Picker_AgeIn.SelectedIndex == 1)
                                    {
                                        patientMasterNew.AgeYear = "0";
                                        patientMasterNew.AgeMonths = Entry_Age.Text;
                                        patientMasterNew.AgeDays = "0";
                                    }
                                    else if (Picker_AgeIn.SelectedIndex == 2)
                                    {
                                        patientMasterNew.AgeYear = "0";
                                        patientMasterNew.AgeMonths = "0";
                                        patientMasterNew.AgeDays = Entry_Age.Text;
                                    }
                                    else
                                    {
                                        await DisplayAlert("RT-PCR", "Please Provide Age", "OK");
                                        return;
                                    }

                                    // Gender picker positions 0, 1 and 2 map to the codes "M", "F"
                                    // and "O".
                                    if (Picker_Gender.SelectedIndex == 0)
                                    {
                                        patientMasterNew.Gender = "M";
                                    }
                                    else if (Picker_Gender.SelectedIndex == 1)
                                    {
                                        patientMasterNew.Gender = "F";
                                    }
                                    else if (Picker_Gender.SelectedIndex == 2)
                                    {
                                        patientMasterNew.Gender = "O";
                                    }
                                    else
                                    {
                                        await DisplayAlert("RT-PCR", "Please select gender!", "OK");
                                        return;
                                    }

                                    // The district code is taken from App.District_List at the
                                    // picker's index. This works because
                                    // Picker_State_SelectedIndexChanged sets that same list as the
                                    // picker's ItemsSource.
                                    if (Picker_District.SelectedIndex != -1)
                                    {
                                        patientMasterNew.DistrictCode = App.District_List.ElementAt(Picker_District.SelectedIndex).DistrictCode.ToString();
                                    }
                                    else
                                    {
                                        await DisplayAlert("RT-PCR", "Select select District!", "OK");
                                        Picker_District.Focus();
                                        return;
                                    }

                                    patientMasterNew.IsSync = "N";
                                    if (!string.IsNullOrEmpty(Entry_PINCode.Text))
                                    {
                                        // PIN checks: commas or dots are rejected outright, then
                                        // the text must parse as a long of at least 100000. For
                                        // example, "56001" parses to 56001 and is rejected, and
                                        // "abc" throws and is rejected.
                                        if (Entry_PINCode.Text.Contains(",") || Entry_PINCode.Text.Contains("."))
                                        {
                                            await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                                            return;
                                        }
                                        // The flag carries a parse failure out of the catch block
                                        // so the alert can be awaited afterwards.
                                        int PIN_Error = 0;
                                        try
                                        {
                                            if (long.Parse(Entry_PINCode.Text) < 100000)
                                            {
                                                await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                                                return;
                                            }
                                        }
                                        catch
                                        {
                                            PIN_Error = 1;
                                        }
                                        if (PIN_Error == 1)
                                        {
                                            await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        await DisplayAlert("RT-PCR", "Please Enter PIN Code!", "OK");
                                        return;
                                    }

                                    // The mobile must parse as a long and be at least 6000000000;
                                    // for a ten-digit number that means a first digit of 6 to 9.
                                    // For example, 5987654321 is rejected.
                                    int Phone_Error = 0;
                                    try
                                    {
                                        long.Parse(Entry_Mobile_Phone.Text);
                                    }
                                    catch
                                    {
                                        Phone_Error = 1;
                                    }

                                    if (Phone_Error == 1)
                                    {
                                        await DisplayAlert("RT-PCR", "Invalid Mobile Entered", "OK");
                                        return;
                                    }
                                    else
                                    {
                                        if (long.Parse(Entry_Mobile_Phone.Text) < 6000000000)
                                        {
                                            await DisplayAlert("RT-PCR", "Invalid Mobile Number", "OK");
                                            return;
                                        }
                                    }

                                    // Country and state codes come from the shared App lists at
                                    // the current picker indexes, the same pattern as district.
                                    patientMasterNew.NationalityCountryCode = App.Country_List.ElementAt(Picker_Country.SelectedIndex).code.ToString();
                                    patientMasterNew.PatientPinCode = Entry_PINCode.Text;
                                    State_Code = App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode;
                                    // When the selected state carries no code, the StateCode of
                                    // the chosen district's DistrictMaster row is used instead.
                                    // ElementAt(0) requires that row to exist.
                                    if (string.IsNullOrEmpty(State_Code))
                                    {
                                        DistrictMasterDatabase = new DistrictMasterDatabase();
                                        State_Code = DistrictMasterDatabase.GetDistrictMaster("select StateCode from DistrictMaster where DistrictCode = ?", patientMasterNew.DistrictCode).ToList().ElementAt(0).StateCode;
                                    }

                                    // Writes the collected values into the existing row for
                                    // App.FormID. Fields this handler never assigns, such as
                                    // OccupationCode and Extra1 to Extra7, are passed as the fresh
                                    // PatientMasterNew holds them; Mobile_Self is passed first as
                                    // it stands.
                                    patientMasterNewDatabase.UpdatePatientRecord(Mobile_Self, patientMasterNew.PatientFatherName, patientMasterNew.NationalityCountryCode, patientMasterNew.OccupationCode, patientMasterNew.Gender, patientMasterNew.AgeYear, patientMasterNew.AgeMonths, patientMasterNew.AgeDays, patientMasterNew.PatientAadhaarNo, patientMasterNew.PatientPassportNo, patientMasterNew.DistrictCode, patientMasterNew.PatientPinCode, patientMasterNew.Extra5, patientMasterNew.PatientAddress, patientMasterNew.SetuApp, State_Code, patientMasterNew.Extra1, patientMasterNew.Extra2, patientMasterNew.Extra3, patientMasterNew.Extra4, patientMasterNew.Extra6, patientMasterNew.Extra7, App.FormID);
                                    await Navigation.PushAsync(new SpecimenInfo());
                                    // Clears the manual-state flag that Btn_ChangeState_Clicked
                                    // sets, once navigation to SpecimenInfo has completed.
                                    ManuallyStateChange = 0;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // No stored row for the form, so the checks report the first missing item in
                // order: name, mobile, then OTP confirmation.
                if (string.IsNullOrWhiteSpace(Entry_Name.Text) || string.IsNullOrEmpty(Entry_Name.Text))
                {
                    await DisplayAlert("RT-PCR", "Please provide name!", "OK");
                    Entry_Name.Focus();
                }
                else if (string.IsNullOrWhiteSpace(Entry_Mobile_Phone.Text) || string.IsNullOrEmpty(Entry_Mobile_Phone.Text))
                {
                    await DisplayAlert("RT-PCR", "Please provide mobile number!", "OK");
                    Entry_Mobile_Phone.Focus();
                }
                else
                {
                    await DisplayAlert("RT-PCR", "Please confirm OTP first!", "OK");
                }

            }
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Closing the details popup deletes the current form's row before returning to a fresh
        /// TabViewPage, so the form in progress is discarded.
        /// </summary>
        private void PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            patientMasterNewDatabase.DeleteFormID(App.FormID);
            popupDetails.IsVisible = false;
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Hides the popup and continues to SpecimenInfo only when the first row in
        /// App.Patient_Master_List has a RepeatedSample value; otherwise the user stays on this
        /// page. That list must already have been loaded by another handler.
        /// </summary>
        async void PopupUpdateResultBtn_Clicked(object sender, EventArgs e)
        {
            popupDetails.IsVisible = false;
            if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
            {
                await Navigation.PushAsync(new SpecimenInfo());
            }
        }

        /// <summary>
        /// Sets ManuallyStateChange to 1 and reopens the state picker. Only on iOS and UWP is the
        /// picker also enabled. UWP queues the focus call on the main thread so it runs after the
        /// enable takes effect.
        /// </summary>
        void Btn_ChangeState_Clicked(object sender, EventArgs e)
        {
            ManuallyStateChange = 1;
            Picker_State.Focus();
            if (Device.RuntimePlatform == Device.iOS)
            {
                Picker_State.IsEnabled = true;
                Picker_State.Focus();
            }
            else if (Device.RuntimePlatform == Device.UWP)
            {
                Picker_State.IsEnabled = true;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Picker_State.Focus();
                });
            }
        }
        /// <summary>
        /// Tapping a locked field only explains that filled fields cannot be edited.
        /// </summary>
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await DisplayAlert("RT-PCR", "Only blank fields can be modified!", "OK");
        }
        /// <summary>
        /// Rebuilds App.District_List for the newly chosen state and preselects a district. A
        /// repeated sample uses the district stored on the form's row; any other case uses the
        /// logged-in user's district. FindIndex gives -1 when there is no match, which leaves no
        /// district selected, and any exception during preselection is ignored. The state picker is
        /// disabled at the end, so changing state again goes through Btn_ChangeState_Clicked.
        /// </summary>
        void Picker_State_SelectedIndexChanged(object sender, EventArgs e)
        {
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            if (App.Patient_Master_List.Any())
            {
                if (string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
                {
                    // The query returns DistrictName in upper case, sorted by name. That order
                    // fixes the index mapping that Next_Btn_Clicked relies on when it reads
                    // DistrictCode.
                    App.District_List = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode).ToList();
                    Picker_District.ItemsSource = App.District_List;
                    Picker_District.ItemDisplayBinding = new Binding("DistrictName");
                    try
                    {
                        Picker_District.SelectedIndex = App.District_List.FindIndex(s => s.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                    }
                    catch
                    {

                    }
                }
                else
                {
                    App.District_List = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode).ToList();
                    Picker_District.ItemsSource = App.District_List;
                    Picker_District.ItemDisplayBinding = new Binding("DistrictName");
                    try
                    {
                        Picker_District.SelectedIndex = App.District_List.FindIndex(s => s.DistrictCode == App.Patient_Master_List.ElementAt(0).DistrictCode);
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                App.District_List = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode).ToList();
                Picker_District.ItemsSource = App.District_List;
                Picker_District.ItemDisplayBinding = new Binding("DistrictName");
                try
                {
                    Picker_District.SelectedIndex = App.District_List.FindIndex(s => s.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                }
                catch
                {

                }
            }
            Picker_State.IsEnabled = false;
        }

        void Picker_Country_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks the age on every edit against the chosen unit: years 1 to 120, months 1 to 11,
        /// days 1 to 30. Zero and any '+' or '-' are rejected. Each rejection clears the text and
        /// refocuses the entry. Setting Text to null fires this handler again with empty text,
        /// which lands in the final else branch.
        /// </summary>
        async void Entry_Age_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Entry_Age.Text))
            {
                // Without a unit selected the typed age is not checked here.
                if (Picker_AgeIn.SelectedIndex != -1)
                {
                    try
                    {
                        if (Picker_AgeIn.SelectedIndex == 0)
                        {
                            // Zero years is refused so that infants are entered in months; for
                            // example "0" with unit Years gets the months hint.
                            if (int.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "For age less than 1 year kindly provide age in months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }

                            if (int.Parse(Entry_Age.Text) > 120)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 120 Years!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }

                            // Sign characters are caught after parsing because int.Parse accepts
                            // them. "+5" parses as 5 and passes the range checks, and "-3" is
                            // neither 0 nor above 120, so only this check rejects them.
                            if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                            {
                                await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                        }
                        else if (Picker_AgeIn.SelectedIndex == 1)
                        {
                            if (int.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            if (int.Parse(Entry_Age.Text) > 11)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }

                            if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                            {
                                await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                        }
                        else if (Picker_AgeIn.SelectedIndex == 2)
                        {
                            if (int.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            if (int.Parse(Entry_Age.Text) > 30)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                            {
                                await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                        }
                    }
                    catch
                    {
                        // Any parse failure lands here, such as "12a" or a value too large for int
                        // like "99999999999", and gets the same invalid-characters alert.
                        await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                        Entry_Age.Text = null;
                        Entry_Age.Focus();
                        return;
                    }
                }
            }
            else
            {
                // An empty age, including one just cleared by a rejection above, keeps the entry
                // enabled for new input.
                Entry_Age.IsEnabled = true;
            }
        }
    }
}
