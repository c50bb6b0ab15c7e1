/*
 * Builds the demo-mode patient details form entirely in code. Its fields keep the controls that
 * the attached event handlers read and toggle, so InitializeComponent must run before any of them
 * is used. The page content is a single-cell grid that holds the scrolling form plus three
 * overlays, and all three start hidden.
 */
using System;
using Xamarin.Forms;

namespace TorroTo.demo_mode {
    public partial class PersonDetails : ContentPage {
        private StackLayout Custom_Navigation;
        private Label Lbl_Header;
        private ScrollView Scroll_View;
        private Label Lbl_FormID;
        private Label Lbl_Lock;
        private Entry Entry_Name;
        private Entry Entry_Mobile_Phone;
        private Button GetOTPBtn;
        private StackLayout StackConfirmOTP;
        private Entry Entry_OTP;
        private Button ConfirmOTPBtn;
        private Button SkipOTPBtn;
        /// <summary>
        /// Starts hidden and holds the father's name, address, nationality, gender and age inputs.
        /// </summary>
        private StackLayout Stack_WhenConfiormOTP;
        private Entry Entry_F_Name;
        private Label Btn_ChangeState;
        private Picker Picker_State;
        private Picker Picker_District;
        private Editor Entry_address;
        private Entry Entry_PINCode;
        private Picker Picker_Country;
        private Picker Picker_Gender;
        private Entry Entry_Age;
        private Picker Picker_AgeIn;
        private Label Lbl_Location;
        private Button Next_Btn;
        private ContentView Loading_activity;
        private Label Lbl_PleaseWait;
        private ContentView popupDetails;
        private Label Popup_Lbl_SampleID;
        private Label Popup_Lbl_Name;
        private Label Popup_Lbl_Mobile;
        private Button PopupUpdateResultBtn;
        private ContentView popupI_am_authorized;
        private Button Btn_Auth_Cancel;
        private Button Btn_Auth_Accept;

        /// <summary>
        /// The overlays are added to the root grid after mainStack, so when made visible they draw
        /// above the form.
        /// </summary>
        private void InitializeComponent() {
            Color themeBlue = Color.FromRgb(0, 133, 178);
            Color lightGrey = Color.FromRgb(245, 245, 245);
            Color overlayGrey = Color.FromRgba(128, 128, 128, 192);
            double defaultLabelSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));

