/*
 * Handles the OTP steps of the person-details form: confirming an entered OTP, skipping OTP, and
 * asking the SMS service to send one. Both button handlers first make sure coordinates exist. They
 * fetch a fix, fall back to the newest saved form's coordinates, or offer one retry. Then they
 * check the name, set OTP_Status and show the authorization popup. SendOTP posts encrypted fields
 * and stores the returned OTPID in OTPassword, which ConfirmOTPBtn_Clicked later passes to
 * App.ValidateOTPPatient. It also runs a one-second resend countdown on the shared TimeInSecond
 * counter, and OTP_Status becomes "G" once an OTP is sent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// Needs internet before anything else. It resolves the location, validates the OTP with
        /// the server, then checks the name. Only after all of these pass does it set OTP_Status to
        /// "V" and show the authorization popup.
        /// </summary>
        private async void ConfirmOTPBtn_Clicked(object sender, EventArgs e)
        {
            if(Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                // Location counts as missing when latitude is empty or either coordinate is
                // "0.00".
                if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                {
                    // The spinner stays up while App.GetLocation is awaited, so the label shows
                    // whatever coordinates that call left in App.Latitude and App.Longitude.
                    Loading_activity.IsVisible = true;
                    Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                    await App.GetLocation();
                    Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

                    // A second check after the fetch. If it still fails, the newest saved form is
                    // used; ordering by FormID DESC makes ElementAt(0) the row with the highest
                    // FormID.
                    if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                    {
                        Loading_activity.IsVisible = false;
                        // Check in DB
                        List<PatientMasterNew> lastSavedForm = patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC").ToList();
                        // Coordinates copied from the saved form are used as they are; the
                        // empty/"0.00" check is not repeated on them.
                        if (lastSavedForm.Any())
                        {
                            App.Latitude = lastSavedForm.ElementAt(0).Latitude;
                            App.Longitude = lastSavedForm.ElementAt(0).Longitude;
                        }
                        else
                        {
                            // Retry gives exactly one more GetLocation attempt, and if that also
                            // fails the handler returns. Cancel returns at once.
                            bool answerLoc = await DisplayAlert("RT-PCR","Unable to continue since location not detected","Retry","Cancel");
                            if (answerLoc)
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
                            {
                                return;
                            }
                        }
                    }
                    // Reached whenever a location came from the fetch, a saved form or the retry;
                    // it restores the spinner's default text before hiding it.
                    Lbl_PleaseWait.Text = "Please Wait ...";
                    Loading_activity.IsVisible = false;
                }
                // OTPassword is the OTPID stored by SendOTP, so a confirm before any successful
                // send passes whatever value OTPassword holds. Index 0 of the result is compared
                // with "200"; otherwise index 1 is shown as the message.
                string[] AuthStatus = await App.ValidateOTPPatient(OTPassword, Entry_Mobile_Phone.Text, Entry_OTP.Text, "P", "N");
                if (AuthStatus[0] == "200")
                {
                    try
                    {
                        // The name is checked only after the OTP passes, and trimmed text is used
                        // for both the validation and the length test. For example, " Ram " trims
                        // to 3 characters, which is below 4 and triggers the prompt.
                        if (await App.ValidateName(Entry_Name.Text.Trim(), "Patient Name"))
                        {
                            if (Entry_Name.Text.Trim().Length < 4)
                            {
                                var answer = await DisplayAlert("RT-PCR", "Name appears too short!\nWould you like to continue with the same?", "Continue", "Change Name");
                                if (!answer)
                                {
                                    // Choosing "Change Name" focuses the entry and returns, so
                                    // OTP_Status keeps its earlier value and no popup appears.
                                    Entry_Name.Focus();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                        Loading_activity.IsVisible = true;
                        // "V" marks the OTP as verified. The spinner is shown and hidden around it
                        // with no await in between.
                        OTP_Status = "V";
                        Loading_activity.IsVisible = false;
                        popupI_am_authorized.IsVisible = true;
                    }
                    catch (Exception ex)
                    {
                        // Any exception is logged locally first. Then every log row whose
                        // SyncStatus is 'S' is sent by ID through App.SendExceptionToNIC, one at a
                        // time, before the handler returns.
                        await App.SaveExceptionLogToLocal("After completing function for new brarodex id by confirmOTP btn " + App.SaveData + "/NIVSaveDataEncryptedJson", ex.StackTrace, ex.Message);
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                        Loading_activity.IsVisible = false;
                        List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                        }
                        return;
                    }
                    // The success path continues here after the try block, repeating the spinner
                    // and popup settings already made inside it.
                    Loading_activity.IsVisible = false;
                    popupI_am_authorized.IsVisible = true;
                }
                else
                {
                    await DisplayAlert("RT-PCR", AuthStatus[1], "OK");
                }
            }
            else
            {
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection", "OK");
            }
        }
        /// <summary>
        /// Runs only while Stack_WhenConfiormOTP is hidden, and unlike the confirm handler it has
        /// no internet check. It uses the same location fallback, then requires a valid name and a
        /// valid phone number that differs from the collector's. It locks the inputs and records
        /// how OTP was skipped in OTP_Status.
        /// </summary>
        private async void SkipOTPBtn_Clicked(object sender, EventArgs e)
        {
            if (!Stack_WhenConfiormOTP.IsVisible)
            {
                // Same location procedure as ConfirmOTPBtn_Clicked: fetch, then the newest saved
                // form, then one user-approved retry.
                if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                {
                    Loading_activity.IsVisible = true;
                    Lbl_PleaseWait.Text = "Getting Location.Please Wait ...";
                    await App.GetLocation();
                    Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

                    if (string.IsNullOrEmpty(App.Latitude) || App.Latitude == "0.00" || App.Longitude == "0.00")
                    {
                        Loading_activity.IsVisible = false;
                        // Check in DB
                        List<PatientMasterNew> lastSavedForm = patientMasterNewDatabase.GetPatientMasterNew("Select * from PatientMasterNew order by FormID DESC").ToList();
                        if (lastSavedForm.Any())
                        {
                            App.Latitude = lastSavedForm.ElementAt(0).Latitude;
                            App.Longitude = lastSavedForm.ElementAt(0).Longitude;
                        }
                        else
                        {
                            bool answerLoc = await DisplayAlert("RT-PCR", "Unable to continue since location not detected", "Retry", "Cancel");
                            if (answerLoc)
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
                            {
                                return;
                            }
                        }
                    }
                    Lbl_PleaseWait.Text = "Please Wait ...";
                    Loading_activity.IsVisible = false;
                }
                // Here the untrimmed text goes to App.ValidateName, while the length test below
                // uses the trimmed text.
                if (await App.ValidateName(Entry_Name.Text, "Patient Name"))
                {
                    if (Entry_Name.Text.Trim().Length < 4)
                    {
                        var answer = await DisplayAlert("RT-PCR", "Name appears too short!\nWould you like to continue with the same?", "Continue", "Change Name");
                        if (!answer)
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
                // An empty phone number is rejected before App.ValidatePhoneNumber is called.
                if(string.IsNullOrEmpty(Entry_Mobile_Phone.Text))
                {
                    await DisplayAlert("RT-PCR", "Please enter 10 digit mobile number", "OK");
                    return;
                }
                else if (await App.ValidatePhoneNumber(Entry_Mobile_Phone.Text, "Mobile Number"))
                {
                    // This is an exact string comparison with the first login record's phone
                    // number, so the same digits written differently (for example with a space)
                    // are not caught here.
                    if(App.LoginValues.ElementAt(0).LoginPhoneNo == Entry_Mobile_Phone.Text)
                    {
                        await DisplayAlert("RT-PCR", "Sample collector and person mobile cannot be same", "OK");
                        return;
                    }
                    // Locking the OTP button and both entries stops the details from changing
                    // after a skip. Nothing later in this method unlocks them.
                    GetOTPBtn.IsEnabled = false;
                    Entry_Mobile_Phone.IsEnabled = false;
                    Entry_Name.IsEnabled = false;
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
                        // An empty status means no OTP was ever requested, so it becomes "S". Any
                        // other value, such as "G" after a send or "V" after a confirm, is set to
                        // "G".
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
                        // Same failure handling as the confirm handler: log locally, alert, then
                        // send each pending 'S' log by ID.
                        await App.SaveExceptionLogToLocal("After completing function for new brarodex id by skipOTP Btn " + App.SaveData + "/NIVSaveDataEncryptedJson", ex.StackTrace, ex.Message);
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                        Loading_activity.IsVisible = false;
                        List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                        }
                        return;
                    }
                }
                else
                {
                    return;
                }
                // Reached only when both fields were non-empty and the status was set.
                Loading_activity.IsVisible = false;
                popupI_am_authorized.IsVisible = true;
            }
        }        
        /// <summary>
        /// Posts a form-urlencoded request to App.SMSService + "/SendOTPPatient". The sender phone
        /// and TokenID use App.Public_Encrypt. The patient phone, AppType "2", Category "P" and
        /// MessageCodeID "0" use App.Encrypt. AnyText carries the stored PublicEncryptionID
        /// unencrypted, and every value is URL-encoded.
        /// </summary>
        private async Task SendOTP(string PhoneNo)
        {
            // When offline, the button and phone entry are unlocked again so the user can retry
            // later.
            if(Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    using var client = new HttpClient();

                    client.BaseAddress = new Uri(App.SMSService + "/SendOTPPatient");
                    var postData = new StringContent("SenderMobile=" + HttpUtility.UrlEncode(App.Public_Encrypt(App.LoginValues.FirstOrDefault().LoginPhoneNo)) + "&PatmobileNo=" + HttpUtility.UrlEncode(App.Encrypt(PhoneNo)) + "&AppType=" + HttpUtility.UrlEncode(App.Encrypt("2")) + "&Category=" + HttpUtility.UrlEncode(App.Encrypt("P")) + "&MessageCodeID=" + HttpUtility.UrlEncode(App.Encrypt("0")) + "&TokenID=" + HttpUtility.UrlEncode(App.Public_Encrypt(Preferences.Get("TokenID", ""))) + "&AnyText=" + HttpUtility.UrlEncode(Preferences.Get("PublicEncryptionID", "")), System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");

                    // A non-success HTTP status unlocks the button and phone entry and stops
                    // before the body is read.
                    using var response = await client.PostAsync(client.BaseAddress, postData);
                    if (!response.IsSuccessStatusCode)
                    {
                        await DisplayAlert("RT-PCR", "Failed To Send OTP\nPlease Try Again!", "OK");
                        GetOTPBtn.IsEnabled = true;
                        Entry_Mobile_Phone.IsEnabled = true;
                        return;
                    }
                    string result = await response.Content.ReadAsStringAsync();

                    // The body is a string wrapped in XML. The code starts 14 characters after the
                    // start of "tempuri.org", which is its 11 characters plus the 3 that follow,
                    // and removes the closing </string> tag to leave the payload.
                    result = result.Substring(result.IndexOf("tempuri.org") + 14).Replace("</string>", string.Empty);
                    // A plain JSON payload with keyID is a notice rather than an OTP reply, and
                    // its KeyMessage is always shown. keyID "000" or "202" replaces the main page
                    // with a new EULAPage navigation stack. Either way the method returns without
                    // unlocking the inputs.
                    if (result.Contains("keyID"))
                    {
                        var obj = JObject.Parse(result);
                        await Application.Current.MainPage.DisplayAlert("RT-PCR", obj["KeyMessage"].ToString(), "OK");
                        if (obj["keyID"].ToString() == "000" || obj["keyID"].ToString() == "202")
                        {
                            Application.Current.MainPage = new NavigationPage(new EULAPage());
                        }
                        return;
                    }
                    // Otherwise the payload is encrypted JSON; it is decrypted and parsed before
                    // StatusCode is read.
                    string JsonResult = App.Decrypt(result);
                    var parsed = JObject.Parse(JsonResult);
                    try
                    {
                        // A non-200 StatusCode unlocks the button and phone entry and shows the
                        // server's StatusMessage.
                        if (parsed["StatusCode"].ToString() != "200")
                        {
                            GetOTPBtn.IsEnabled = true;
                            Entry_Mobile_Phone.IsEnabled = true;
                            await DisplayAlert("RT-PCR", parsed["StatusMessage"].ToString(), "OK");
                            return;
                        }
                        else
                        {
                            // On success the OTPID is kept for ConfirmOTPBtn_Clicked, the status
                            // becomes "G", and the button stays locked until the countdown ends.
                            OTPassword = parsed["OTPID"].ToString();
                            OTP_Status = "G";
                            GetOTPBtn.IsEnabled = false;
                            // The callback runs every second and lowers TimeInSecond. From 30, the
                            // first tick shows "Resend in 29 S"; at 0 the counter resets to 30 and
                            // the text becomes "Resend OTP". Returning false then stops the timer,
                            // while true keeps it running.
                            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                TimeInSecond -= 1;
                                if (TimeInSecond == 0)
                                {
                                    TimeInSecond = 30;
                                    // When the countdown ends, the button is re-enabled only if
                                    // the confirm section is hidden.
                                    if (Stack_WhenConfiormOTP.IsVisible)
                                        GetOTPBtn.IsEnabled = false;
                                    else
                                        GetOTPBtn.IsEnabled = true;

                                    GetOTPBtn.Text = "Resend OTP";

                                    return false;
                                }
                                else
                                    GetOTPBtn.Text = "Resend in " + TimeInSecond + " S";

                                return true;
                            });
                        }
                    }
                    catch
                    {
                        // Any exception in the status check lands here, for example a missing
                        // StatusCode key making ToString throw. The code then proceeds as on
                        // success, reading OTPID. If OTPID is also missing, that throw reaches the
                        // outer general handler.
                        OTPassword = parsed["OTPID"].ToString();
                        OTP_Status = "G";
                        GetOTPBtn.IsEnabled = false;

                        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                        {
                            TimeInSecond -= 1;
                            if (TimeInSecond == 0)
                            {
                                TimeInSecond = 30;
                                if (Stack_WhenConfiormOTP.IsVisible)
                                    GetOTPBtn.IsEnabled = false;
                                else
                                    GetOTPBtn.IsEnabled = true;
                                GetOTPBtn.Text = "Resend OTP";

                                return false;
                            }
                            else
                                GetOTPBtn.Text = "Resend in " + TimeInSecond + " S";

                            return true;
                        });
                    }                    
                }
                catch (OperationCanceledException ex)
                {
                    // An HttpClient timeout surfaces as a TaskCanceledException, which this catch
                    // covers. Unlike the general handler, these three timeout/socket handlers
                    // leave GetOTPBtn and the phone entry as they were.
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (TimeoutException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (SocketException ex)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (Exception ex)
                {
                    // The exception is logged under the "/SentOTPPatient" label, and then pending
                    // 'S' logs are sent one by one by ID.
                    await App.SaveExceptionLogToLocal(App.SMSService + "/SentOTPPatient", ex.StackTrace, ex.Message);
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                    Loading_activity.IsVisible = false;
                    List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    for (int i = 0; i < PendingSync.Count(); i++)
                    {
                        await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                    }
                    // Unlocking the button and phone entry lets the user request an OTP again
                    // after an unexpected error.
                    GetOTPBtn.IsEnabled = true;
                    Entry_Mobile_Phone.IsEnabled = true;
                    return;
                }
            }
            else
            {
                GetOTPBtn.IsEnabled = true;
                Entry_Mobile_Phone.IsEnabled = true;
                await DisplayAlert("RT-PCR", "Failed To Send OTP\nPlease Try Again!", "OK");
            }
        }
    }
}
