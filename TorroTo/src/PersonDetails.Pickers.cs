/*
 * Drives the patient-details form's cascading pickers, age checks and authorization popup. Picking
 * a state reloads the saved record for App.FormID, fills the district picker for that state and
 * locks the state picker. The age entry and the age-unit picker both apply the same range rules,
 * so the two events check the number against the unit whichever one changes last. Accepting the
 * authorization popup awaits PostRequest and then shows a summary popup only if App.FormID looks
 * like a full form ID afterwards.
 */
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using SQLite;

namespace TorroTo
{
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// A state must be selected when this runs, because Picker_State.SelectedIndex is used
        /// directly as an index into App.State_List to get the state code for the district query.
        /// </summary>
        private void Picker_State_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refreshes App.Patient_Master_List from the local database so the choice below
            // reflects the record currently saved under App.FormID.
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            if (App.Patient_Master_List.Any())
            {
                // The district to preselect depends on the saved record. It comes from the login's
                // district when no record exists or RepeatedSample is empty, and from the saved
                // record's own district otherwise. All three branches run the same district query
                // and binding and differ only in that code.
                if (string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
                {
                    // Districts are filtered by the chosen state code, sorted by name and returned
                    // with upper-cased names. The result is kept in App.District_List so that the
                    // indexes used here match the picker's items.
                    App.District_List = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode).ToList();
                    Picker_District.ItemsSource = App.District_List;
                    Picker_District.ItemDisplayBinding = new Binding("DistrictName");
                    try
                    {
                        // FindIndex returns -1 when no district matches, which leaves the picker
                        // with nothing selected. The empty catch absorbs the exception from
                        // ElementAt(0) when App.LoginValues is empty.
                        Picker_District.SelectedIndex = App.District_List.FindIndex(s => s.DistrictCode == App.LoginValues.ElementAt(0).DistrictCode);
                    }
                    catch { }

                }
                else
                {
                    App.District_List = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode).ToList();
                    Picker_District.ItemsSource = App.District_List;
                    Picker_District.ItemDisplayBinding = new Binding("DistrictName");
                    try
                    {
                        // Restores the district stored on the saved record, so a reopened entry
                        // shows its original district rather than the login's.
                        Picker_District.SelectedIndex = App.District_List.FindIndex(s => s.DistrictCode == App.Patient_Master_List.ElementAt(0).DistrictCode);
                    }
                    catch { }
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
                catch { }
            }
            // Locks the state picker after the first selection, so the state and the district list
            // built from it can't be changed afterwards.
            Picker_State.IsEnabled = false;
        }

        private void Picker_Country_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Validates the age on every keystroke against the unit chosen in Picker_AgeIn, and skips
        /// the check until a unit is picked. Each rejection shows an alert, clears the text and
        /// puts the focus back on the entry.
        /// </summary>
        async void Entry_Age_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the text after a rejection fires this handler again with empty text, and
            // that call lands in the else branch and re-enables the entry.
            if (!string.IsNullOrEmpty(Entry_Age.Text))
            {
                if (Picker_AgeIn.SelectedIndex != -1)
                {

                    try
                    {
                        // Unit index 0 accepts 1 to 120, index 1 accepts 1 to 11 and index 2
                        // accepts 1 to 30, each with its own messages. For example, "130" under
                        // index 0 fails the > 120 test and is cleared.
                        if (Picker_AgeIn.SelectedIndex == 0)
                        {
                            if (Int32.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "For age less than 1 year kindly provide age in months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Int32.Parse(Entry_Age.Text) > 120)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 120 Years!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                            {
                                await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                        }
                        else if (Picker_AgeIn.SelectedIndex == 1)
                        {
                            if (Int32.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Int32.Parse(Entry_Age.Text) > 11)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                            {
                                await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                        }
                        else if (Picker_AgeIn.SelectedIndex == 2)
                        {
                            if (Int32.Parse(Entry_Age.Text) == 0)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Int32.Parse(Entry_Age.Text) > 30)
                            {
                                await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                                Entry_Age.Text = null;
                                Entry_Age.Focus();
                                return;
                            }
                            else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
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
                        await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                        Entry_Age.Text = null;
                        Entry_Age.Focus();
                        return;
                    }
                }
            }
            else
            {
                Entry_Age.IsEnabled = true;
            }
        }

        /// <summary>
        /// Re-runs the age rules when the unit changes. For example, switching from index 0 to
        /// index 1 with "25" entered fails the &gt; 11 test and clears the age.
        /// </summary>
        async void Picker_AgeIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Picker_AgeIn.SelectedIndex != -1)
            {
                try
                {
                    if (Picker_AgeIn.SelectedIndex == 0)
                    {
                        // If Entry_Age.Text is null or empty, Int32.Parse throws. The catch at the
                        // end then quietly clears the text without an alert, unlike the
                        // TextChanged handler.
                        if (Int32.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "For age less than 1 year kindly provide age in months!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Int32.Parse(Entry_Age.Text) > 120)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 120 Years!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                        {
                            await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                    }
                    else if (Picker_AgeIn.SelectedIndex == 1)
                    {
                        if (Int32.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Int32.Parse(Entry_Age.Text) > 11)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                        {
                            await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                    }
                    else if (Picker_AgeIn.SelectedIndex == 2)
                    {
                        if (Int32.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Int32.Parse(Entry_Age.Text) > 30)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || Entry_Age.Text.Contains("-"))
                        {
                            await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                    }
                }
                catch { Entry_Age.Text = null; }
            }
        }

        /// <summary>
        /// Closes the authorization popup and hides the spinner, leaving the form as it was.
        /// </summary>
        void Btn_Auth_Cancel_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = false;
            popupI_am_authorized.IsVisible = false;
        }

        /// <summary>
        /// Swaps the authorization popup for the spinner, awaits PostRequest with OTP_Status and
        /// only then looks at App.FormID. Whatever value PostRequest leaves there decides which
        /// branch runs.
        /// </summary>
        async void Btn_Auth_Accept_Clicked(object sender, EventArgs e)
        {

            popupI_am_authorized.IsVisible = false;
            Loading_activity.IsVisible = true;
            await PostRequest(OTP_Status);
            Loading_activity.IsVisible = false;
            
            // A null, empty or shorter-than-12-character App.FormID counts as no form ID. In that
            // case the spinner is hidden and no summary popup is shown.
            if (string.IsNullOrEmpty(App.FormID) || App.FormID.Length < 12)
            {
                Loading_activity.IsVisible = false;
                return;
            }
            else
            {
                // Reads the first entry of App.Patient_Master_List and the current name and mobile
                // entries. A record must exist and both entries must hold text, or ToUpper and
                // Trim throw here before the popup opens.
                Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;
                Popup_Lbl_Name.Text = Entry_Name.Text.Trim().ToUpper();
                Popup_Lbl_Mobile.Text = Entry_Mobile_Phone.Text.Trim().ToUpper();
                // The summary popup shows the same App.FormID value that passed the length check
                // above as the sample ID.
                Popup_Lbl_SampleID.Text = App.FormID;
                popupDetails.IsVisible = true;
                Loading_activity.IsVisible = false;
            }
        }
    }
}
