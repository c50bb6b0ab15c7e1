/*
 * Defines the patient-details page's control fields, the request and response shapes exchanged
 * with the lab portal, and the loaders that fill the location pickers. LoadCountry, LoadState and
 * LoadDistrict each post a JSON body, deserialize the reply into a root type and add one name per
 * entry to the matching picker. Any exception is caught and only logged to the console. LoadState
 * reads Country_id, so that must be set before it runs. Choosing a district stores its index and
 * starts CheckConnection, which posts State_id and keeps a returned name in State_val.
 * InitializeComponent builds the whole layout in code and wires every handler, including the three
 * overlays stacked over the form in one Grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net;
using System.Globalization;
using Xamarin.Essentials;
using SQLite;


namespace TorroTo
{
    [DesignTimeVisible(false)]
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// Staff_id starts as an empty string; Stat_ID gets no initial value here.
        /// </summary>
        String Staff_id = "", Stat_ID;

        /// <summary>
        /// The control fields below are created by InitializeComponent and stay null until it runs;
        /// a loader called earlier would fail on its picker, and its catch block would only log the
        /// exception.
        /// </summary>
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
        /// Re-runs the internet check each time the platform reports a connectivity change.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            Current_connect();
        }
        /// <summary>
        /// Shows an alert only when NetworkAccess is anything other than Internet; with internet
        /// access it does nothing.
        /// </summary>
        public async void Current_connect()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                // The alert is posted to the main thread so it is shown from the UI thread
                // whichever thread raised the change.
                Device.BeginInvokeOnMainThread(() => {
                    // The message includes the number of connection profiles currently reported,
                    // for example 0 when none are active.
                    DisplayAlert("InCompleted", "Please Check Your Internet Connection \nConnection Status :" + Connectivity.ConnectionProfiles.Count() + ".", "OK");
                });
                return;
            }
        }

        // listing codes for country and state and district
        public string Country_id { get; set; }
        /// <summary>
        /// CheckConnection sends this value as STATE_ID.
        /// </summary>
        public string State_id { get; set; }

        /// <summary>
        /// CheckConnection overwrites this with the countryname of the last entry it receives.
        /// </summary>
        public string State_val { get; set; }
        /// <summary>
        /// Holds the picker's selected index as text, not an id from the server: choosing the third
        /// district stores "2".
        /// </summary>
        public string District_id { get; set; }
        /// <summary>
        /// Request body for the district and state calls, serialized as an object with a single
        /// STATE_ID property.
        /// </summary>
        public class StateSelection
        {
            public string STATE_ID { get; set; }
        }

        // List Lab_result API calls and generate results
        public class Data
        {
            /// <summary>
            /// Every property is a string, so dates and statuses arrive as text; Newtonsoft matches
            /// JSON keys to these names without regard to case.
            /// </summary>
            public string sample_barcode_number { get; set; }
            public string sample_received_date { get; set; }
            public string sample_accepted_date { get; set; }
            public string comments { get; set; }
            public string labResultStatus { get; set; }
            public string labResultStatusValue { get; set; }
            public string labCode { get; set; }
            public string unique_code_id { get; set; }
            public string uhidcode { get; set; }
            public string patientName { get; set; }
            public string mobileNumber { get; set; }
            public string result_dateandtime { get; set; }
            public string Result { get; set; }
        }

        public class Sta
        {
            public string Staff_id { get; set; }
            public string SAMPLE_BARCODE_NUMBER { get; set; }
        }

        // List State API calls and generate results
        public class get_composition_re
        {
            public string uhidcode { get; set; }
            public string satff_id { get; set; }
            public string stff_name { get; set; }
            public string selected_type { get; set; }
            public string Institution_code { get; set; }
            public string result_status { get; set; }
            public string Status { get; set; }
        }
        /// <summary>
        /// LoadState shows only Name; Id and countryId are not read here.
        /// </summary>
        public class StateList
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string countryId { get; set; }
        }

        // List District API calls and generate results
        public class DistList
        {
            /// <summary>
            /// LoadDistrict reads only DistrictName from each entry.
            /// </summary>
            public string DistrictID { get; set; }
            public string DistrictName { get; set; }
            public string stateId { get; set; }
        }
        /// <summary>
        /// LoadCountry and CheckConnection both read countryname.
        /// </summary>
        public class Countrylist
        {
            public string countryId { get; set; }
            public string countryname { get; set; }
        }
        /// <summary>
        /// Only Data is typed as a list; the other list-like keys are declared as plain strings.
        /// </summary>
        public class List_Lab_result_re
        {
            public string result { get; set; }
            public string status { get; set; }
            public string countryMasterlist { get; set; }
            public string State_Master_list { get; set; }
            public string District_list { get; set; }
            public List<Data> Data { get; set; }
            public string array { get; set; }
        }
        /// <summary>
        /// Empty handler, so selecting an item has no effect.
        /// </summary>
        private async void StudentList1_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        // Get District List from API calls and generate results
        public class DistRoot
        {
            /// <summary>
            /// LoadDistrict reads only District_list; if the reply lacks that key, the property
            /// stays null, the Count check throws into the catch block and the picker is left
            /// unchanged.
            /// </summary>
            public string result { get; set; }
            public string status { get; set; }
            public List<DistList> countryMasterlist { get; set; }
            public List<DistList> District_list { get; set; }
        }
        /// <summary>
        /// Posts the given state id and appends each district name in reply order; the picker is
        /// not cleared first, unlike LoadCountry and LoadState, so repeated calls add to the
        /// existing items.
        /// </summary>
        public async void LoadDistrict(string stat_id)
        {
            try
            {
                StateSelection stateSelection = new StateSelection();
                stateSelection.STATE_ID = stat_id;
                // A new HttpClient is created for every call.
                var client = new HttpClient();
                var uri = new Uri("http://lab-portal.example/api_district");
                var json = JsonConvert.SerializeObject(stateSelection);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                Console.WriteLine("API-Call(LoadDistrict) >> ");
                var response = await client.PostAsync(uri, content);
                Console.WriteLine("response >> " + response.StatusCode);
                // Any status other than 200 is only logged, and the picker keeps its previous
                // items.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // The body is read by blocking on .Result after the awaited post.
                    string return_result = response.Content.ReadAsStringAsync().Result;
                    var root = JsonConvert.DeserializeObject<DistRoot>(return_result);
                    var districts = root.District_list;
                    if (districts.Count != 0)
                    {
                        foreach (var c in districts)
                        {
                            Picker_District.Items.Add(c.DistrictName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed API-Call(LoadDistrict) >> " + ex.ToString());
            }
        }

        // Get Country List from API calls and generate results
        public class CountryRoot
        {
            /// <summary>
            /// CheckConnection also deserializes its reply into this type and reads
            /// countryMasterlist.
            /// </summary>
            public string result { get; set; }
            public string status { get; set; }
            public List<Countrylist> countryMasterlist { get; set; }
            public List<Countrylist> State_Master_list { get; set; }
        }
        /// <summary>
        /// Clears Picker_Country so that reloading does not duplicate entries, then adds each
        /// countryname from countryMasterlist in reply order, so picker indexes follow the server's
        /// order.
        /// </summary>
        public async void LoadCountry()
        {
            try
            {
                Picker_Country.Items.Clear();
                var client = new HttpClient();
                var uri = new Uri("http://lab-portal.example/api_country");
                var json = JsonConvert.SerializeObject("");
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                Console.WriteLine("API-Call(LoadCountry) >> ");
                var response = await client.PostAsync(uri, content);
                Console.WriteLine("response >> " + response.StatusCode);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string return_result = response.Content.ReadAsStringAsync().Result;

                    var root = JsonConvert.DeserializeObject<CountryRoot>(return_result);
                    var countries = root.countryMasterlist;
                    if (countries.Count != 0)
                    {
                        foreach (var c in countries)
                        {
                            Picker_Country.Items.Add(c.countryname);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed API-Call(LoadCountry); >> " + ex.ToString());
            }
        }

        // Get State List from API calls and generate results
        public class StateRoot
        {
            public string result { get; set; }
            public string status { get; set; }
            public List<StateList> countryMasterlist { get; set; }
            public List<StateList> State_Master_list { get; set; }
            public List<StateList> District_list { get; set; }
        }
        /// <summary>
        /// Replaces the state list for the current Country_id with the Name of each entry in
        /// State_Master_list.
        /// </summary>
        public async void LoadState()
        {
            try
            {
                Picker_State.Items.Clear();
                var client = new HttpClient();
                var uri = new Uri("http://lab-portal.example/api_states");
                // The body is a bare JSON number: a Country_id of "5" posts 5. A null Country_id
                // converts to 0, and non-numeric text throws a FormatException, which the catch
                // block logs.
                var json = JsonConvert.SerializeObject(Convert.ToInt32(Country_id));
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                Console.WriteLine("API-Call(LoadState) >> ");
                var response = await client.PostAsync(uri, content);
                Console.WriteLine("response >> " + response.StatusCode);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string return_result = response.Content.ReadAsStringAsync().Result;
                    var root = JsonConvert.DeserializeObject<StateRoot>(return_result);
                    var states = root.State_Master_list;
                    if (states.Count != 0)
                    {
                        foreach (var c in states)
                        {
                            Picker_State.Items.Add(c.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed API-Call(LoadState) >> " + ex.ToString());
            }
        }

        // District selected option in picker
        private async void Picker_District_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 when no district is chosen.
            if (Picker_District.SelectedIndex == -1)
            {
                Console.WriteLine("No district selected");
            }
            else
            {
                District_id = Picker_District.SelectedIndex.ToString();
                // Started without await, so the handler returns at once; CheckConnection catches
                // its own exceptions.
                CheckConnection();
            }
        }

        // State id select API call and generate results
        private async Task CheckConnection()
        {
            // Posts State_id and sets State_val from the reply's countryMasterlist; with an empty
            // list State_val keeps its previous value.
            try
            {
                StateSelection stateSelection = new StateSelection();
                stateSelection.STATE_ID = State_id;
                var client = new HttpClient();
                var uri = new Uri("http://lab-portal.example/api_state");
                var json = JsonConvert.SerializeObject(stateSelection);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                Console.WriteLine("API-Call(CheckConnection) >> ");
                var response = await client.PostAsync(uri, content);
                Console.WriteLine("response >> " + response.StatusCode);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string return_result = response.Content.ReadAsStringAsync().Result;
                    var root = JsonConvert.DeserializeObject<CountryRoot>(return_result);
                    var countries = root.countryMasterlist;
                    if (countries.Count != 0)
                    {
                        foreach (var c in countries)
                        {
                            // Each pass overwrites State_val, so the last entry wins: for entries
                            // A then B, State_val ends as B.
                            State_val = c.countryname;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed API-Call(StateList) >> " + ex.ToString());
            }
        }

        // Get OTP call API and verify status
        public class GET_OTP_REQ
        {
            /// <summary>
            /// Type is the only non-string field of the OTP request.
            /// </summary>
            public string mobileNumber { get; set; }
            public string otp { get; set; }
            public int Type { get; set; }
        }
        public class OTP_DATA
        {
            /// <summary>
            /// Both Status and Msg are kept as strings.
            /// </summary>
            public string Status { get; set; }
            public string Msg { get; set; }
        }
        /// <summary>
        /// Empty handler; typing into the search bar changes nothing.
        /// </summary>
        async void SearchBar_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
        }

        // Search bar generation
        public class StateGroups : List<StateList>
        {
            /// <summary>
            /// Passing states to the base List constructor copies its entries, so later changes to
            /// the caller's list do not appear in the group.
            /// </summary>
            public StateGroups(string name, List<StateList> states) : base(states)
            {
                Name = name;
            }
            /// <summary>
            /// The private setter means Name can be set only when the group is constructed.
            /// </summary>
            public string Name { get; private set; }
        }
        /// <summary>
        /// Removes every character except digits and dots: "Age 2.5 yrs" becomes "2.5". All dots
        /// are kept, so "1.2.3" comes back unchanged. A null argument makes Regex.Replace throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetNumbersFromString(string valueString)
        {
            string ReturnValue = "";
            ReturnValue = System.Text.RegularExpressions.Regex.Replace(valueString, @"[^0-9\.]", "");
            return ReturnValue;
        }

        // Page layout
        private void InitializeComponent()
        {
            Color accentColor = Color.FromRgb(0, 133, 178);
            Color overlayColor = Color.FromRgba(128, 128, 128, 192);
            Color bandColor = Color.FromRgb(245, 245, 245);
            double defaultFontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));

            BoxView Rule() => new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = accentColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Label FieldLabel(string text) => new Label
            {
                Text = text,
                FontSize = defaultFontSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            IconImageSource = "More.png";
            BackgroundColor = Color.White;

            // Title bar
            Lbl_Header = new Label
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
            Custom_Navigation = new StackLayout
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
                        Children = { Lbl_Header }
                    }
                }
            };
            NavigationPage.SetTitleView(this, Custom_Navigation);

            var syncItem = new ToolbarItem { IconImageSource = "Refresh_icow.png", Text = "Sync" };
            syncItem.Clicked += Btn_Sync_Clicked;
            ToolbarItems.Add(syncItem);

            // Patient details form
            Lbl_FormID = new Label
            {
                Text = "",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = accentColor
            };
            var formTitle = new Label
            {
                Text = "A.1 Test Initiation Details \nPatient Details",
                FontAttributes = FontAttributes.Bold,
                FontSize = defaultFontSize,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };

            var selectiveEditSpan = new Span { Text = "Selective edit!", TextDecorations = TextDecorations.Underline, TextColor = Color.Blue };
            var selectiveEditTap = new TapGestureRecognizer();
            selectiveEditTap.Tapped += TapGestureRecognizer_Tapped;
            selectiveEditSpan.GestureRecognizers.Add(selectiveEditTap);
            Lbl_Lock = new Label
            {
                IsVisible = false,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = defaultFontSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = accentColor,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "Repeat Test - Preview / " },
                        selectiveEditSpan
                    }
                }
            };

            Entry_Name = new Entry { Placeholder = "Enter Patient Name", IsTextPredictionEnabled = false, MaxLength = 50 };

            Entry_Mobile_Phone = new Entry
            {
                Placeholder = "Do Not prefix 0",
                MaxLength = 10,
                Keyboard = Keyboard.Telephone,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(Entry_Mobile_Phone, 8);
            Grid.SetColumn(Entry_Mobile_Phone, 1);
            GetOTPBtn = new Button { Text = "Get OTP", TextColor = Color.Black, BackgroundColor = Color.Silver, WidthRequest = 150 };
            GetOTPBtn.Clicked += GetOTPBtn_Clicked;

            Entry_OTP = new Entry
            {
                Placeholder = "_ _ _ _ _ _",
                MaxLength = 6,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Telephone
            };
            ConfirmOTPBtn = new Button { Text = "Confirm OTP", TextColor = Color.Black, BackgroundColor = Color.Silver, WidthRequest = 150 };
            ConfirmOTPBtn.Clicked += ConfirmOTPBtn_Clicked;
            SkipOTPBtn = new Button { Text = "Skip OTP", TextColor = Color.White, BackgroundColor = Color.Green, HorizontalOptions = LayoutOptions.FillAndExpand };
            SkipOTPBtn.Clicked += SkipOTPBtn_Clicked;
            StackConfirmOTP = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { Entry_OTP, ConfirmOTPBtn }
                    },
                    SkipOTPBtn
                }
            };

            Entry_F_Name = new Entry { Placeholder = "Enter Father's Name", IsTextPredictionEnabled = false, MaxLength = 50 };

            Btn_ChangeState = new Label
            {
                Text = "🖋  Change",
                Padding = new Thickness(3, 2, 10, 2),
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = accentColor,
                TextColor = Color.White
            };
            var changeStateTap = new TapGestureRecognizer();
            changeStateTap.Tapped += Btn_ChangeState_Clicked;
            Btn_ChangeState.GestureRecognizers.Add(changeStateTap);

            Picker_State = new Picker { Title = "Select State/UT", IsEnabled = false };
            Picker_State.SelectedIndexChanged += Picker_State_SelectedIndexChanged;
            Picker_District = new Picker { Title = "Select District" };

            Entry_address = new Editor
            {
                Placeholder = "Enter Patient Address",
                AutoSize = EditorAutoSizeOption.TextChanges,
                IsTextPredictionEnabled = false,
                MaxLength = 250
            };
            Entry_PINCode = new Entry { Placeholder = "Pin Code", MaxLength = 6, Keyboard = Keyboard.Telephone };

            var nationalityLabel = FieldLabel("Nationality *");
            nationalityLabel.HorizontalTextAlignment = TextAlignment.Start;
            Picker_Country = new Picker { Title = "Select Country", IsVisible = true, HorizontalOptions = LayoutOptions.FillAndExpand };
            Picker_Country.SelectedIndexChanged += Picker_Country_SelectedIndexChanged;
            Picker_Gender = new Picker { Title = "Gender", ItemsSource = new[] { "Male", "Female", "Transgender" } };
            var nationalityGenderGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            nationalityGenderGrid.Children.Add(nationalityLabel, 1, 0);
            nationalityGenderGrid.Children.Add(FieldLabel("Gender *"), 0, 0);
            nationalityGenderGrid.Children.Add(Picker_Country, 1, 1);
            nationalityGenderGrid.Children.Add(Picker_Gender, 0, 1);

            var ageLabel = FieldLabel("Age *");
            ageLabel.HorizontalTextAlignment = TextAlignment.Start;
            Entry_Age = new Entry { Placeholder = "Age", MaxLength = 3, Keyboard = Keyboard.Numeric };
            Entry_Age.TextChanged += Entry_Age_TextChanged;
            var ageInLabel = FieldLabel(" In ");
            ageInLabel.HorizontalTextAlignment = TextAlignment.Start;
            Picker_AgeIn = new Picker
            {
                Title = "Age In",
                SelectedIndex = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemsSource = new[] { "Years", "Months", "Days" }
            };
            Picker_AgeIn.SelectedIndexChanged += Picker_AgeIn_SelectedIndexChanged;

            Stack_WhenConfiormOTP = new StackLayout
            {
                IsVisible = false,
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    FieldLabel("Father's Name"),
                    Entry_F_Name,
                    Rule(),
                    new Label
                    {
                        Text = "Person's present address",
                        TextColor = Color.Black,
                        HorizontalTextAlignment = TextAlignment.Center,
                        BackgroundColor = bandColor,
                        Padding = new Thickness(2)
                    },
                    Rule(),
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            new Label
                            {
                                Text = "State *",
                                FontAttributes = FontAttributes.Bold,
                                TextColor = Color.Black,
                                HorizontalOptions = LayoutOptions.FillAndExpand
                            },
                            Btn_ChangeState
                        }
                    },
                    Picker_State,
                    new Label { Text = "District *", FontAttributes = FontAttributes.Bold, TextColor = Color.Black },
                    Picker_District,
                    FieldLabel("Present patient address: *"),
                    Entry_address,
                    FieldLabel("Pin Code: *"),
                    Entry_PINCode,
                    nationalityGenderGrid,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { ageLabel, Entry_Age, ageInLabel, Picker_AgeIn }
                    }
                }
            };

            Scroll_View = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        Rule(),
                        Lbl_FormID,
                        Rule(),
                        formTitle,
                        Lbl_Lock,
                        Rule(),
                        FieldLabel("Name *"),
                        Entry_Name,
                        FieldLabel("Mobile Number *"),
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { Entry_Mobile_Phone, GetOTPBtn }
                        },
                        StackConfirmOTP,
                        Stack_WhenConfiormOTP
                    }
                }
            };

            Lbl_Location = new Label
            {
                Text = "📍",
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = bandColor,
                Padding = new Thickness(2)
            };
            var cancelButton = new Button
            {
                Text = "❌ Cancel",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            cancelButton.Clicked += Button_Clicked;
            Next_Btn = new Button
            {
                Text = "Next >",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = accentColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Next_Btn.Clicked += Next_Btn_Clicked;

            var formStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(3),
                Children =
                {
                    Scroll_View,
                    Rule(),
                    Lbl_Location,
                    Rule(),
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { cancelButton, Next_Btn }
                    }
                }
            };

            // Loading overlay
            Lbl_PleaseWait = new Label
            {
                Text = "Please Wait ...",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 600,
                VerticalTextAlignment = TextAlignment.Center
            };
            Loading_activity = new ContentView
            {
                BackgroundColor = overlayColor,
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
                                    Lbl_PleaseWait
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(Loading_activity, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(Loading_activity, AbsoluteLayoutFlags.All);

            // Details confirmation popup
            Popup_Lbl_SampleID = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold };
            Popup_Lbl_Name = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold };
            Popup_Lbl_Mobile = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold };
            PopupUpdateResultBtn = new Button
            {
                BackgroundColor = accentColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "✔ Continue"
            };
            PopupUpdateResultBtn.Clicked += PopupUpdateResultBtn_Clicked;
            popupDetails = new ContentView
            {
                BackgroundColor = overlayColor,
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
                            BorderColor = accentColor,
                            Padding = new Thickness(2),
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                BackgroundColor = Color.White,
                                Spacing = 8,
                                Padding = new Thickness(6),
                                Children =
                                {
                                    new ScrollView
                                    {
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Content = new StackLayout
                                        {
                                            Orientation = StackOrientation.Vertical,
                                            Children =
                                            {
                                                new Image { Source = "Logo_ico.png", HeightRequest = 50, HorizontalOptions = LayoutOptions.CenterAndExpand },
                                                new Label
                                                {
                                                    Text = "Please send the following details to lab in the format given below. If the labs do not receive this, they will not be able to enter information on the portal.",
                                                    HorizontalTextAlignment = TextAlignment.Center,
                                                    TextColor = Color.White,
                                                    BackgroundColor = Color.OrangeRed,
                                                    FontAttributes = FontAttributes.Bold
                                                },
                                                new Label { Text = "BRARODEX ID", TextColor = Color.Black },
                                                Popup_Lbl_SampleID,
                                                new Label { Text = "Patient Name", TextColor = Color.Black },
                                                Popup_Lbl_Name,
                                                new Label { Text = "Mobile Number", TextColor = Color.Black },
                                                Popup_Lbl_Mobile,
                                                new Image { Source = "Popupimage_mini_ico.png", HorizontalOptions = LayoutOptions.CenterAndExpand }
                                            }
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Children = { PopupUpdateResultBtn }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(popupDetails, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupDetails, AbsoluteLayoutFlags.All);

            // Declaration popup
            Btn_Auth_Cancel = new Button
            {
                BackgroundColor = Color.Silver,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                Text = "Cancel",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Btn_Auth_Cancel.Clicked += Btn_Auth_Cancel_Clicked;
            Btn_Auth_Accept = new Button
            {
                BackgroundColor = accentColor,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                Text = "Accept",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Btn_Auth_Accept.Clicked += Btn_Auth_Accept_Clicked;
            popupI_am_authorized = new ContentView
            {
                BackgroundColor = overlayColor,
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
                            BorderColor = accentColor,
                            Padding = new Thickness(2),
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Content = new StackLayout
                            {
                                Children =
                                {
                                    new ScrollView
                                    {
                                        Content = new StackLayout
                                        {
                                            Orientation = StackOrientation.Vertical,
                                            VerticalOptions = LayoutOptions.FillAndExpand,
                                            BackgroundColor = Color.White,
                                            Spacing = 8,
                                            Padding = new Thickness(6),
                                            Children =
                                            {
                                                new Image { Source = "Logo_ico.png", HeightRequest = 40, Margin = new Thickness(2) },
                                                new BoxView
                                                {
                                                    HeightRequest = 2,
                                                    BackgroundColor = accentColor,
                                                    WidthRequest = 1000,
                                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                                },
                                                new Label
                                                {
                                                    Text = "Declaration",
                                                    TextColor = accentColor,
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                    FontAttributes = FontAttributes.Bold,
                                                    FontSize = defaultFontSize
                                                },
                                                new BoxView
                                                {
                                                    HeightRequest = 2,
                                                    BackgroundColor = accentColor,
                                                    WidthRequest = 1000,
                                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                                },
                                                new Label
                                                {
                                                    Text = "I hereby inform that I am authorised to collect a biological sample along with personal data of the tested person (“patient”), voluntarily provided by him/her for the purpose of submission of the same to the laboratory through the Covid-19 Sample Collection Management System of ICMR and preparation of his/her test report by the testing laboratory.",
                                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                                    TextColor = Color.Black,
                                                    FontSize = defaultFontSize
                                                }
                                            }
                                        }
                                    },
                                    new StackLayout
                                    {
                                        Orientation = StackOrientation.Horizontal,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Children = { Btn_Auth_Cancel, Btn_Auth_Accept }
                                    }
                                }
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(popupI_am_authorized, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupI_am_authorized, AbsoluteLayoutFlags.All);

            Content = new Grid
            {
                Children = { formStack, Loading_activity, popupDetails, popupI_am_authorized }
            };
        }
    }
}
