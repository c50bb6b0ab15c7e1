/*
 * Runs a demo login screen. The user enters a mobile number, and "sending" an OTP only switches
 * the form to its OTP stage and fills App.LoginValues with one fixed demo record. Login accepts a
 * single fixed number and code, then shows a details popup. From that popup, Continue loads state,
 * country and RAT kit lists from local SQLite tables into static App fields and swaps in the
 * tabbed main page. The already-logged-in path validates through App.ValidateOTPLogin, stores the
 * result in LoginStatus and may offer to import pending forms. SendOTP must run before any handler
 * reads App.LoginValues.ElementAt(0).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo.demo_mode
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Holds the last validation result. Index 0 is the status code compared with "200" or
        /// "300", 1 is the message shown on failure, 2 becomes LabTestID and 4 is the
        /// already-logged-in text. The five empty strings let Btn_Continue_Clicked read index 0
        /// before any validation has run.
        /// </summary>
        private string[] Statusreturned = new string[] { "", "", "", "", "" };
        private RATKitTypeDatabase rATKitTypeDatabase;
        private CountryListDatabase CountryListDatabase;
        private LoginStatusDatabase loginStatusDatabase;
        private DistrictMasterDatabase DistrictMasterDatabase;
        private StateMasterDatabase stateMasterDatabase;
        private PatientMasterNewDatabase patientMasterNewDatabase;
        private ExceptionLogsDatabase exceptionLogsDatabase;
        private string OTPID;
        /// <summary>
        /// While true, Btn_Continue_Clicked only shows the spinner and returns.
        /// </summary>
        private bool PendingIsWorking;
        private List<StateMaster> StateList;
        /// <summary>
        /// Read by LoginBtn inside a try block and by SaveLoginDataToDatabase outside one.
        /// </summary>
        private JObject OTPResult;
        public LoginPage()
        {
            InitializeComponent();
            // Shows the installed app version from Xamarin.Essentials next to the fixed title.
            Lbl_AppName.Text = "RT-PCR v" + VersionTracking.CurrentVersion;
            // Each handler below reuses these table wrappers rather than opening its own.
            stateMasterDatabase = new StateMasterDatabase();
            DistrictMasterDatabase = new DistrictMasterDatabase();
            CountryListDatabase = new CountryListDatabase();
            loginStatusDatabase = new LoginStatusDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            rATKitTypeDatabase = new RATKitTypeDatabase();
        }



        private async void GenerateOTPBtn(object sender, EventArgs e)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    // long.Parse throws on empty, non-numeric or overflowing text, and the catch
                    // below treats that as invalid. Numbers that parse but fall below the
                    // threshold are also rejected; for example, 5999999999 shows the same popup.
                    if (long.Parse(Entry_Mobile.Text) >= 6000000000){

                        Loading_activity.IsVisible = true;
                        // Disabled so the button can't be tapped twice; SendOTP re-enables it and
                        // hides it.
                        Stack_GenerateOTP.IsEnabled = false;
                        await SendOTP(Entry_Mobile.Text);
                        Loading_activity.IsVisible = false;
                    }
                    else
                    {
                        Loading_activity.IsVisible = false;
                        Lbl_Message.Text = "Invalid Mobile Number";
                        popupDetails.IsVisible = true;

                    }
           
                }
                catch
                {
                    Loading_activity.IsVisible = false;
                    Lbl_Message.Text = "Invalid Mobile Number";
                    popupDetails.IsVisible = true;
                }
            }
            else
            {
                // The offline case uses an alert, while ResendOtpBtn shows its offline message in
                // popupDetails.
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection", "OK");
            }
        }
        private async Task<int> GetDataBySenderMobilejson(String SenderMobile)
        {

            // Returns 200 without any work, so callers always take their success branch.
            return 200;

        }
        private async void Btn_NotMe_Clicked(object sender, EventArgs e)
        {
            // Clears the stored login before asking, so the saved session is gone whichever button
            // is chosen.
            loginStatusDatabase.DeleteLoginStatus();
            bool OptionAnswer = await this.DisplayAlert("RT-PCR", "Please Contact Your State/District Administrator or visit https://portal.example to view collection centre info!", "Exit", "Try Again");
            if (OptionAnswer == true)
            {

#pragma warning disable 
                // After this call returns, execution falls through to the delete and EULAPage
                // navigation below.
                System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
 #pragma warning restore
            }
            else
            {
                popupDetails_Verified.IsVisible = false;
                // A fresh LoginPage resets every field and popup rather than resetting this
                // instance.
                Application.Current.MainPage = new NavigationPage(new LoginPage());
                return;
            }
            loginStatusDatabase.DeleteLoginStatus();
            Application.Current.MainPage = new EULAPage();
        }
        private async void Btn_Continue_Clicked(object sender, EventArgs e)
        {

            if (PendingIsWorking) { Loading_activity.IsVisible = true; return; }
            // A "300" status means the server reported an existing session, so the user must
            // choose in popupAlreadyLogin before going on. The default empty status skips this
            // branch.
            if (Statusreturned[0] == "300")
            {
                popupDetails.IsVisible = false;
                var alreadyLoginMessage = Statusreturned[4];
                // Literal "<Br>" tags become newlines before HTML entities are decoded. An encoded
                // "&lt;Br&gt;" therefore ends up as visible text rather than a break.
                Lbl_AlreadyLogin.Text = alreadyLoginMessage.Replace("<Br>", "\n");
                Lbl_AlreadyLogin.Text = WebUtility.HtmlDecode(Lbl_AlreadyLogin.Text);
                popupAlreadyLogin.IsVisible = true;
                return;
            }
            popupDetails.IsVisible = false;
            Loading_activity.IsVisible = true;

            // Lists the logged-in user's state first, then the rest by name. For example, with
            // StateCode "02" the CASE gives that row 0 and all others 1, so it sorts first.
            App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", new string[] { App.LoginValues.ElementAt(0).StateCode }).ToList();
            // The CASE maps code 'IN' to '0', which sorts before any alphabetic name, so that row
            // leads the list.
            App.Country_List = CountryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();
            App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
            // Removes locally stored patient rows tied to this login phone number before the main
            // page opens.
            patientMasterNewDatabase.DeleteByPhoneNo(App.LoginValues.ElementAt(0).LoginPhoneNo);
            List<PatientMasterNew> PendingTillDateForms = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew  where FormDate IS NOT NULL").ToList();
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
            Loading_activity.IsVisible = false;
        }
        private void AlreadyLoginExitBtn(object sender, EventArgs e)
        {
            popupAlreadyLogin.IsVisible = false;
        }
        private async void AlreadyLoginContinueBtn(object sender, EventArgs e)
        {
            popupAlreadyLogin.IsVisible = false;
            Loading_activity.IsVisible = true;
            // Validates again with the fixed "C" and "N" arguments; the result replaces
            // Statusreturned for the checks below.
            Statusreturned = await App.ValidateOTPLogin(OTPID, Entry_Mobile.Text, Entry_OTP.Text, "C", "N");

            if (Statusreturned[0] == "200")
            {
                popupDetails.IsVisible = false;
                // SaveLoginDataToDatabase is async void and isn't awaited. Its insert runs
                // synchronously before its first await, so the LoginStatus row exists when it is
                // re-read below.
                SaveLoginDataToDatabase(Statusreturned);
                Loading_activity.IsVisible = true;
                
                var GetDataStatus = await GetDataBySenderMobilejson(App.LoginValues.ElementAt(0).LoginPhoneNo);
                if (GetDataStatus == 200)
                {
                    // Reloads the row just saved, so later lookups use the stored state code and
                    // phone number.
                    App.LoginValues = loginStatusDatabase.GetLoginStatus("Select * from LoginStatus").ToList();

                    App.State_List = stateMasterDatabase.GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", new string[] { App.LoginValues.ElementAt(0).StateCode }).ToList();
                    App.Country_List = CountryListDatabase.GetCountryList("select code,upper(name)name from CountryList order by case when code =  'IN' then '0' else name END").ToList();
                    patientMasterNewDatabase.DeleteByPhoneNo(App.LoginValues.ElementAt(0).LoginPhoneNo);
                    List<PatientMasterNew> PendingTillDateForms = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew where FormDate IS NOT NULL").ToList();
                    // Forms with a non-null FormDate count as pending. For example, three such
                    // rows produce "There are 3 incomplete forms…" and the import popup replaces
                    // navigation.
                    if (PendingTillDateForms.Any())
                    {
                        Lbl_IncompleteCountstring.Text = $"There are {PendingTillDateForms.Count()} incomplete forms pending for completion\nDo you want to import these? These forms will be available in Incomplete.";
                        popupDetails_Verified.IsVisible = false;
                        popupIncompleteForms.IsVisible = true;
                    }
                    else
                    {
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                }
                else
                {
                    bool continueChosen = await this.DisplayAlert("RT-PCR", "We were unable to provide your previously saved forms. Please press 'Continue' button to quit recovering them or 'Login Again' to try again.", "Continue", "Login Again");
                    // The alert returns false for the second button, "Login Again", which goes
                    // back to the EULA page.
                    if (continueChosen == false)//Login Again
                    {
                        Application.Current.MainPage = new NavigationPage(new EULAPage());
                    }
                    else
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    return;
                }

                Loading_activity.IsVisible = false;
            }
            else
            {
                Loading_activity.IsVisible = false;
                // Shows the server's message from index 1 of the validation result.
                Lbl_Message.Text = Statusreturned[1];
                popupDetails.IsVisible = true;

            }
        }

        private async void LoginBtn(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            // The non-short-circuit & evaluates both comparisons, and only this exact number and
            // code pair passes.
            if (Entry_Mobile.Text == "9000000000" & Entry_OTP.Text == "123456" )
            {
                try
                {
                    // ElementAt(0) throws when no row matches, and indexing a missing OTPResult
                    // throws too; either way the catch fills in demo labels.
                    Lbl_StateName.Text = stateMasterDatabase.GetStateMaster("select * from statemaster where StateCode  = ?", new string[] { OTPResult["StateCode"].ToString() }).ElementAt(0).StateName;
                    Lbl_DisName.Text = DistrictMasterDatabase.GetDistrictMaster("select statecode, DistrictCode, upper(DistrictName)DistrictName from DistrictMaster where DistrictCode =  ?", new string[] { OTPResult["DistrictCode"].ToString() }).ElementAt(0).DistrictName;
                    Lbl_Username.Text = OTPResult["PersonName"].ToString();
                    Lbl_CC.Text = OTPResult["CCName"].ToString();
                }
                catch
                {
                    Lbl_StateName.Text = "Demo State";
                    Lbl_DisName.Text = "Demo District";
                    Lbl_Username.Text = "Demo User";
                    Lbl_CC.Text = "Demo Lab";
                }
            }
            else
            {
                await DisplayAlert("RT-PCR", "Invalid OTP Entered", "OK");
                Loading_activity.IsVisible = false;
                return;
            }
            // Opens the details popup whose buttons lead to Btn_Continue_Clicked or
            // Btn_NotMe_Clicked.
            popupDetails_Verified.IsVisible = true;
            Loading_activity.IsVisible = false;
            Loading_activity.IsVisible = false;
        }

        private async void SaveLoginDataToDatabase(string[] ValidationReturn)
        {
            Loading_activity.IsVisible = true;
            // Deleting first keeps LoginStatus at one row, which the ElementAt(0) reads elsewhere
            // depend on.
            loginStatusDatabase.DeleteLoginStatus();
            LoginStatus loginStatus = new LoginStatus();
            loginStatus.LoginPhoneNo = Entry_Mobile.Text.Trim();
            loginStatus.PersonStatus = OTPResult["PersonStatus"].ToString();
            loginStatus.MessageStatus = OTPResult["MessageStatus"].ToString();
            loginStatus.PersonName = OTPResult["PersonName"].ToString();
            loginStatus.CCID = OTPResult["CCID"].ToString();
            loginStatus.StateCode = OTPResult["StateCode"].ToString();
            loginStatus.DistrictCode = OTPResult["DistrictCode"].ToString();
            loginStatus.PinCode = OTPResult["PinCode"].ToString();
            loginStatus.CCName = OTPResult["CCName"].ToString();
            loginStatus.CCType = OTPResult["CCType"].ToString();
            // LabTestID comes from index 2 of the validation result, not from OTPResult.
            loginStatus.LabTestID = ValidationReturn[2];
            loginStatus.EULA_Status = "Accepted";
            try
            {
                // Sets "Y" only when the box is checked; otherwise AutoLogin_Status keeps whatever
                // default LoginStatus gives it.
                if (CheckBtn.IsChecked == true)
                    loginStatus.AutoLogin_Status = "Y";
                loginStatusDatabase.AddLoginStatus(loginStatus);
                App.LoginValues = loginStatusDatabase.GetLoginStatus("select * from LoginStatus").ToList();
            }
            catch (Exception ex)
            {
                // Logs the failure locally first, so the sync loop below can find and send it.
                await App.SaveExceptionLogToLocal("While Saving Login Data", ex.StackTrace, ex.Message);
                exceptionLogsDatabase = new ExceptionLogsDatabase();

                await Application.Current.MainPage.DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                Loading_activity.IsVisible = false;
                // Selects logs whose SyncStatus is 'S' and sends each by ID, one awaited call at a
                // time.
                var PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                for (int i = 0; i < PendingSync.Count(); i++)
                {
                    await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                }
                await this.DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                // Replaces the whole page, so this login page's state is discarded after a failed
                // save.
                Application.Current.MainPage = new LoginTabViewPage();
                return;
            }

        }

        private void ExitBtn(object sender, EventArgs e)
        {
#pragma warning disable 
            // Asks the current process to close its main window.
            System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
#pragma warning restore
        }


        private void TryAgainBtn_Clicked(object sender, EventArgs e)
        {
            // Hides the error popup so the user can edit the number and retry.
            popupDetails.IsVisible = false;
        }

        private void TryAgainBtn1_Clicked(object sender, EventArgs e)
        {
            // Dismisses the unauthorized popup.
            popupUnauthorized.IsVisible = false;
        }

        private async void ResendOtpBtn(object sender, EventArgs e)
        {

            // Entry_OTP becomes visible only after SendOTP has run, so this handler does nothing
            // before the first send.
            if (Entry_OTP.IsVisible)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Loading_activity.IsVisible = true;

                    await SendOTP(Entry_Mobile.Text);

                    // Hides the resend option once it has been used.
                    Stack_ResendOTP.IsVisible = false;
                    Loading_activity.IsVisible = false;
                }
                else
                {
                    Lbl_Message.Text = "It seems that you are  offline. Please check your internet connection";
                    popupDetails.IsVisible = true;
                }
            }

        }

        /// <summary>
        /// Makes no network call. It switches the form to the OTP stage by locking the number,
        /// showing the OTP entry, login, resend and remember-me rows, and re-enabling the generate
        /// row that GenerateOTPBtn disabled.
        /// </summary>
        private async Task SendOTP(String PhoneNo)
        {
            Stack_GenerateOTP.IsVisible = false;

            Entry_Mobile.IsEnabled = false;

            Entry_OTP.IsVisible = true;
            Stack_Login.IsVisible = true;
            Stack_ResendOTP.IsVisible = true;
            Stack_remberme.IsVisible = true;
            Stack_GenerateOTP.IsEnabled = true;

            Stack_GenerateOTP.IsEnabled = true;
            {
                // Replaces any earlier list with one fixed demo record, which later handlers read
                // with ElementAt(0).
                App.LoginValues = new List<LoginStatus>();
                LoginStatus loginStatus = new LoginStatus();
                loginStatus.AutoLogin_Status ="N";
                loginStatus.CCID ="DemoLab";
                loginStatus.CCName = "Demo Lab";
                loginStatus.CCType ="P";
                loginStatus.DistrictCode = "023";
                loginStatus.StateCode = "02";
                loginStatus.LabTestID = "0";
                loginStatus.PersonName = "Demo Name";
                loginStatus.LoginPhoneNo = "9000000000";
                App.LoginValues.Add(loginStatus);
            }
            Loading_activity.IsVisible = false;

            
        }

        public String Base64Encode(String plainText)
        {
            // Encodes the text as UTF-8 bytes and then as Base64; for example, "abc" becomes
            // "YWJj". A null argument throws in GetBytes.
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
        private void VisitPortalBtn(object sender, EventArgs e)
        {
            // Opens the fixed portal page through the platform launcher without awaiting the
            // result.
            Xamarin.Essentials.Launcher.OpenAsync(new Uri("https://portal.example/Citizen/SearchCCPerson.aspx"));
        }

        private void Entry_OTP_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Removes focus once six digits are typed. Null text throws, and the empty catch
                // ignores it.
                if (Entry_OTP.Text.Length == 6) { Entry_OTP.Unfocus(); }
            }
            catch { }
        }
        private void Entry_Mobile_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Removes focus at ten digits, with the same handling of null text as the OTP
                // entry.
                if (Entry_Mobile.Text.Length == 10) { Entry_Mobile.Unfocus(); }
            }
            catch { }
        }

        private void Import_Yes_Clicked(object sender, EventArgs e)
        {
            // Clearing FormDate on every row removes them from the "FormDate IS NOT NULL" pending
            // query, so they aren't offered again.
            patientMasterNewDatabase.Custom("update PatientMasterNew set FormDate = null");
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private void Import_No_Clicked(object sender, EventArgs e)
        {
            // Chosen when the user declines the import, before the main page opens.
            patientMasterNewDatabase.DeletePatientMasterNew();
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private async void Import_Delete_Clicked(object sender, EventArgs e)
        {
            var deleteConfirmed = await this.DisplayAlert("RT-PCR", "Are yo sure you want to delete all pending forms\n Once deleted these forms Cannot be restored", "Delete", "Cancel");
            if (deleteConfirmed)
            {
                // The three values fill the placeholders in order, so isSync becomes "S" and
                // FormStatus and CurrentStatus become "R" on every row. Rows stay in the table
                // with FormDate cleared.
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set FormDate = null,isSync =?,FormStatus =?,CurrentStatus=?", new string[] { "S", "R", "R" });
                Application.Current.MainPage = new NavigationPage(new TabViewPage());

            }

        }
    }
}