            BoxView CreateLine() {
                return new BoxView {
                    HeightRequest = 2.0,
                    BackgroundColor = themeBlue,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
            }

            Label CreateFieldLabel(string text) {
                return new Label {
                    Text = text,
                    FontSize = defaultLabelSize,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
            }

            this.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            this.IconImageSource = "More.png";
            this.BackgroundColor = Color.White;

            // Title bar
            this.Lbl_Header = new Label {
                Text = "RT-PCR Test of India",
                TextColor = Color.Black,
                FontSize = 14.0,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            this.Custom_Navigation = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Children = {
                    new Image {
                        Source = "Govt_ico.png",
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    },
                    new StackLayout {
                        BackgroundColor = Color.Transparent,
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0.0,
                        Children = { this.Lbl_Header }
                    }
                }
            };
            NavigationPage.SetTitleView(this, this.Custom_Navigation);

            ToolbarItem syncItem = new ToolbarItem {
                IconImageSource = "Refresh_icow.png",
                Text = "Sync"
            };
            syncItem.Clicked += this.Btn_Sync_Clicked;
            this.ToolbarItems.Add(syncItem);

            // Form header
            this.Lbl_FormID = new Label {
                Text = "",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = themeBlue
            };

            Label sectionLabel = new Label {
                Text = "A.1 Test Initiation Details \nPatient Details",
                FontAttributes = FontAttributes.Bold,
                FontSize = defaultLabelSize,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };

            TapGestureRecognizer selectiveEditTap = new TapGestureRecognizer();
            selectiveEditTap.Tapped += this.TapGestureRecognizer_Tapped;
            Span selectiveEditSpan = new Span {
                Text = "Selective edit!",
                TextDecorations = TextDecorations.Underline,
                TextColor = Color.Blue
            };
            selectiveEditSpan.GestureRecognizers.Add(selectiveEditTap);

            this.Lbl_Lock = new Label {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = themeBlue,
                FormattedText = new FormattedString {
                    Spans = {
                        new Span { Text = "Repeat Test - Preview / " },
                        selectiveEditSpan
                    }
                }
            };

            // Name and mobile
            this.Entry_Name = new Entry {
                Placeholder = "Enter Patient Name",
                IsTextPredictionEnabled = false,
                MaxLength = 50
            };

            this.Entry_Mobile_Phone = new Entry {
                Placeholder = "Do Not prefix 0",
                MaxLength = 10,
                Keyboard = Keyboard.Telephone,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(this.Entry_Mobile_Phone, 8);
            Grid.SetColumn(this.Entry_Mobile_Phone, 1);

            this.GetOTPBtn = new Button {
                Text = "Get OTP",
                TextColor = Color.Black,
                BackgroundColor = Color.Silver,
                WidthRequest = 150.0
            };
            this.GetOTPBtn.Clicked += this.GetOTPBtn_Clicked;

            StackLayout mobileStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { this.Entry_Mobile_Phone, this.GetOTPBtn }
            };

            // OTP confirmation
            this.Entry_OTP = new Entry {
                Placeholder = "_ _ _ _ _ _",
                MaxLength = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Telephone
            };

            this.ConfirmOTPBtn = new Button {
                Text = "Confirm OTP",
                TextColor = Color.Black,
                BackgroundColor = Color.Silver,
                WidthRequest = 150.0
            };
            this.ConfirmOTPBtn.Clicked += this.ConfirmOTPBtn_Clicked;

            this.SkipOTPBtn = new Button {
                Text = "Skip OTP",
                TextColor = Color.White,
                BackgroundColor = Color.Green,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            this.SkipOTPBtn.Clicked += this.SkipOTPBtn_Clicked;

            this.StackConfirmOTP = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Children = {
                    new StackLayout {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { this.Entry_OTP, this.ConfirmOTPBtn }
                    },
                    this.SkipOTPBtn
                }
            };

            // Details shown after OTP
            this.Entry_F_Name = new Entry {
                Placeholder = "Enter Father's Name",
                IsTextPredictionEnabled = false,
                MaxLength = 50
            };

            TapGestureRecognizer changeStateTap = new TapGestureRecognizer();
            changeStateTap.Tapped += this.Btn_ChangeState_Clicked;
            this.Btn_ChangeState = new Label {
                Text = "🖋  Change",
                Padding = new Thickness(3.0, 2.0, 10.0, 2.0),
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = themeBlue,
                TextColor = Color.White
            };
            this.Btn_ChangeState.GestureRecognizers.Add(changeStateTap);

            StackLayout stateHeaderStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = {
                    new Label {
                        Text = "State *",
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.Black,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    },
                    this.Btn_ChangeState
                }
            };

            this.Picker_State = new Picker {
                Title = "Select State/UT"
            };
            this.Picker_State.SelectedIndexChanged += this.Picker_State_SelectedIndexChanged;
            this.Picker_State.IsEnabled = false;

            this.Picker_District = new Picker {
                Title = "Select District"
            };

            this.Entry_address = new Editor {
                Placeholder = "Enter Patient Address",
                AutoSize = EditorAutoSizeOption.TextChanges,
                IsTextPredictionEnabled = false,
                MaxLength = 250
            };

            this.Entry_PINCode = new Entry {
                Placeholder = "Pin Code",
                MaxLength = 6,
                Keyboard = Keyboard.Telephone
            };

            // Nationality and gender
            Label nationalityLabel = CreateFieldLabel("Nationality *");
            nationalityLabel.HorizontalTextAlignment = TextAlignment.Start;

            this.Picker_Country = new Picker {
                Title = "Select Country"
            };
            this.Picker_Country.SelectedIndexChanged += this.Picker_Country_SelectedIndexChanged;
            this.Picker_Country.IsVisible = true;
            this.Picker_Country.HorizontalOptions = LayoutOptions.FillAndExpand;

            this.Picker_Gender = new Picker {
                Title = "Gender",
                ItemsSource = new string[] { "Male", "Female", "Transgender" }
            };

            Grid nationalityGenderGrid = new Grid {
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            nationalityGenderGrid.Children.Add(nationalityLabel, 1, 0);
            nationalityGenderGrid.Children.Add(CreateFieldLabel("Gender *"), 0, 0);
            nationalityGenderGrid.Children.Add(this.Picker_Country, 1, 1);
            nationalityGenderGrid.Children.Add(this.Picker_Gender, 0, 1);

            // Age
            Label ageLabel = CreateFieldLabel("Age *");
            ageLabel.HorizontalTextAlignment = TextAlignment.Start;

            this.Entry_Age = new Entry {
                Placeholder = "Age",
                MaxLength = 3,
                Keyboard = Keyboard.Numeric
            };
            this.Entry_Age.TextChanged += this.Entry_Age_TextChanged;

            Label ageInLabel = CreateFieldLabel(" In ");
            ageInLabel.HorizontalTextAlignment = TextAlignment.Start;

            this.Picker_AgeIn = new Picker {
                Title = "Age In"
            };
            this.Picker_AgeIn.SelectedIndexChanged += this.Picker_AgeIn_SelectedIndexChanged;
            this.Picker_AgeIn.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.Picker_AgeIn.ItemsSource = new string[] { "Years", "Months", "Days" };
            this.Picker_AgeIn.SelectedIndex = 0;

            StackLayout ageStack = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { ageLabel, this.Entry_Age, ageInLabel, this.Picker_AgeIn }
            };

            this.Stack_WhenConfiormOTP = new StackLayout {
                IsVisible = false,
                Orientation = StackOrientation.Vertical,
                Children = {
                    CreateFieldLabel("Father's Name"),
                    this.Entry_F_Name,
                    CreateLine(),
                    new Label {
                        Text = "Person's present address",
                        TextColor = Color.Black,
                        HorizontalTextAlignment = TextAlignment.Center,
                        BackgroundColor = lightGrey,
                        Padding = new Thickness(2.0)
                    },
                    CreateLine(),
                    stateHeaderStack,
                    this.Picker_State,
                    new Label {
                        Text = "District *",
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.Black
                    },
                    this.Picker_District,
                    CreateFieldLabel("Present patient address: *"),
                    this.Entry_address,
                    CreateFieldLabel("Pin Code: *"),
                    this.Entry_PINCode,
                    nationalityGenderGrid,
                    ageStack
                }
            };

            this.Scroll_View = new ScrollView {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout {
                    Orientation = StackOrientation.Vertical,
                    Children = {
                        CreateLine(),
                        this.Lbl_FormID,
                        CreateLine(),
                        sectionLabel,
                        this.Lbl_Lock,
                        CreateLine(),
                        CreateFieldLabel("Name *"),
                        this.Entry_Name,
                        CreateFieldLabel("Mobile Number *"),
                        mobileStack,
                        this.StackConfirmOTP,
                        this.Stack_WhenConfiormOTP
                    }
                }
            };

            // Bottom bar
            this.Lbl_Location = new Label {
                Text = "📍",
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = lightGrey,
                Padding = new Thickness(2.0)
            };

            Button cancelButton = new Button {
                Text = "❌ Cancel",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.Clicked += this.Button_Clicked;

            this.Next_Btn = new Button {
                Text = "Next >",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = themeBlue,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            this.Next_Btn.Clicked += this.Next_Btn_Clicked;

            StackLayout mainStack = new StackLayout {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(3.0),
                Children = {
                    new Label {
                        Text = "-- DEMO MODE --",
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        TextColor = Color.Red
                    },
                    this.Scroll_View,
                    CreateLine(),
                    this.Lbl_Location,
                    CreateLine(),
                    new StackLayout {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { cancelButton, this.Next_Btn }
                    }
                }
            };

            // Loading overlay
            this.Lbl_PleaseWait = new Label {
                Text = "Please Wait ...",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 600.0,
                VerticalTextAlignment = TextAlignment.Center
            };

            this.Loading_activity = new ContentView {
                BackgroundColor = overlayGrey,
                Padding = new Thickness(20.0, 20.0),
                IsVisible = false,
                Content = new StackLayout {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = {
                        new Frame {
                            BackgroundColor = Color.White,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Content = new StackLayout {
                                Orientation = StackOrientation.Horizontal,
                                Margin = new Thickness(6.0),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                Children = {
                                    new ActivityIndicator {
                                        IsVisible = true,
                                        IsRunning = true,
                                        Margin = new Thickness(5.0)
                                    },
                                    this.Lbl_PleaseWait
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(this.Loading_activity, new Rectangle(0.0, 0.0, 1.0, 1.0));
            AbsoluteLayout.SetLayoutFlags(this.Loading_activity, AbsoluteLayoutFlags.All);

            // Details popup
            this.Popup_Lbl_SampleID = new Label {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            this.Popup_Lbl_Name = new Label {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            this.Popup_Lbl_Mobile = new Label {
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };

            this.PopupUpdateResultBtn = new Button {
                BackgroundColor = themeBlue,
                TextColor = Color.White
            };
            this.PopupUpdateResultBtn.Clicked += this.PopupUpdateResultBtn_Clicked;
            this.PopupUpdateResultBtn.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.PopupUpdateResultBtn.Text = "✔ Continue";

            this.popupDetails = new ContentView {
                BackgroundColor = overlayGrey,
                Padding = new Thickness(20.0, 20.0),
                IsVisible = false,
                Content = new StackLayout {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = {
                        new Frame {
                            BorderColor = themeBlue,
                            Padding = new Thickness(2.0),
                            Content = new StackLayout {
                                Orientation = StackOrientation.Vertical,
                                BackgroundColor = Color.White,
                                Spacing = 8.0,
                                Padding = new Thickness(6.0),
                                Children = {
                                    new ScrollView {
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Content = new StackLayout {
                                            Orientation = StackOrientation.Vertical,
                                            Children = {
                                                new Image {
                                                    Source = "Logo_ico.png",
                                                    HeightRequest = 50.0,
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand
                                                },
                                                new Label {
                                                    Text = "Please send the following details to lab in the format given below. If the labs do not receive this, they will not be able to enter information on the portal.",
                                                    HorizontalTextAlignment = TextAlignment.Center,
                                                    TextColor = Color.White,
                                                    BackgroundColor = Color.OrangeRed,
                                                    FontAttributes = FontAttributes.Bold
                                                },
                                                new Label {
                                                    Text = "BRARODEX ID",
                                                    TextColor = Color.Black
                                                },
                                                this.Popup_Lbl_SampleID,
                                                new Label {
                                                    Text = "Patient Name",
                                                    TextColor = Color.Black
                                                },
                                                this.Popup_Lbl_Name,
                                                new Label {
                                                    Text = "Mobile Number",
                                                    TextColor = Color.Black
                                                },
                                                this.Popup_Lbl_Mobile,
                                                new Image {
                                                    Source = "Popupimage_mini_ico.png",
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand
                                                }
                                            }
                                        }
                                    },
                                    new StackLayout {
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Children = { this.PopupUpdateResultBtn }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(this.popupDetails, new Rectangle(0.0, 0.0, 1.0, 1.0));
            AbsoluteLayout.SetLayoutFlags(this.popupDetails, AbsoluteLayoutFlags.All);

            // Declaration popup
            this.Btn_Auth_Cancel = new Button {
                BackgroundColor = Color.Silver,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            this.Btn_Auth_Cancel.Clicked += this.Btn_Auth_Cancel_Clicked;
            this.Btn_Auth_Cancel.Text = "Cancel";
            this.Btn_Auth_Cancel.HorizontalOptions = LayoutOptions.FillAndExpand;

            this.Btn_Auth_Accept = new Button {
                BackgroundColor = themeBlue,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            this.Btn_Auth_Accept.Clicked += this.Btn_Auth_Accept_Clicked;
            this.Btn_Auth_Accept.Text = "Accept";
            this.Btn_Auth_Accept.HorizontalOptions = LayoutOptions.FillAndExpand;

            this.popupI_am_authorized = new ContentView {
                BackgroundColor = overlayGrey,
                Padding = new Thickness(40.0, 40.0),
                IsVisible = false,
                Content = new StackLayout {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Children = {
                        new Frame {
                            BorderColor = themeBlue,
                            Padding = new Thickness(2.0),
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Content = new StackLayout {
                                Children = {
                                    new ScrollView {
                                        Content = new StackLayout {
                                            Orientation = StackOrientation.Vertical,
                                            VerticalOptions = LayoutOptions.FillAndExpand,
                                            BackgroundColor = Color.White,
                                            Spacing = 8.0,
                                            Padding = new Thickness(6.0),
                                            Children = {
                                                new Image {
                                                    Source = "Logo_ico.png",
                                                    HeightRequest = 40.0,
                                                    Margin = new Thickness(2.0)
                                                },
                                                new BoxView {
                                                    HeightRequest = 2.0,
                                                    BackgroundColor = themeBlue,
                                                    WidthRequest = 1000.0,
                                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                                },
                                                new Label {
                                                    Text = "Declaration",
                                                    TextColor = themeBlue,
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                    FontAttributes = FontAttributes.Bold,
                                                    FontSize = defaultLabelSize
                                                },
                                                new BoxView {
                                                    HeightRequest = 2.0,
                                                    BackgroundColor = themeBlue,
                                                    WidthRequest = 1000.0,
                                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                                },
                                                new Label {
                                                    Text = "I hereby inform that I am authorised to collect a biological sample along with personal data of the tested person (“patient”), voluntarily provided by him/her for the purpose of submission of the same to the laboratory through the Covid-19 Sample Collection Management System of ICMR and preparation of his/her test report by the testing laboratory.",
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                    TextColor = Color.Black,
                                                    FontSize = defaultLabelSize
                                                }
                                            }
                                        }
                                    },
                                    new StackLayout {
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Children = { this.Btn_Auth_Cancel, this.Btn_Auth_Accept }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(this.popupI_am_authorized, new Rectangle(0.0, 0.0, 1.0, 1.0));
            AbsoluteLayout.SetLayoutFlags(this.popupI_am_authorized, AbsoluteLayoutFlags.All);

            Grid rootGrid = new Grid();
            rootGrid.Children.Add(mainStack);
            rootGrid.Children.Add(this.Loading_activity);
            rootGrid.Children.Add(this.popupDetails);
            rootGrid.Children.Add(this.popupI_am_authorized);
            this.Content = rootGrid;
        }
    }
}
