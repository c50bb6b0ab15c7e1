/*
 * Handles the confirm button on the patient details page. It requires internet access, makes sure
 * App.Latitude and App.Longitude hold a usable location, checks the patient name, then sets
 * OTP_Status to "V" and shows the authorization popup. The location is fetched once through
 * App.GetLocation. If that fails, the coordinates of the newest saved PatientMasterNew row are
 * reused. Only when no saved row exists is the user offered a single retry before the method
 * stops.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Web;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace TorroTo.demo_mode
{
    public partial class PersonDetails : ContentPage
    {
        async void ConfirmOTPBtn_Clicked(object sender, EventArgs e)
        {
            // Without internet none of the steps below run, and the user only sees the offline
            // alert at the end.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // A location counts as usable only when Latitude is non-empty and neither
                // coordinate is "0.00"; otherwise the page tries to fetch one.
                if (!string.IsNullOrEmpty(App.Latitude) && App.Latitude != "0.00" && App.Longitude != "0.00")
                {
                }
                else
                {
                    Loading_activity.IsVisible = true;
                    Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                    // Awaiting App.GetLocation lets the label and the check below read the
                    // coordinates it has just set.
                    await App.GetLocation();
                    Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
                    if (!string.IsNullOrEmpty(App.Latitude) && App.Latitude != "0.00" && App.Longitude != "0.00")
                    {
                    }
                    else
                    {
                        Loading_activity.IsVisible = false;
                        // Rows are ordered by FormID descending, so ElementAt(0) is the row with
                        // the highest FormID. Its coordinates are copied as they are, without the
                        // non-zero check.
                        List<PatientMasterNew> patientMasterNews = patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC").ToList();
                        if (patientMasterNews.Any())
                        {
                            App.Latitude = patientMasterNews.ElementAt(0).Latitude;
                            App.Longitude = patientMasterNews.ElementAt(0).Longitude;
                        }
                        else
                        {
                            // DisplayAlert returns true for "Retry" and false for "Cancel", and
                            // Cancel ends the method.
                            if (await DisplayAlert("RT-PCR", "Unable to continue since location not detected", "Retry", "Cancel"))
                            {
                                Loading_activity.IsVisible = true;
                                Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                                await App.GetLocation();
                                Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
                                // The retry happens only once; a second failure shows an alert and
                                // returns.
                                if (!string.IsNullOrEmpty(App.Latitude) && App.Latitude != "0.00" && App.Longitude != "0.00")
                                {
                                }
                                else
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

                    // This point is reached after a fresh fix or a fallback from saved rows; it
                    // restores the default wait text and hides the spinner.
                    Lbl_PleaseWait.Text = "Please Wait ...";
                    Loading_activity.IsVisible = false;
                }

                try
                {
                    // The null-conditional Trim passes null to ValidateName instead of throwing
                    // here, and a false result stops the flow.
                    if(!await App.ValidateName(this.Entry_Name.Text?.Trim(), "Patient Name"))
                    {
                        return;
                    }
                    // A trimmed length under 4 triggers the prompt: "Ann" (3) asks, "Anna" (4)
                    // does not. "Continue" carries on, while "Change Name" focuses the entry and
                    // stops.
                    if (Entry_Name.Text.Trim().Length < 4)
                    {
                        if (!await DisplayAlert("RT-PCR", "Name appears too short!\n" +
                       "Would you like to continue with the same?", "Continue", "Change Name"))
                        {
                            Entry_Name.Focus();
                            return;
                        }
                        
                    }

                        Loading_activity.IsVisible = true;
                        OTP_Status = "V";

                        Loading_activity.IsVisible = false;
                        // On the success path the spinner ends hidden and the authorization popup
                        // is left visible.
                        popupI_am_authorized.IsVisible = true;
                }
                catch (Exception ex)
                {
                    // Any exception from the name checks ends here, where the user gets a generic
                    // alert and the spinner is hidden before returning.
                    this.exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                   
                    Loading_activity.IsVisible = false;
                    exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    return;
                }

                Loading_activity.IsVisible = false;
                popupI_am_authorized.IsVisible = true;
            }
            else
            {

                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection", "OK");
            }
        }
    }
}
