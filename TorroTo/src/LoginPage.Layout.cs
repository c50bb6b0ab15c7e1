/*
 * Builds the whole login page in code: a title bar with a refresh toolbar item, a scrolling
 * mobile-number and OTP form, an information strip with a resend option, five popups and a loading
 * overlay. Each tap target and button is wired to a page handler as it is created. Every layer
 * sits in one Grid. Later children draw above earlier ones, so a popup covers the form and the
 * loading overlay covers everything. Moving through the login flow means switching these views'
 * IsVisible flags, and the static helpers give every popup the same frame, body, title, divider
 * and button styling.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Net.WebRequestMethods;

namespace TorroTo
{
    /// <summary>
    /// Login class
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Shared accent for the Get OTP, Login and Resend frames, popup titles, dividers, popup
        /// borders and the checkbox.
        /// </summary>
        private static readonly Color ThemeColor = Color.FromHex("#0085B2");
        /// <summary>
        /// The eight-digit hex puts alpha first, so the popup and loading backgrounds are
        /// translucent grey and the form stays faintly visible behind them.
        /// </summary>
        private static readonly Color OverlayColor = Color.FromHex("#C0808080");

        private StackLayout Custom_Navigation;
        private Label Lbl_Header;
        private ToolbarItem Btn_Sync;
        private Label Lbl_AppName;
        private Entry Entry_Mobile;
        /// <summary>
        /// The form starts in the Get OTP step: this frame and the mobile entry are visible, while
        /// the OTP entry, the Login frame and the remember-me row start hidden.
        /// </summary>
        private Frame Stack_GenerateOTP;
        private Label Lbl_OPT;
        private Entry Entry_OTP;
        private Frame Stack_Login;
        private Label Lbl_Login;
        private Label Lbl_Exit;
        private StackLayout Stack_remberme;
        private CheckBox CheckBtn;
        private Label Lbl_RememberMe;
        private Frame Stack_ResendOTP;
        private Label Lbl_ResendOTP;
        /// <summary>
        /// Every popup field is built by CreatePopup, so each starts hidden and fills the whole
        /// grid cell above the form once shown.
        /// </summary>
        private ContentView popupDetails;
        private Label Lbl_Message;
        private Button TryAgainBtn;
        private ContentView popupDetails_Verified;
        private Label Lbl_Username;
        private Label Lbl_StateName;
        private Label Lbl_DisName;
        private Label Lbl_CC;
        private Button Btn_NotMe;
        private Button Btn_Continue;
        private ContentView popupAlreadyLogin;
        private Label Lbl_AlreadyLogin;
        private ContentView popupUnauthorized;
        private ContentView popupIncompleteForms;
        private Label Lbl_IncompleteCountstring;
        private ContentView Loading_activity;
        private Label Lbl_PleaseWait;

        private string alreadyLoginUser = "";

        /// <summary>
        /// Builds the page layout.
        /// </summary>
        private void InitializeComponent()
        {
            double defaultSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));

            this.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            this.Title = "Login";
            this.IconImageSource = "More.png";
            this.BackgroundColor = Color.White;

            // title bar
            this.Lbl_Header = new Label
            {
                Text = "RT-PCR Test of India",
                TextColor = Color.Black,
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            this.Custom_Navigation = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Children =
                {
                    new Image { Source = "Govt_ico.png", VerticalOptions = LayoutOptions.CenterAndExpand },
                    new StackLayout
                    {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0,
                        Children = { this.Lbl_Header }
                    }
                }
            };
            NavigationPage.SetTitleView(this, this.Custom_Navigation);

            this.Btn_Sync = new ToolbarItem { IconImageSource = "Refresh_ico.png" };
            this.ToolbarItems.Add(this.Btn_Sync);

            // login form
            this.Lbl_AppName = new Label
            {
                Text = "RT-PCR",
                IsVisible = true,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };

            this.Entry_Mobile = new Entry
            {
                Placeholder = "Enter Mobile No.",
                MaxLength = 10,
                Keyboard = Keyboard.Telephone,
                IsTextPredictionEnabled = false
            };
            this.Entry_Mobile.TextChanged += Entry_Mobile_TextChanged;

            this.Lbl_OPT = new Label
            {
                Text = "Get OTP",
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultSize,
                FontAttributes = FontAttributes.Bold
            };
            var generateOtpTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            generateOtpTap.Tapped += GenerateOTPBtn;
            var generateOtpStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { this.Lbl_OPT }
            };
            generateOtpStack.GestureRecognizers.Add(generateOtpTap);
            this.Stack_GenerateOTP = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BackgroundColor = ThemeColor,
                Margin = new Thickness(10, 0, 10, 0),
                CornerRadius = 20,
                IsVisible = true,
                Content = generateOtpStack
            };

            this.Entry_OTP = new Entry
            {
                Placeholder = "Enter OTP",
                IsPassword = false,
                IsTextPredictionEnabled = false,
                MaxLength = 6,
                IsVisible = false,
                Keyboard = Keyboard.Numeric
            };
            this.Entry_OTP.TextChanged += Entry_OTP_TextChanged;

            this.Lbl_Login = new Label
            {
                Text = "Login",
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultSize,
                FontAttributes = FontAttributes.Bold
            };
            var loginTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            loginTap.Tapped += LoginBtn;
            var loginStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { this.Lbl_Login }
            };
            loginStack.GestureRecognizers.Add(loginTap);
            this.Stack_Login = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BackgroundColor = ThemeColor,
                Margin = new Thickness(10, 0, 10, 0),
                CornerRadius = 20,
                IsVisible = false,
                Content = loginStack
            };

            this.Lbl_Exit = new Label
            {
                Text = "Exit",
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultSize,
                FontAttributes = FontAttributes.Bold
            };
            var exitTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exitTap.Tapped += ExitBtn;
            var exitStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { this.Lbl_Exit }
            };
            exitStack.GestureRecognizers.Add(exitTap);
            var exitFrame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                BackgroundColor = Color.Silver,
                Margin = new Thickness(10, 10, 10, 0),
                CornerRadius = 20,
                Content = exitStack
            };

            this.CheckBtn = new CheckBox { IsChecked = true, Color = ThemeColor };
            this.Lbl_RememberMe = new Label
            {
                Text = "Remember me On This Device",
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.Stack_remberme = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false,
                Children = { this.CheckBtn, this.Lbl_RememberMe }
            };

            var formScroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new Frame
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10),
                    BackgroundColor = Color.Transparent,
                    HasShadow = false,
                    CornerRadius = 20,
                    Content = new StackLayout
                    {
                        Children =
                        {
                            new Image { Source = "Logo_ico.png", Margin = new Thickness(6), WidthRequest = 200, HeightRequest = 200 },
                            this.Lbl_AppName,
                            this.Entry_Mobile,
                            this.Stack_GenerateOTP,
                            this.Entry_OTP,
                            this.Stack_Login,
                            exitFrame,
                            this.Stack_remberme
                        }
                    }
                }
            };

            // information and resend
            var infoLabel = new Label
            {
                Text = "This App is meant to be used by registered collection centres in India. The Sample Collector authorized by collection centre will use mobile number to login.",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = defaultSize
            };

            this.Lbl_ResendOTP = new Label
            {
                Text = "Resend OTP",
                Padding = new Thickness(10),
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = defaultSize,
                VerticalTextAlignment = TextAlignment.Center
            };
            var resendTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            resendTap.Tapped += ResendOtpBtn;
            var resendStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Children = { this.Lbl_ResendOTP }
            };
            resendStack.GestureRecognizers.Add(resendTap);
            this.Stack_ResendOTP = new Frame
            {
                BackgroundColor = ThemeColor,
                Padding = new Thickness(0),
                IsVisible = true,
                Content = resendStack
            };

            var mainStack = new StackLayout
            {
                Children =
                {
                    formScroll,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children = { infoLabel, this.Stack_ResendOTP }
                    }
                }
            };

            // login failure popup
            this.Lbl_Message = new Label
            {
                Text = "User is not authorized",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = defaultSize
            };
            this.TryAgainBtn = CreatePopupButton("Try Again", ThemeColor, Color.White, TryAgainBtn_Clicked);
            var detailsBody = CreatePopupBody();
            detailsBody.Children.Add(CreatePopupTitle("LOGIN FAILURE", defaultSize));
            detailsBody.Children.Add(CreateDivider());
            detailsBody.Children.Add(new Image { Source = "Error_icon", Margin = new Thickness(30) });
            detailsBody.Children.Add(this.Lbl_Message);
            detailsBody.Children.Add(CreateDivider());
            detailsBody.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CreatePopupButton("Exit", Color.Silver, Color.Black, ExitBtn),
                    this.TryAgainBtn
                }
            });
            this.popupDetails = CreatePopup(new ScrollView { Content = detailsBody });

            // confirm details popup
            this.Lbl_Username = CreateDetailValue(defaultSize);
            this.Lbl_StateName = CreateDetailValue(defaultSize);
            this.Lbl_DisName = CreateDetailValue(defaultSize);
            this.Lbl_CC = CreateDetailValue(defaultSize);
            this.Btn_NotMe = CreatePopupButton("Not Me!", ThemeColor, Color.White, Btn_NotMe_Clicked);
            this.Btn_Continue = CreatePopupButton("Confirm", ThemeColor, Color.White, Btn_Continue_Clicked);
            var verifiedBody = CreatePopupBody();
            verifiedBody.Children.Add(CreatePopupTitle("Confirm Your Details!", defaultSize));
            verifiedBody.Children.Add(CreateDivider());
            verifiedBody.Children.Add(new Image { Source = "Verify_ico.png", Margin = new Thickness(10) });
            verifiedBody.Children.Add(new Label
            {
                Text = "Details are as per record shared by District Administration/Health authorities. Please contact District authorities for any change.",
                TextColor = ThemeColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = defaultSize
            });
            verifiedBody.Children.Add(CreateDivider());
            verifiedBody.Children.Add(CreateDetailCaption("Name", defaultSize));
            verifiedBody.Children.Add(this.Lbl_Username);
            verifiedBody.Children.Add(CreateDetailCaption("State", defaultSize));
            verifiedBody.Children.Add(this.Lbl_StateName);
            verifiedBody.Children.Add(CreateDetailCaption("District", defaultSize));
            verifiedBody.Children.Add(this.Lbl_DisName);
            verifiedBody.Children.Add(CreateDetailCaption("Collection Centre", defaultSize));
            verifiedBody.Children.Add(this.Lbl_CC);
            verifiedBody.Children.Add(CreateDivider());
            this.popupDetails_Verified = CreatePopup(new StackLayout
            {
                Children =
                {
                    new ScrollView { Content = verifiedBody },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { this.Btn_NotMe, this.Btn_Continue }
                    }
                }
            });

            // already logged in popup
            this.Lbl_AlreadyLogin = new Label
            {
                Text = "User is not authorized",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = defaultSize
            };
            var alreadyLoginBody = CreatePopupBody();
            alreadyLoginBody.Children.Add(CreatePopupTitle("LOGIN FAILURE", defaultSize));
            alreadyLoginBody.Children.Add(CreateDivider());
            alreadyLoginBody.Children.Add(new Image { Source = "Error_icon.png", Margin = new Thickness(10) });
            alreadyLoginBody.Children.Add(this.Lbl_AlreadyLogin);
            alreadyLoginBody.Children.Add(CreateDivider());
            alreadyLoginBody.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CreatePopupButton("Close", Color.Silver, Color.Black, AlreadyLoginExitBtn),
                    CreatePopupButton("Continue", ThemeColor, Color.White, AlreadyLoginContinueBtn)
                }
            });
            this.popupAlreadyLogin = CreatePopup(new ScrollView { Content = alreadyLoginBody });

            // unregistered popup
            var unauthorizedBody = CreatePopupBody();
            unauthorizedBody.Children.Add(CreatePopupTitle("LOGIN FAILURE", defaultSize));
            unauthorizedBody.Children.Add(CreateDivider());
            unauthorizedBody.Children.Add(new Image { Source = "Error_icon.png", Margin = new Thickness(10) });
            unauthorizedBody.Children.Add(new Label
            {
                Text = "According to our record you are not registered with us. You can check your mobile number Authorization and Collection Centre details along with registration procedure at",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = defaultSize
            });
            unauthorizedBody.Children.Add(CreatePopupButton("Visit Portal", ThemeColor, Color.White, VisitPortalBtn));
            unauthorizedBody.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CreatePopupButton("Exit", Color.Silver, Color.Black, ExitBtn),
                    CreatePopupButton("Try Again", ThemeColor, Color.White, TryAgainBtn1_Clicked)
                }
            });
            this.popupUnauthorized = CreatePopup(new ScrollView { Content = unauthorizedBody });

            // incomplete forms popup
            this.Lbl_IncompleteCountstring = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = defaultSize
            };
            var importNoButton = new Button
            {
                BackgroundColor = Color.Silver,
                TextColor = Color.Black,
                Text = "No",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            importNoButton.Clicked += Import_No_Clicked;
            var incompleteBody = CreatePopupBody();
            incompleteBody.Children.Add(CreatePopupTitle("RT-PCR", defaultSize));
            incompleteBody.Children.Add(CreateDivider());
            incompleteBody.Children.Add(new Image { Source = "Verify_ico.png", Margin = new Thickness(10) });
            incompleteBody.Children.Add(this.Lbl_IncompleteCountstring);
            incompleteBody.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    importNoButton,
                    CreatePopupButton("Yes", ThemeColor, Color.White, Import_Yes_Clicked)
                }
            });
            incompleteBody.Children.Add(new Label
            {
                Text = "or",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = defaultSize
            });
            incompleteBody.Children.Add(CreatePopupButton("Delete All", Color.OrangeRed, Color.White, Import_Delete_Clicked));
            this.popupIncompleteForms = CreatePopup(new ScrollView { Content = incompleteBody });

            // loading overlay
            this.Lbl_PleaseWait = new Label
            {
                Text = "Please Wait ...",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 600,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.Loading_activity = new ContentView
            {
                BackgroundColor = OverlayColor,
                Padding = new Thickness(20, 20),
                IsVisible = false,
                Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Children =
                    {
                        new Frame
                        {
                            BackgroundColor = Color.White,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Margin = new Thickness(6),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                {
                                    new ActivityIndicator { IsVisible = true, IsRunning = true, Margin = new Thickness(5) },
                                    this.Lbl_PleaseWait
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(this.Loading_activity, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.Loading_activity, AbsoluteLayoutFlags.All);

            this.Content = new Grid
            {
                Children =
                {
                    mainStack,
                    this.popupDetails,
                    this.popupDetails_Verified,
                    this.popupAlreadyLogin,
                    this.popupUnauthorized,
                    this.popupIncompleteForms,
                    this.Loading_activity
                }
            };
        }

        /// <summary>
        /// Popup overlay holding a bordered frame in the middle of the page.
        /// </summary>
        /// <param name="frameContent"></param>
        /// <returns></returns>
        private static ContentView CreatePopup(View frameContent)
        {
            // The 40-unit padding keeps the bordered frame clear of the screen edges, and the
            // centred StackLayout sizes the frame to its content.
            var popup = new ContentView
            {
                BackgroundColor = OverlayColor,
                Padding = new Thickness(40, 40),
                IsVisible = false,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Children =
                    {
                        new Frame
                        {
                            BorderColor = ThemeColor,
                            Padding = new Thickness(2),
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Content = frameContent
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(popup, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popup, AbsoluteLayoutFlags.All);
            return popup;
        }

        /// <summary>
        /// Returns a new white vertical stack on each call; callers add children in the order they
        /// should appear.
        /// </summary>
        private static StackLayout CreatePopupBody()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Spacing = 8,
                Padding = new Thickness(6)
            };
        }

        /// <summary>
        /// Popup headings take the caller's font size, here the platform default label size, so
        /// they scale with the device.
        /// </summary>
        private static Label CreatePopupTitle(string text, double fontSize)
        {
            return new Label
            {
                Text = text,
                TextColor = ThemeColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = fontSize
            };
        }

        /// <summary>
        /// Draws a 2-unit-high accent rule that separates popup sections.
        /// </summary>
        private static BoxView CreateDivider()
        {
            return new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = ThemeColor,
                WidthRequest = 1000,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// Subscribes the handler before returning the button. Buttons built inline, such as the
        /// popups' Exit and Continue buttons, are never stored yet still raise their handlers.
        /// </summary>
        private static Button CreatePopupButton(string text, Color backgroundColor, Color textColor, EventHandler clicked)
        {
            var button = new Button
            {
                BackgroundColor = backgroundColor,
                TextColor = textColor,
                FontAttributes = FontAttributes.Bold,
                Text = text,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            button.Clicked += clicked;
            return button;
        }

        private static Label CreateDetailCaption(string text, double fontSize)
        {
            return new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Black,
                FontSize = fontSize
            };
        }

        /// <summary>
        /// Creates a value label with empty text. The four confirm-popup values are kept in fields
        /// so that their text can be set once details are known.
        /// </summary>
        private static Label CreateDetailValue(double fontSize)
        {
            return new Label
            {
                Text = "",
                HorizontalOptions = LayoutOptions.Fill,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = fontSize
            };
        }

        /// <summary>
        /// Hides the resend OTP option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HideResendOTP(object sender, EventArgs e)
        {
            // Uses the EventHandler signature so it can be attached directly to an event.
            this.Stack_ResendOTP.IsVisible = false;
        }

        /// <summary>
        /// Shows or hides the loading overlay.
        /// </summary>
        /// <param name="isVisible"></param>
        void SyncingActivity(bool isVisible)
        {
            // The overlay is the Grid's last child, so while visible it also blocks taps on any
            // open popup.
            this.Loading_activity.IsVisible = isVisible;
        }

        /// <summary>
        /// Returns whether the button is enabled.
        /// </summary>
        /// <param name="isEnabled"><c>true</c> if the button is enabled; returned unchanged.</param>
        /// <returns></returns>
        private bool BtnStatus(bool isEnabled)
        {
            // Returns its argument unchanged: true gives true, false gives false.
            if (isEnabled == true)
                return true;
            return false;
        }
    }
}
