using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TorroTo.Handler;
using TorroTo.Helpers;
using System;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using TorroTo.ModelV2;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    public partial class LoginPage : ContentPage
    {
        #region Declarations
        private NetworkHandler _networkHandler;
        public string Text { get; private set; }
        #endregion

        #region Constructor
        public LoginPage()
        {
            InitializeComponent();
            Lbl_OPT.Text = Globals.LoginOtpLabel;
            Lbl_RememberMe.Text = Globals.LoginRememberMe;
            Lbl_Login.Text = Globals.LoginLogin;
            Lbl_AppName.Text = Globals.LoginAppName;
            Lbl_ResendOTP.Text = Globals.LoginResendOTP;
            Entry_OTP.Placeholder = Globals.LoginEntry_OTPlaceholder;
            Entry_Mobile.Placeholder = Globals.LoginEntry_Mobilelaceholder;
            Lbl_Exit.Text = "Exit";
            // When the stored navigation flag holds the remembered-number marker, the mobile field
            // is prefilled and locked, and the remember-me option is hidden.
            if (Settings.UsernameNav.ToString() == "USERNAVIGATEFORMV2")
            {
                Entry_Mobile.Text = Settings.MOBILENO.ToString();
                Lbl_RememberMe.IsVisible = false;
                CheckBtn.IsVisible = false;
                Entry_Mobile.IsEnabled = false;
            }
            else
            {
                Entry_Mobile.Text = "";
               
            }
            NavigationPage.SetHasNavigationBar(this, false);
            // The page starts in the request-OTP step: only the generate stack is shown and
            // highlighted, and the login and resend stacks stay hidden and grey.
            Stack_GenerateOTP.IsVisible = true;
            Stack_Login.IsVisible = false;
            Stack_ResendOTP.IsVisible = false;
            Stack_GenerateOTP.BackgroundColor = Color.DeepSkyBlue;
            Stack_Login.BackgroundColor = Color.Gray;
            Stack_ResendOTP.BackgroundColor = Color.Gray;

            // The handler is a shared instance. Each response comes back through this one event,
            // and its transaction id tells which request it answers.
            _networkHandler = NetworkHandler.Instance();
            _networkHandler.ResponseHandler += _networkHandler_ResponseHandler;

        }
        #endregion

        #region OnAppearing
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Loading_activity.IsVisible = false;
            // This runs on every return to the page. It uses Settings.USERNAVIGATE, a different
            // setting from the one the constructor reads, and it overrides what the constructor
            // set.
            if (Settings.USERNAVIGATE != "USERNAVIGATEFORMV2")
            {
                Entry_Mobile.Placeholder = Globals.LoginEntry_Mobilelaceholder;
                Entry_Mobile.Text = "";
                Entry_Mobile.IsEnabled = true;
                Lbl_RememberMe.IsVisible = true;
                CheckBtn.IsVisible = true;
                Lbl_Header.IsVisible = true;
            }
            else
            {
                Entry_Mobile.Text = Settings.MOBILENO;
                Entry_Mobile.IsEnabled = false;
                Lbl_RememberMe.IsVisible = false;
                CheckBtn.IsVisible = false;
                Lbl_Header.IsVisible = true;
            }
        }
        #endregion

        #region _networkHandler_ResponseHandler
        private void _networkHandler_ResponseHandler(object sender, ResponseEvent e)
        {
            try
            {             
                // Transaction ids: 1 is the mobile check or OTP request, 2 is the login or token
                // call, and 3 carries a registration id that starts the token call.
                switch (e.TransactionId)
                {
                    case 1:
                        string JsonResponse = e.Data;
                        MobileRoot Obj = JsonConvert.DeserializeObject<MobileRoot>(JsonResponse);
                        // On a valid status, e.Data1 drives the OTP screen state. Any other status
                        // shows the unauthorized popup and resets to the request step.
                        if (Obj.status.Equals(ValidationKey.valid))
                        {
                            ExtractOTP(Convert.ToString(e.Data1));
                            // The number is remembered only after the server accepts it, so an
                            // unauthorized number is never stored.
                            if (CheckBtn.IsChecked)
                            {
                                Settings.USERNAVIGATE = "USERNAVIGATEFORMV2";
                                Settings.MOBILENO = Entry_Mobile.Text;
                            }
                        }
                        else
                        {                           
                            popupUnauthorized.IsVisible = true;
                            Lbl_DisName.Text = "This mobile number is not authorized to use this app. Please contact your system administrator";                          
                            Lbl_IncompleteCountstring.IsVisible = false;                           
                            Loading_activity.IsVisible = false;
                            Stack_GenerateOTP.IsVisible = true;
                            Stack_Login.IsVisible = false;
                            Stack_ResendOTP.IsVisible = false;
                        }

                        break;
                        
                    case 2:
                        JsonResponse = e.Data;
                        Loginres Loginres = JsonConvert.DeserializeObject<Loginres>(JsonResponse);
                        // Only the LogRoot form of the response is used. Login reads
                        // Data.statusCode from it.
                        LogRoot Loginresposemsg = JsonConvert.DeserializeObject<LogRoot>(JsonResponse);
                        Login(Loginresposemsg);
                        
                        break;

                    case 3:
                        string RegId = e.Data;
                        // hitapi posts under transaction id 2, so its reply comes back here in
                        // case 2.
                        hitapi(RegId);
                        break;
                }

            }
            catch (Exception Ex)
            {
            }
        }
        #endregion

        #region Login
        private async void hitapi(string RegId)
        {
            var JObject = new JObject
            {
                { "username", Entry_Mobile.Text.Trim() },
                { "password", Entry_OTP.Text.Trim() },
                { "deviceid",Settings.DeviceId},
                { "RegId",RegId}
            };
            _networkHandler.AssignPost(Constanst.BaseUrlV2 + "BrarodexApp/generateAuthToken", JObject, 2);

        }
        /// <summary>
        /// A statusCode of "1" means success. Any other value, including null, only shows an error
        /// toast and stores nothing.
        /// </summary>
        private void Login(LogRoot loginResponse)
        {
            if (loginResponse.Data.statusCode == "1")
            {
                "Login Sucessfully!".ToToast(Common.ToastNotificationType.Success);
                Settings.Username = Entry_Mobile.Text.Trim();         
                Settings.UserId = loginResponse.Data.UserId;
                Settings.Token = loginResponse.Data.UserToken;
                // The session values are stored before navigation, so the next page can read them
                // at once.
                Settings.sespin91 = loginResponse.Data.uniquenumber;


                // A remembered number is not overwritten. Otherwise the number that just signed in
                // becomes the stored one.
                if (Settings.USERNAVIGATE != "USERNAVIGATEFORMV2")
                {
                    Settings.MOBILENO = Entry_Mobile.Text.Trim();
                }
                via();
            }
            else
            {
                "Unable to Login, Please try after sometimes!".ToToast(Common.ToastNotificationType.Error);
            }
        }
        #endregion

        #region Databaseview
        private async void via()
        {
            int mincount = Settings.mincount;
            int outstotal = Settings.Countoutstanding;
           MainPage pg =new MainPage();
            // The page depends on how outstanding compares with mincount. With mincount 5, an
            // outstanding count of 6 opens DbViewer, while 5 or fewer opens MainPage.
            if (outstotal > mincount)
            {
                Navigation.PushModalAsync(new DbViewer());
            }
            else
            {
                Navigation.PushModalAsync(pg);
            }
        }
        #endregion

        #region Login_Tapped
        private async void Login_Tapped(object sender, EventArgs e)
        {
            NetworkHandler.Instance();
            // A null check alone lets an empty or blank field through. The server then receives an
            // empty trimmed value.
            if (Entry_Mobile.Text != null)
            {
                if (Entry_OTP.Text != null)
                {
                    "Please wait....".ToToast(Common.ToastNotificationType.Info);
                    var JObject = new JObject
                    {
                        { "username", Entry_Mobile.Text.Trim() },
                        { "password", Entry_OTP.Text.Trim() },
                        { "deviceid",Settings.DeviceId}
                    };
                    // Transaction id 2 routes the reply to Login through the response handler.
                    _networkHandler.AssignPost(Constanst.Login, JObject, 2);
                }
                else
                {
                    await DisplayAlert("Alert", "Enter OTP", "Ok");
                }
            }
            else
            {
                await DisplayAlert("Alert", "Enter Mobile Number", "Ok");
            }
        }
        #endregion

        #region Request_Tapped
        private async void Request_Tapped(object sender, EventArgs e)
        {
            NetworkHandler.Instance();
            if (Entry_Mobile.Text != null)
            {
                // Exactly 10 characters are required. Entry_Mobile_TextChanged already trims and
                // caps the text, so a longer value cannot reach this check.
                if (Entry_Mobile.Text.Length == 10)
                {
                    "Please wait....".ToToast(Common.ToastNotificationType.Info);
                    var JObject = new JObject
                    {
                        { "mobileNo", Entry_Mobile.Text.Trim() }
                    };
                    // Transaction id 1 means the reply is handled as a mobile check followed by
                    // the OTP step.
                    _networkHandler.AssignPost(Constanst.CheckMobile, JObject, 1);
                }
                else
                {
                    await DisplayAlert("Alert", "Enter Valid Mobile Number", "Ok");
                }
            }
            else
            {
                await DisplayAlert("Alert", "Enter Mobile Number", "Ok");
            }
        }
        #endregion
        #region ExtractOTP
        /// <summary>
        /// The OTP flag from the server: "1" moves to the OTP entry step, and "0" resets to an
        /// editable request step. Any other value shows the request step with every stack greyed.
        /// </summary>
        private void ExtractOTP(string OTP)
        {
            if (OTP.Equals("1"))
            {
                Stack_GenerateOTP.IsVisible = false;
                Stack_Login.IsVisible = true;
                Stack_ResendOTP.IsVisible = true;
                Entry_Mobile.IsEnabled = false;
                Stack_GenerateOTP.BackgroundColor = Color.Gray;
                Stack_Login.BackgroundColor = Color.DeepSkyBlue;
                Stack_ResendOTP.BackgroundColor = Color.Gray;
                CheckBtn.IsVisible = false;
                Lbl_RememberMe.IsVisible = false;
            }
            else if (!OTP.Equals("0"))
            {
                Stack_GenerateOTP.IsVisible = true;
                Stack_Login.IsVisible = false;
                Stack_ResendOTP.IsVisible = false;
                
                Stack_GenerateOTP.BackgroundColor = Color.Gray;
                Stack_Login.BackgroundColor = Color.Gray;
                Stack_ResendOTP.BackgroundColor = Color.Gray;
                
                if (Settings.USERNAVIGATE != "USERNAVIGATEFORMV2")
                {
                    Entry_Mobile.IsEnabled = false;
                   
                    Lbl_RememberMe.IsVisible = true;
                    CheckBtn.IsVisible = true;
                    Lbl_Header.IsVisible = true;
                }
                else
                {

                    Entry_Mobile.Text = Settings.MOBILENO;
                    Entry_Mobile.IsEnabled = false;
                    Lbl_RememberMe.IsVisible = false;
                    CheckBtn.IsVisible = false;
                    Lbl_Header.IsVisible = true;

                }
            }
            else
            {
                Stack_GenerateOTP.IsVisible = true;
                Stack_Login.IsVisible = false;
                Stack_ResendOTP.IsVisible = false;

                Stack_GenerateOTP.BackgroundColor = Color.DeepSkyBlue;
                Stack_Login.BackgroundColor = Color.Gray;
                Stack_ResendOTP.BackgroundColor = Color.Gray;
                // This visibility is set first, then overridden below when the number is
                // remembered.
                CheckBtn.IsVisible = true;
                Lbl_RememberMe.IsVisible = true;             
                if (Settings.USERNAVIGATE != "USERNAVIGATEFORMV2")
                {
                    Entry_Mobile.IsEnabled = true;
                    Lbl_RememberMe.IsVisible = true;
                    CheckBtn.IsVisible = true;
                    Lbl_Header.IsVisible = true;
                }
                else
                {
                    Entry_Mobile.Text = Settings.MOBILENO;
                    Entry_Mobile.IsEnabled = false;
                    Lbl_RememberMe.IsVisible = false;
                    CheckBtn.IsVisible = false;
                    Lbl_Header.IsVisible = true;
                }
            }
        }
        #endregion

        #region popup
        private async void TryAgainBtn_Clicked(object sender, EventArgs e)
        {
            // Language "1" gets the English alert, and any other value gets the Hindi one. The
            // labels are reset the same way in both cases.
            if (Settings.Language.Equals("1"))
            {
                Lbl_OPT.Text = Globals.LoginOtpLabel;
                Lbl_RememberMe.Text = Globals.LoginRememberMe;
                Lbl_Login.Text = Globals.LoginLogin;
                Lbl_AppName.Text = Globals.LoginAppName;
                Lbl_ResendOTP.Text = Globals.LoginResendOTP;
                Entry_OTP.Placeholder = Globals.LoginEntry_OTPlaceholder;
                Entry_Mobile.Placeholder = Globals.LoginEntry_Mobilelaceholder;
                await DisplayAlert("Info", "Coming Soon", "Ok");
            }
            else
            {
                Lbl_OPT.Text = Globals.LoginOtpLabel;
                Lbl_RememberMe.Text = Globals.LoginRememberMe;
                Lbl_Login.Text = Globals.LoginLogin;
                Lbl_AppName.Text = Globals.LoginAppName;
                Lbl_ResendOTP.Text = Globals.LoginResendOTP;
                Entry_OTP.Placeholder = Globals.LoginEntry_OTPlaceholder;
                Entry_Mobile.Placeholder = Globals.LoginEntry_Mobilelaceholder;
                await DisplayAlert("जानकारी", "जल्द आ रहा है ", "ठीक है");
            }
        }
        #endregion

        #region Entry_OTP_TextChanged
        private void Entry_OTP_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting Text inside its own TextChanged handler raises the event again. The second
            // pass finds nothing left to trim, so the handler stops repeating.
            Entry_OTP.Text =Entry_OTP.Text.Trim();
            // Input is capped at six characters, so "12345678" becomes "123456".
            if (Entry_OTP.Text.Trim().Length > 6)
            {
                Entry_OTP.Text = Entry_OTP.Text.Substring(0, 6);
            }
        }
        #endregion   

        #region Btn_BackNav_Tapped
        private void Btn_BackNav_Tapped(object sender, EventArgs e)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Entry_Mobile.Text = "";
            Entry_OTP.Text = "";
            Entry_Mobile.IsEnabled = true;
            Lbl_RememberMe.IsVisible = true;
            CheckBtn.IsEnabled = true;
            CheckBtn.IsChecked = false;
            // Clearing the marker makes OnAppearing and ExtractOTP treat the number as not
            // remembered, so the field becomes editable again.
            Settings.USERNAVIGATE = "USERNAVIGATE";
            Lbl_Header.IsVisible = true;
            Stack_Login.IsVisible = false;
            Stack_ResendOTP.IsVisible = false;
            Stack_GenerateOTP.IsVisible = true;
            Stack_GenerateOTP.BackgroundColor = Color.DeepSkyBlue;
            Lbl_OPT.Text = Globals.LoginOtpLabel;
            Lbl_RememberMe.Text = Globals.LoginRememberMe;
            Lbl_Login.Text = Globals.LoginLogin;
            Lbl_AppName.Text = Globals.LoginAppName;
            Lbl_ResendOTP.Text = Globals.LoginResendOTP;
            Entry_OTP.Placeholder = Globals.LoginEntry_OTPlaceholder;
            Entry_Mobile.Placeholder = Globals.LoginEntry_Mobilelaceholder;
        }
        #endregion

        #region Btn_Exit_Tapped
        private async void Btn_Exit_Tapped(object sender, EventArgs e)
        {
            var action = await this.DisplayAlert("Confirmation !", "Are you sure you want to exit?", "Yes", "No");
            if (action)
            {
                // The process is killed outright. No page lifecycle or save code runs after this
                // line.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }          
        }
        #endregion

        #region Btn_ResendOTP_Tapped
        private async void Btn_ResendOTP_Tapped(object sender, EventArgs e)
        {
            // The old OTP is cleared first, so the code from the previous request cannot be
            // submitted after a resend.
            Entry_OTP.Text = "";
            NetworkHandler.Instance();
            if (Entry_Mobile.Text != null)
            {
                if (Entry_Mobile.Text.Length == 10)
                {
                    "Please wait....".ToToast(Common.ToastNotificationType.Info);
                    var JObject = new JObject
                    {
                        { "mobileNo", Entry_Mobile.Text.Trim() }
                    };
                    _networkHandler.AssignPost(Constanst.CheckMobile, JObject, 1);
                }
                else
                {
                    await DisplayAlert("Alert", "Enter Valid Mobile Number", "Ok");
                }
            }
            else
            {
                await DisplayAlert("Alert", "Enter Mobile Number", "Ok");
            }
        }
        #endregion

        #region Entry_Mobile_TextChanged
        private void Entry_Mobile_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This has the same re-entrant trim as the OTP field. The cap of ten characters
            // matches the length check in Request_Tapped.
            Entry_Mobile.Text = Entry_Mobile.Text.Trim();
            if (Entry_Mobile.Text.Trim().Length > 10)
            {
                Entry_Mobile.Text = Entry_Mobile.Text.Substring(0, 10);
            }
        }
        #endregion    
    }
}
