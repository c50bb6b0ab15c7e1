/*
 * Drives the OTP login flow on the login page. SendOTP posts the encrypted mobile number to the
 * SMS service and, when the reply authorizes the user, stores that reply in OTPResult and OTPID
 * and reveals the OTP entry. LoginBtn validates the typed OTP through App.ValidateOTPLogin and
 * shows a details popup. The Continue handlers then save the login row, download the user's saved
 * data and either offer recovery of incomplete forms or open TabViewPage. The handlers share the
 * page fields OTPResult, OTPID and Statusreturned, so SendOTP must succeed before LoginBtn, and
 * LoginBtn before either Continue handler, because each reads what the previous step set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Text;
using System.Net;
using Xamarin.Forms.Xaml;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace TorroTo
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Acts on the Statusreturned array left by the last validation call: index 0 is the status
        /// code, index 2 the LabTestID, and index 4 the message used when the status is "300".
        /// </summary>
        async void Btn_Continue_Clicked(object sender, EventArgs e)
        {
            // While PendingIsWorking is true, the button only shows the spinner and does nothing
            // else.
            if (PendingIsWorking == true)
            {
                Loading_activity.IsVisible = true;
            }
            else if (Statusreturned[0] == "300")
            {
                // For status "300" the server message goes into the already-logged-in popup
                // instead of logging in. "<Br>" is replaced before HTML decoding, so
                // "A&amp;B<Br>C" becomes "A&B" and "C" on two lines.
                popupDetails.IsVisible = false;
                string alreadyLoginMessage = Statusreturned[4];
                Lbl_AlreadyLogin.Text = alreadyLoginMessage.Replace("<Br>", "\n");
                Lbl_AlreadyLogin.Text = WebUtility.HtmlDecode(Lbl_AlreadyLogin.Text);
                popupAlreadyLogin.IsVisible = true;
                return;
            }
            else
            {
                popupDetails.IsVisible = false;
                Loading_activity.IsVisible = true;

                // On false, SaveLoginDataToDatabase has already shown the error and replaced
                // MainPage with LoginTabViewPage, so the handler just stops.
                if (!await SaveLoginDataToDatabase(Statusreturned))
                    return;

                Loading_activity.IsVisible = true;
                // Index 0 is the login row SaveLoginDataToDatabase just wrote, because it clears
                // the table before inserting. Only a 200 result from the download counts as
                // success.
                var downloadStatus = await GetDataBySenderMobilejson(App.LoginValues.ElementAt(0).LoginPhoneNo);
                if (downloadStatus == 200)
                {
                    // Reloads the cached lists after the download, so App holds what the tables
                    // contain now.
                    App.LoginValues = loginStatusDatabase.GetLoginStatus("Select * from LoginStatus").ToList();
                    // The CASE gives the user's own state 0 and every other state 1, so the saved
                    // state leads the list and the rest follow by name.
                    App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", App.LoginValues.ElementAt(0).StateCode).ToList();
                    // The CASE maps code 'IN' to the text '0', which sorts before names that start
                    // with a letter, so that country comes first and the rest follow
                    // alphabetically.
                    App.Country_List = CountryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();
                    App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
                    // Rows tied to the login phone number are deleted first, and any remaining row
                    // with a non-null FormDate is offered for recovery.
                    patientMasterNewDatabase.DeleteByPhoneNo(App.LoginValues.ElementAt(0).LoginPhoneNo);
                    List<PatientMasterNew> recoverableForms = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew  where FormDate IS NOT NULL").ToList();
                    // With three such rows the label reads "There are 3 incomplete forms..." and
                    // the verified popup is swapped for the import popup, whose buttons lead to
                    // the Import_ handlers.
                    if (recoverableForms.Any())
                    {
                        Lbl_IncompleteCountstring.Text = String.Format("There are {0} incomplete forms pending for completion\nDo you want to import these? These forms will be available in Incomplete.", recoverableForms.Count());
                        popupDetails_Verified.IsVisible = false;
                        popupIncompleteForms.IsVisible = true;
                    }
                    else
                    {
                        App.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                }
                else
                {
                    // DisplayAlert returns true for the accept button "Continue", which enters the
                    // app without recovery; "Login Again" restarts at EULAPage.
                    bool Answer = await DisplayAlert("RT-PCR", "We were unable to provide your previously saved forms. Please press 'Continue' button to quit recovering them or 'Login Again' to try again.", "Continue", "Login Again");
                    if (Answer)
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    else
                        Application.Current.MainPage = new NavigationPage(new EULAPage());
                    return;
                }

                // Reached after either 200 outcome, and hides the spinner over the import popup or
                // over the page just replaced.
                Loading_activity.IsVisible = false;
            }
        }

        /// <summary>
        /// Closes the popup without logging in and leaves Statusreturned unchanged.
        /// </summary>
        private void AlreadyLoginExitBtn(object sender, EventArgs e)
        {
            popupAlreadyLogin.IsVisible = false;
        }

        /// <summary>
        /// Repeats validation with the same OTPID, mobile number and OTP, but with "N" as the last
        /// argument where LoginBtn sends "C". Only a "200" reply proceeds, through the same save,
        /// download and recovery steps as Btn_Continue_Clicked.
        /// </summary>
        private async void AlreadyLoginContinueBtn(object sender, EventArgs e)
        {
            popupAlreadyLogin.IsVisible = false;
            Loading_activity.IsVisible = true;
            Statusreturned = await App.ValidateOTPLogin(OTPID, Entry_Mobile.Text, Entry_OTP.Text, "C", "N");
            if (Statusreturned[0] == "200")
            {
                popupDetails.IsVisible = false;
                if (!await SaveLoginDataToDatabase(Statusreturned))
                    return;
                Loading_activity.IsVisible = true;
                var downloadStatus = await GetDataBySenderMobilejson(App.LoginValues.ElementAt(0).LoginPhoneNo);
                if (downloadStatus == 200)
                {
                    // Same list reloads and recovery check as in Btn_Continue_Clicked; a change to
                    // one copy needs the same change in the other.
                    App.LoginValues = loginStatusDatabase.GetLoginStatus("Select * from LoginStatus").ToList();
                    App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", App.LoginValues.ElementAt(0).StateCode).ToList();
                    App.Country_List = CountryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();
                    App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
                    patientMasterNewDatabase.DeleteByPhoneNo(App.LoginValues.ElementAt(0).LoginPhoneNo);
                    List<PatientMasterNew> recoverableForms = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew where FormDate IS NOT NULL").ToList();
                    if (recoverableForms.Any())
                    {
                        Lbl_IncompleteCountstring.Text = String.Format("There are {0} incomplete forms pending for completion\nDo you want to import these? These forms will be available in Incomplete.", recoverableForms.Count());
                        popupDetails_Verified.IsVisible = false;
                        popupIncompleteForms.IsVisible = true;
                    }
                    else
                    {
                        App.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                }
                else
                {
                    bool Answer = await DisplayAlert("RT-PCR", "We were unable to provide your previously saved forms. Please press 'Continue' button to quit recovering them or 'Login Again' to try again.", "Continue", "Login Again");
                    if (Answer)
                        App.Current.MainPage = new NavigationPage(new TabViewPage());
                    else
                        App.Current.MainPage = new NavigationPage(new EULAPage());
                    return;
                }
                Loading_activity.IsVisible = false;
            }
            else
            {
                // Any other status shows the server's message from index 1 in the error popup.
                Loading_activity.IsVisible = false;
                Lbl_Message.Text = Statusreturned[1];
                popupDetails.IsVisible = true;
                return;
            }
        }

        /// <summary>
        /// Needs a prior successful SendOTP, since OTPID and OTPResult come from it. Both "200" and
        /// "300" show the verified-details popup, and Btn_Continue_Clicked later tells them apart.
        /// </summary>
        async void LoginBtn(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                Statusreturned = await App.ValidateOTPLogin(OTPID, Entry_Mobile.Text, Entry_OTP.Text, "C", "C");
                if (Statusreturned[0] == "200")
                {
                    try
                    {
                        // The labels prefer state and district names from the local master tables.
                        // ElementAt(0) throws when no row matches, and the catch then shows the
                        // raw codes instead.
                        Lbl_StateName.Text = stateMasterDatabase.GetStateMaster("select * from statemaster where StateCode  = ?", OTPResult["StateCode"].ToString()).ElementAt(0).StateName;
                        Lbl_DisName.Text = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where DistrictCode =  ?", OTPResult["DistrictCode"].ToString()).ElementAt(0).DistrictName;
                        Lbl_Username.Text = OTPResult["PersonName"].ToString();
                        Lbl_CC.Text = OTPResult["CCName"].ToString();
                    }
                    catch
                    {
                        Lbl_StateName.Text = OTPResult["StateCode"].ToString();
                        Lbl_DisName.Text = OTPResult["DistrictCode"].ToString();
                        Lbl_Username.Text = OTPResult["PersonName"].ToString();
                        Lbl_CC.Text = OTPResult["CCName"].ToString();
                    }
                    popupDetails_Verified.IsVisible = true;
                    Loading_activity.IsVisible = false;
                    return;
                }
                else
                {
                    // "300" fills the same labels. The outer catch only hides the spinner, for
                    // example when OTPResult lacks a key: the JObject indexer returns null, so
                    // ToString throws inside the inner catch as well.
                    if (Statusreturned[0] == "300")
                    {
                        try
                        {
                            try
                            {
                                Lbl_StateName.Text = stateMasterDatabase.GetStateMaster("select * from statemaster where StateCode  = ?", OTPResult["StateCode"].ToString()).ElementAt(0).StateName;
                                Lbl_DisName.Text = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where DistrictCode =  ?", OTPResult["DistrictCode"].ToString()).ElementAt(0).DistrictName;
                                Lbl_Username.Text = OTPResult["PersonName"].ToString();
                                Lbl_CC.Text = OTPResult["CCName"].ToString();
                            }
                            catch
                            {
                                Lbl_StateName.Text = OTPResult["StateCode"].ToString();
                                Lbl_DisName.Text = OTPResult["DistrictCode"].ToString();
                                Lbl_Username.Text = OTPResult["PersonName"].ToString();
                                Lbl_CC.Text = OTPResult["CCName"].ToString();
                            }
                            popupDetails_Verified.IsVisible = true;
                            Loading_activity.IsVisible = false;
                        }
                        catch
                        {
                            Loading_activity.IsVisible = false;
                        }
                        return;
                    }
                    else
                    {
                        // Other statuses show the server message from index 1.
                        Loading_activity.IsVisible = false;
                        Lbl_Message.Text = Statusreturned[1];
                        popupDetails.IsVisible = true;
                        return;
                    }
                }
            }
            else
            {
                // Without internet access nothing is sent and the offline message appears in the
                // error popup.
                Loading_activity.IsVisible = false;
                Lbl_Message.Text = "It seems that you are  offline. Please check your internet connection";
                popupDetails.IsVisible = true;
                return;
            }
        }

        /// <summary>
        /// The LoginStatus table holds one row. It is cleared before the insert, so
        /// App.LoginValues.ElementAt(0) is always the latest login. False when the save failed and
        /// the login page was shown again.
        /// </summary>
        private async Task<bool> SaveLoginDataToDatabase(string[] ValidationReturn)
        {
            Loading_activity.IsVisible = true;
            loginStatusDatabase.DeleteLoginStatus();

            // Fields come from the OTPResult saved by SendOTP. The mobile number is trimmed,
            // LabTestID comes from index 2 of the validation reply, and EULA_Status is written as
            // "Accepted" for every login.
            LoginStatus loginStatus = new LoginStatus
            {
                LoginPhoneNo = Entry_Mobile.Text.Trim(),
                PersonStatus = OTPResult["PersonStatus"].ToString(),
                MessageStatus = OTPResult["MessageStatus"].ToString(),
                PersonName = OTPResult["PersonName"].ToString(),
                CCID = OTPResult["CCID"].ToString(),
                StateCode = OTPResult["StateCode"].ToString(),
                DistrictCode = OTPResult["DistrictCode"].ToString(),
                PinCode = OTPResult["PinCode"].ToString(),
                CCName = OTPResult["CCName"].ToString(),
                CCType = OTPResult["CCType"].ToString(),
                LabTestID = ValidationReturn[2],
                EULA_Status = "Accepted",
            };

            try
            {
                // AutoLogin_Status is set to "Y" only here; when the box is unticked it keeps the
                // LoginStatus default.
                if (this.CheckBtn.IsChecked)   // If Remember Me is ticked
                {
                    loginStatus.AutoLogin_Status = "Y";
                }

                loginStatusDatabase.AddLoginStatus(loginStatus);

                // Reading back from the table gives callers App.LoginValues with the new row at
                // index 0.
                App.LoginValues = loginStatusDatabase.GetLoginStatus("select * from LoginStatus").ToList();
                return true;
            }
            catch (Exception Ex)
            {
                // The failure is first written to the local exception log. Each log row with
                // SyncStatus 'S' is then sent one at a time through App.SendExceptionToNIC before
                // the app returns to LoginTabViewPage.
                await App.SaveExceptionLogToLocal("While Saving Login Data", Ex.StackTrace, Ex.Message);
                exceptionLogsDatabase = new ExceptionLogsDatabase();
                await App.Current.MainPage.DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                Loading_activity.IsVisible = false;
                List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                for (int i = 0; i < PendingSync.Count(); i++)
                {
                    await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                }
                await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                // Replacing MainPage leaves this page, and the false result tells both callers to
                // stop.
                Application.Current.MainPage = new LoginTabViewPage();
                return false;
            }

        }

        private void ExitBtn(object sender, EventArgs e)
        {
            // Asks the current process to close its main window.
            Process.GetCurrentProcess().CloseMainWindow();
        }

        private void TryAgainBtn_Clicked(object sender, EventArgs e)
        {
            popupDetails.IsVisible = false;
        }

        private void TryAgainBtn1_Clicked(object sender, EventArgs e)
        {
            popupUnauthorized.IsVisible = false;
        }

        private async void ResendOtpBtn(object sender, EventArgs e)
        {
            // Acts only once the OTP entry is visible, which SendOTP sets on an "OK" reply.
            if (Entry_OTP.IsVisible == true)   // Click Resend Btn After Click GenerateOtpBtn
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Loading_activity.IsVisible = true;
                    await SendOTP(Entry_Mobile.Text);
                    // Runs after every attempt. On an "OK" reply SendOTP makes the resend row
                    // visible and this line hides it again, so the row ends hidden whatever the
                    // reply.
                    Stack_ResendOTP.IsVisible = false;
                    Loading_activity.IsVisible = false;
                }
                else
                {
                    Lbl_Message.Text = "It seems that you are  offline. Please check your internet connection";
                    popupDetails.IsVisible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Each return path re-enables Stack_GenerateOTP. The timeout and socket catches do not
        /// return; they fall through to the end, which also hides the spinner.
        /// </summary>
        private async Task SendOTP(string PhoneNo)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    using HttpClient httpClient = new HttpClient
                    {
                        BaseAddress = new Uri(App.SMSService + "/Login")
                    };

                    // Each form field is encrypted with App.Public_Encrypt and then URL-encoded,
                    // so characters such as + or & in the encrypted text are not read as form
                    // syntax. AnyText sends the stored PublicEncryptionID preference with
                    // URL-encoding only.
                    var content = new StringContent("mobileNo=" + System.Web.HttpUtility.UrlEncode(App.Public_Encrypt(PhoneNo)) +
                                                    "&AppType=" + System.Web.HttpUtility.UrlEncode(App.Public_Encrypt("2")) +
                                                    "&Category=" + System.Web.HttpUtility.UrlEncode(App.Public_Encrypt("C")) +
                                                    "&MessageCodeID=" + System.Web.HttpUtility.UrlEncode(App.Public_Encrypt("0")) +
                                                    "&AnyText=" + System.Web.HttpUtility.UrlEncode(Preferences.Get("PublicEncryptionID", "")), Encoding.UTF8, "application/x-www-form-urlencoded");

                    // Posts to the BaseAddress itself, so the target is SMSService + "/Login".
                    using var response = await httpClient.PostAsync(httpClient.BaseAddress, content);

                    // A non-success HTTP status shows the failure popup and returns without
                    // touching OTPResult or OTPID.
                    if (response.IsSuccessStatusCode == false)
                    {
                        Loading_activity.IsVisible = false;
                        Lbl_Message.Text = "Failed To Send OTP\nPlease Try Again";
                        popupDetails.IsVisible = true;
                        Stack_GenerateOTP.IsEnabled = true;
                        return;
                    }

                    string Result = await response.Content.ReadAsStringAsync();
                    // The reply is an XML string element. The payload starts 14 characters after
                    // the start of "tempuri.org", skipping those 11 letters and three more, and
                    // "</string>" is removed before decrypting. If the marker is absent, IndexOf
                    // gives -1 and the substring starts at 13.
                    string JSONResult = App.PublicDecrypt(Result.Substring(Result.IndexOf("tempuri.org") + 14).Replace("</string>", string.Empty));

                    JObject ValidationResult = JObject.Parse(JSONResult);
                    // If the PersonStatus key is missing, the JObject indexer returns null,
                    // ToString throws, and the generic catch below handles it. An empty value is
                    // treated as an unauthorized number.
                    if (string.IsNullOrEmpty(ValidationResult["PersonStatus"].ToString()))
                    {
                        Lbl_Message.Text = "User is not authorized";
                        popupUnauthorized.IsVisible = true;
                        Stack_GenerateOTP.IsEnabled = true;
                        return;
                    }

                    // Kept for LoginBtn and SaveLoginDataToDatabase, which read OTPResult keys and
                    // pass OTPID to App.ValidateOTPLogin.
                    OTPResult = ValidationResult;
                    OTPID = ValidationResult["OTPID"].ToString();
                    Stack_GenerateOTP.IsEnabled = true;

                    // Only LabTestID "2" or "0" may continue; any other value gets the
                    // unauthorized popup.
                    if (ValidationResult["LabTestID"].ToString() == "2" || ValidationResult["LabTestID"].ToString() == "0")
                    {
                        // A MessageStatus containing "OK" switches the page to the OTP step: the
                        // generate row is hidden, the mobile entry locked, and the OTP entry,
                        // login, resend and remember-me rows shown. Any other MessageStatus is
                        // shown as an alert.
                        if (ValidationResult["MessageStatus"].ToString().Contains("OK"))
                        {
                            Stack_GenerateOTP.IsVisible = false;
                            Entry_Mobile.IsEnabled = false;
                            Entry_OTP.IsVisible = true;
                            Stack_Login.IsVisible = true;
                            Stack_ResendOTP.IsVisible = true;
                            Stack_remberme.IsVisible = true;
                            Stack_GenerateOTP.IsEnabled = true;
                        }
                        else
                        {
                            Loading_activity.IsVisible = false;
                            await DisplayAlert("RT-PCR", ValidationResult["MessageStatus"].ToString(), "OK");
                            Stack_GenerateOTP.IsEnabled = true;
                            Stack_GenerateOTP.IsEnabled = true;
                            return;
                        }
                    }
                    else
                    {
                        Lbl_Message.Text = "User is not authorized";
                        popupUnauthorized.IsVisible = true;
                        Stack_GenerateOTP.IsEnabled = true;
                        return;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (TimeoutException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are logged locally under the request URL. Each log row
                    // with SyncStatus 'S' is then sent on before the generate row is re-enabled.
                    await App.SaveExceptionLogToLocal(App.SMSService + "/Login", ex.StackTrace, ex.Message);
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                    Loading_activity.IsVisible = false;
                    List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    for (int i = 0; i < PendingSync.Count(); i++)
                    {
                        await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                    }
                    Stack_GenerateOTP.IsEnabled = true;
                    return;
                }

                Stack_GenerateOTP.IsEnabled = true;
                Loading_activity.IsVisible = false;
            }
            else
            {
                Lbl_Message.Text = "It seems that you are  offline. Please check your internet connection";
                popupDetails.IsVisible = true;
                Stack_GenerateOTP.IsEnabled = true;
                return;
            }
        }

        public string Base64Encode(string plainText)
        {
            // Encodes the text's UTF-8 bytes as Base64, so "ab" (bytes 0x61 0x62) becomes "YWI=".
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        private void VisitPortalBtn(object sender, EventArgs e)
        {
            // Opens the portal search page with the platform launcher; the returned task is not
            // awaited.
            Launcher.OpenAsync("https://carecentre-portal.example/Citizen/SearchCCPerson.aspx");
        }

        private void Entry_OTP_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Drops focus once six characters are typed. When Text is null, the Length access
                // throws and the empty catch ignores it.
                if (Entry_OTP.Text.Length == 6)
                {
                    Entry_OTP.Unfocus();
                }
            }
            catch
            {

            }
        }

        private void Entry_Mobile_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same as the OTP entry, at ten characters for the mobile number.
                if (Entry_Mobile.Text.Length == 10)
                {
                    Entry_Mobile.Unfocus();
                }
            }
            catch
            {

            }
        }

        void Import_Yes_Clicked(System.Object sender, System.EventArgs e)
        {
            // Clearing FormDate on every row takes them out of the "FormDate IS NOT NULL" recovery
            // query; the popup text says these forms then appear under Incomplete.
            patientMasterNewDatabase.Custom("update PatientMasterNew set FormDate = null");
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        void Import_No_Clicked(System.Object sender, System.EventArgs e)
        {
            // Declining calls DeletePatientMasterNew on the table before entering the app.
            patientMasterNewDatabase.DeletePatientMasterNew();
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        async void Import_Delete_Clicked(System.Object sender, System.EventArgs e)
        {
            // After confirmation, every row gets FormDate cleared, isSync "S", FormStatus "R" and
            // CurrentStatus "R", and the rows stay in the table. Cancel leaves the import popup
            // open.
            if (await DisplayAlert("RT-PCR", "Are yo sure you want to delete all pending forms\n Once deleted these forms Cannot be restored", "Delete", "Cancel"))
            {
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set FormDate = null,isSync =?,FormStatus =?,CurrentStatus=?", "S", "R", "R");
                Application.Current.MainPage = new NavigationPage(new TabViewPage());
            }
        }
    }
}
