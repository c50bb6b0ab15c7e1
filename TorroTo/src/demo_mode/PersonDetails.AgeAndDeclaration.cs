/*
 * Validates the age typed into Entry_Age against the unit chosen in Picker_AgeIn, and drives the
 * authorization popup that leads on to the details popup. The age checks run whenever the picker
 * selection changes. On a bad value they alert, clear the entry and refocus it so the user types
 * it again. Accepting authorization fills the details popup from App.FormID, the first record of
 * App.Patient_Master_List, and the name and mobile entries.
 */
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// Checks run in order: zero, then upper bound, then sign, and the first failing check
        /// alerts and returns. Example: with index 0, "150" fails the bound check, while "-5"
        /// parses to -5, passes both numeric checks and is caught only by the sign check.
        /// </summary>
        private async void Picker_AgeIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected, so there is no unit to validate against.
            if (Picker_AgeIn.SelectedIndex != -1)
            {
                // int.Parse throws on null, empty, non-numeric or out-of-range text, and the catch
                // then clears the entry without any alert.
                try
                {

                    // Index 0 is checked as years, from 1 to 120.
                    if (Picker_AgeIn.SelectedIndex == 0)
                    {
                        // Zero years is rejected with a hint to switch to months, not as an
                        // out-of-range value.
                        if (int.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "For age less than 1 year kindly provide age in months!", "OK");
                            // Clearing only after the awaited alert lets the user read the message
                            // before the value disappears, and focusing puts the cursor back for
                            // re-entry.
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;

                        }
                        else if (int.Parse(Entry_Age.Text) > 120)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 120 Years!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || (Entry_Age.Text.Contains("-")))
                        {
                            await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                    }
                    else if (Picker_AgeIn.SelectedIndex == 1)
                    {
                        // Index 1 is checked as months, from 1 to 11, so 12 or more must be
                        // entered in years.
                        if (int.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (int.Parse(Entry_Age.Text) > 11)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 11 months!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || (Entry_Age.Text.Contains("-")))
                        {
                            await DisplayAlert("RT-PCR", "Invalid characters entered in age!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                    }
                    else if (Picker_AgeIn.SelectedIndex == 2)
                    {

                        // Index 2 is checked as days, from 1 to 30.
                        if (int.Parse(Entry_Age.Text) == 0)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (int.Parse(Entry_Age.Text) > 30)
                        {
                            await DisplayAlert("RT-PCR", "Age should be between 1 to 30 days!", "OK");
                            Entry_Age.Text = null;
                            Entry_Age.Focus();
                            return;
                        }
                        else if (Entry_Age.Text.Contains("+") || (Entry_Age.Text.Contains("-")))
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
        /// Dismisses the authorization popup and the loading indicator without changing any form
        /// state.
        /// </summary>
        private void Btn_Auth_Cancel_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = false;
            popupI_am_authorized.IsVisible = false;
        }

        private async void Btn_Auth_Accept_Clicked(object sender, EventArgs e)
        {
            popupI_am_authorized.IsVisible = false;
            Loading_activity.IsVisible = true;
            Loading_activity.IsVisible = false;

            // A form ID that is absent or shorter than 12 characters ends here, and the details
            // popup is not shown.
            if (string.IsNullOrEmpty(App.FormID) || App.FormID.Length < 12)
            {
                Loading_activity.IsVisible = false;
                return;
            }
            else
            {
                // ElementAt(0) needs App.Patient_Master_List to hold at least one record, or it
                // throws outside any catch. Entry_Name and Entry_Mobile_Phone must also have text,
                // since Trim is called on them.
                Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName.ToUpper() + " - " +
                                        App.Patient_Master_List.ElementAt(0).FormID;
                Popup_Lbl_Name.Text = Entry_Name.Text.Trim().ToUpper();
                Popup_Lbl_Mobile.Text = Entry_Mobile_Phone.Text.Trim().ToUpper();
                Popup_Lbl_SampleID.Text = App.FormID;

                // The details popup is shown only after all of its labels have been filled.
                popupDetails.IsVisible = true;
                Loading_activity.IsVisible = false;
            }
        }
    }
}
