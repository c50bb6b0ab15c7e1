/*
 * Builds this page's whole view tree in code and wires its controls to the page's event handlers.
 * A scrolling form holds the hospitalisation, test-type, rapid antigen and lab sections, followed
 * by a location label and Cancel/Next buttons. Four popups and two loading panels are stacked over
 * the form. Each of them starts hidden and is toggled through the stored fields.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Essentials;
using SQLite;

namespace TorroTo
{
    public partial class hospitalisationDetails : ContentPage
    {
        private StackLayout Custom_Navigation;
        private Label Lbl_Header;
        private Label Lbl_FormID;
        private StackLayout Stack_Hospital_Title;
        private StackLayout Stack_HospitalisationYes;
        /// <summary>
        /// The two radio buttons share the group "Hospitalized", so checking one unchecks the
        /// other.
        /// </summary>
        private RadioButton Rdo_Hospatilized_Yes;
        private RadioButton Rdo_Hospatilized_No;
        private StackLayout Stack_HospitalConfirmYes;
        private Entry Entry_HospID;
        private Label B5_Lbl_Hospitalisation_Date;
        private Entry Entry_Date_of_Hospitalisation;
        /// <summary>
        /// MaximumDate is read once, when InitializeComponent runs, so the picker offers no date
        /// after that moment.
        /// </summary>
        private DatePicker B5_picker_Date_of_Hospitalisation;
        private Picker B5_Picker_Hospital_State;
        private Picker B5_Picker_Hospital_District;
        private Entry B5_HospitalAddress;
        private ListView TestDetailsList;
        private StackLayout Stack_RAT;
        private Editor Kitname;
        private Entry Entry_SampleID;
        private Entry Entry_RATPatientID;
        private Picker Picker_Result;
        private DatePicker DatePicker_TestDate;
        private TimePicker TimePicker_TestTime;
        private StackLayout Stack_RTPCR;
        private Editor Labname;
        private Label Lbl_Location;
        private Button SubmitBtn;
        private ContentView popupLabs;
        private Button Btn_RefreshLab;
        private SearchBar searchBar;
        private ListView DetailedList;
        private Button Cancel;
        private ContentView popupKitType;
        private Button RefreshKitType;
        private SearchBar Kit_SearchBar;
        private ListView Kit_DetailedList;
        private Button Kit_Cancel;
        private ContentView popupDetails;
        private Label Popup_Lbl_SampleID;
        private Label Popup_Lbl_Name;
        private Label Popup_Lbl_Mobile;
        private Label popup_Lbl_labname;
        private Button PopupEditBtn;
        private Button PopupSubmitBtn;
        private ContentView popupRATDetails;
        private Label popup_Lbl_RAT_Result;
        private Label Popup_Lbl_RAT_SampleID;
        private Label Popup_Lbl_RAT_Name;
        private Label Popup_Lbl_RAT_Mobile;
        private Label popup_Lbl_RAT_KitType;
        private Label popup_Lbl_RAT_labname;
        private Button PopupRATEditBtn;
        private Button PopupRATSubmitBtn;
        /// <summary>
        /// The two loading panels are added to rootGrid last, so when made visible they cover any
        /// open popup as well.
        /// </summary>
        private ContentView Loading_activity;
        private Label Lbl_PleaseWait;
        private ContentView Labs_Loading_activity;

        /// <summary>
        /// The form and every overlay go into the same single Grid cell. Children added later are
        /// drawn above earlier ones.
        /// </summary>
        private void InitializeComponent()
        {
            var themeColor = Color.FromHex("#0085B2");
            var overlayColor = Color.FromHex("#C0808080");
            var lightColor = Color.FromHex("#F5F5F5");
            double defaultLabelSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
            double defaultEditorSize = Device.GetNamedSize(NamedSize.Default, typeof(Editor));

            BoxView Divider() => new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = themeColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            Label FieldLabel(string text) => new Label
            {
                Text = text,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };

            Label RowLabel(string text) => new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };

            Label PopupCaption(string text) => new Label { Text = text, TextColor = Color.Black };

            Label PopupValue() => new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold };

            ContentView Overlay()
            {
                var overlay = new ContentView
                {
                    BackgroundColor = overlayColor,
                    Padding = new Thickness(20),
                    IsVisible = false
                };
                AbsoluteLayout.SetLayoutBounds(overlay, new Rectangle(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);
                return overlay;
            }

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            IconImageSource = "More.png";
            BackgroundColor = Color.White;

            // Navigation title
            Custom_Navigation = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent
            };
            Custom_Navigation.Children.Add(new Image
            {
                Source = "Govt_ico.png",
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            var headerStack = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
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
            headerStack.Children.Add(Lbl_Header);
            Custom_Navigation.Children.Add(headerStack);
            NavigationPage.SetTitleView(this, Custom_Navigation);

            var syncItem = new ToolbarItem { IconImageSource = "Refresh_icow.png", Text = "Sync" };
            syncItem.Clicked += Btn_Sync_Clicked;
            ToolbarItems.Add(syncItem);

            var rootGrid = new Grid();

            // Main form
            var mainStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(3)
            };
            var formScroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var formStack = new StackLayout { Orientation = StackOrientation.Vertical };

            formStack.Children.Add(Divider());
            Lbl_FormID = new Label
            {
                Text = "Form ID: ",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = themeColor
            };
            formStack.Children.Add(Lbl_FormID);

            Stack_Hospital_Title = new StackLayout { IsVisible = false };
            Stack_Hospital_Title.Children.Add(Divider());
            Stack_Hospital_Title.Children.Add(new Label
            {
                Text = "B.3 Hospitalisation Details",
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            });
            Stack_Hospital_Title.Children.Add(Divider());
            formStack.Children.Add(Stack_Hospital_Title);

            Stack_HospitalisationYes = new StackLayout { IsVisible = false };
            Stack_HospitalisationYes.Children.Add(RowLabel("Has the patient been hospitalised?"));
            var hospitalisedChoice = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Rdo_Hospatilized_Yes = new RadioButton { Content = "Yes", GroupName = "Hospitalized", TextColor = Color.Black };
            Rdo_Hospatilized_Yes.CheckedChanged += Rdo_Hospatilized_Yes_Clicked;
            hospitalisedChoice.Children.Add(Rdo_Hospatilized_Yes);
            Rdo_Hospatilized_No = new RadioButton { Content = "No", GroupName = "Hospitalized", TextColor = Color.Black };
            Rdo_Hospatilized_No.CheckedChanged += Rdo_Hospatilized_No_Clicked;
            hospitalisedChoice.Children.Add(Rdo_Hospatilized_No);
            Stack_HospitalisationYes.Children.Add(hospitalisedChoice);
            formStack.Children.Add(Stack_HospitalisationYes);

            Stack_HospitalConfirmYes = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            Stack_HospitalConfirmYes.Children.Add(new Label
            {
                Text = "Hospital ID / number",
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                IsVisible = false
            });
            Entry_HospID = new Entry { Placeholder = "Type Hospital ID/number", MaxLength = 50, IsVisible = false };
            Stack_HospitalConfirmYes.Children.Add(Entry_HospID);

            B5_Lbl_Hospitalisation_Date = RowLabel("Hospitalisation Date");
            Grid.SetRow(B5_Lbl_Hospitalisation_Date, 1);
            Stack_HospitalConfirmYes.Children.Add(B5_Lbl_Hospitalisation_Date);

            Entry_Date_of_Hospitalisation = new Entry { Placeholder = "🖾 dd-MM-yyyy" };
            Entry_Date_of_Hospitalisation.Focused += Entry_Date_of_Hospitalisation_Focused;
            Grid.SetRow(Entry_Date_of_Hospitalisation, 1);
            Grid.SetColumn(Entry_Date_of_Hospitalisation, 1);
            Stack_HospitalConfirmYes.Children.Add(Entry_Date_of_Hospitalisation);

            B5_picker_Date_of_Hospitalisation = new DatePicker
            {
                MaximumDate = DateTime.Now,
                Format = "dd/MM/yyyy",
                IsVisible = false
            };
            B5_picker_Date_of_Hospitalisation.DateSelected += B5_picker_Date_of_Hospitalisation_DateSelected;
            Grid.SetRow(B5_picker_Date_of_Hospitalisation, 1);
            Grid.SetColumn(B5_picker_Date_of_Hospitalisation, 1);
            Stack_HospitalConfirmYes.Children.Add(B5_picker_Date_of_Hospitalisation);

            var hospitalStateLabel = RowLabel("Hospital State");
            Grid.SetRow(hospitalStateLabel, 22);
            Stack_HospitalConfirmYes.Children.Add(hospitalStateLabel);

            B5_Picker_Hospital_State = new Picker { Title = "Select Hospital State" };
            B5_Picker_Hospital_State.SelectedIndexChanged += B5_Picker_Hospital_State_SelectedIndexChanged;
            Grid.SetRow(B5_Picker_Hospital_State, 22);
            Grid.SetColumn(B5_Picker_Hospital_State, 1);
            Stack_HospitalConfirmYes.Children.Add(B5_Picker_Hospital_State);

            var hospitalDistrictLabel = RowLabel("Hospital District");
            Grid.SetRow(hospitalDistrictLabel, 22);
            Stack_HospitalConfirmYes.Children.Add(hospitalDistrictLabel);

            B5_Picker_Hospital_District = new Picker { Title = "Select Hospital District" };
            Grid.SetRow(B5_Picker_Hospital_District, 22);
            Grid.SetColumn(B5_Picker_Hospital_District, 1);
            Stack_HospitalConfirmYes.Children.Add(B5_Picker_Hospital_District);

            var hospitalNameLabel = RowLabel("Hospital Name");
            Grid.SetRow(hospitalNameLabel, 23);
            Stack_HospitalConfirmYes.Children.Add(hospitalNameLabel);

            B5_HospitalAddress = new Entry { Placeholder = "Name of Hospital", MaxLength = 250 };
            Grid.SetRow(B5_HospitalAddress, 23);
            Grid.SetColumn(B5_HospitalAddress, 1);
            Stack_HospitalConfirmYes.Children.Add(B5_HospitalAddress);
            formStack.Children.Add(Stack_HospitalConfirmYes);

            formStack.Children.Add(Divider());
            formStack.Children.Add(new Label
            {
                Text = "Select Test Type",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            });
            formStack.Children.Add(Divider());

            TestDetailsList = new ListView
            {
                VerticalOptions = LayoutOptions.Fill,
                HasUnevenRows = true,
                SeparatorColor = themeColor
            };
            TestDetailsList.ItemTapped += TestDetailsList_ItemTapped;
            TestDetailsList.ItemTemplate = CreateTestTypeTemplate();
            formStack.Children.Add(TestDetailsList);
            formStack.Children.Add(Divider());

            Stack_RAT = new StackLayout { Orientation = StackOrientation.Vertical, IsVisible = false };
            Stack_RAT.Children.Add(FieldLabel("Select Kit Type for Rapid Antigen Test *"));
            Kitname = new Editor
            {
                Placeholder = "Kit Type",
                AutoSize = EditorAutoSizeOption.TextChanges,
                FontSize = defaultEditorSize
            };
            Kitname.Focused += Kitname_Focused;
            Stack_RAT.Children.Add(Kitname);
            Stack_RAT.Children.Add(FieldLabel("Sample ID *"));
            Entry_SampleID = new Entry { Placeholder = "Enter Sample ID", MaxLength = 20 };
            Stack_RAT.Children.Add(Entry_SampleID);
            var patientIdLabel = FieldLabel("Patient ID *");
            patientIdLabel.IsVisible = false;
            Stack_RAT.Children.Add(patientIdLabel);
            Entry_RATPatientID = new Entry { Placeholder = "Enter Patient ID", MaxLength = 30, IsVisible = false };
            Stack_RAT.Children.Add(Entry_RATPatientID);
            Stack_RAT.Children.Add(FieldLabel("Rapid Antigen Test Result"));
            Picker_Result = new Picker { Title = "Test Result" };
            Stack_RAT.Children.Add(Picker_Result);
            Stack_RAT.Children.Add(FieldLabel("Date and Time of sample result *"));
            var testDateTimeStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            DatePicker_TestDate = new DatePicker { IsEnabled = true };
            testDateTimeStack.Children.Add(DatePicker_TestDate);
            TimePicker_TestTime = new TimePicker { IsEnabled = true, Format = "t" };
            testDateTimeStack.Children.Add(TimePicker_TestTime);
            Stack_RAT.Children.Add(testDateTimeStack);
            formStack.Children.Add(Stack_RAT);

            Stack_RTPCR = new StackLayout();
            Stack_RTPCR.Children.Add(new Label
            {
                Text = "Select Lab where Test will be Conducted*",
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = themeColor
            });
            Labname = new Editor
            {
                Placeholder = "Search Lab",
                AutoSize = EditorAutoSizeOption.TextChanges,
                FontSize = defaultEditorSize
            };
            Labname.Focused += Labname_Focused;
            Stack_RTPCR.Children.Add(Labname);
            formStack.Children.Add(Stack_RTPCR);

            formStack.Children.Add(Divider());
            formStack.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand });
            formScroll.Content = formStack;
            mainStack.Children.Add(formScroll);

            mainStack.Children.Add(Divider());
            Lbl_Location = new Label
            {
                Text = "📍",
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = lightColor,
                Padding = new Thickness(2)
            };
            mainStack.Children.Add(Lbl_Location);
            mainStack.Children.Add(Divider());

            var buttonStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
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
            buttonStack.Children.Add(cancelButton);
            SubmitBtn = new Button
            {
                Text = "Next >",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = themeColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            SubmitBtn.Clicked += SaveBtn_Clicked;
            buttonStack.Children.Add(SubmitBtn);
            mainStack.Children.Add(buttonStack);
            rootGrid.Children.Add(mainStack);

            // Lab selection popup
            popupLabs = Overlay();
            var labsStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White
            };
            labsStack.Children.Add(new Label
            {
                Text = "Tap on Lab where Test will be Conducted",
                Padding = new Thickness(6),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = themeColor
            });
            labsStack.Children.Add(Divider());
            Btn_RefreshLab = new Button
            {
                Text = "Refresh Lab(If missing)",
                BackgroundColor = themeColor,
                TextColor = Color.White
            };
            Btn_RefreshLab.Clicked += RefreshLabsBtn_Clicked;
            labsStack.Children.Add(Btn_RefreshLab);
            searchBar = new SearchBar
            {
                Placeholder = "Type LabName",
                IsSpellCheckEnabled = false,
                Keyboard = Keyboard.Plain
            };
            searchBar.TextChanged += SearchBar_TextChanged;
            labsStack.Children.Add(searchBar);
            DetailedList = new ListView { HasUnevenRows = true, SeparatorColor = themeColor };
            DetailedList.ItemTapped += DetailedList_ItemTapped;
            DetailedList.ItemTemplate = CreateLabTemplate();
            labsStack.Children.Add(DetailedList);
            Cancel = new Button
            {
                BackgroundColor = themeColor,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                Text = "Cancel",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Cancel.Clicked += Cancel_Clicked;
            labsStack.Children.Add(Cancel);
            popupLabs.Content = labsStack;
            rootGrid.Children.Add(popupLabs);

            // Kit selection popup
            popupKitType = Overlay();
            var kitStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White
            };
            kitStack.Children.Add(new Label
            {
                Text = "Tap on Kit Name",
                Padding = new Thickness(6),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = defaultLabelSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = themeColor
            });
            kitStack.Children.Add(Divider());
            RefreshKitType = new Button
            {
                Text = "Refresh Kit Name(If missing)",
                BackgroundColor = themeColor,
                TextColor = Color.White
            };
            RefreshKitType.Clicked += RefreshKitType_Clicked;
            kitStack.Children.Add(RefreshKitType);
            Kit_SearchBar = new SearchBar
            {
                Placeholder = "Type Kit Name",
                IsSpellCheckEnabled = false,
                Keyboard = Keyboard.Plain
            };
            Kit_SearchBar.TextChanged += Kit_SearchBar_TextChanged;
            kitStack.Children.Add(Kit_SearchBar);
            Kit_DetailedList = new ListView { HasUnevenRows = true, SeparatorColor = themeColor };
            Kit_DetailedList.ItemTapped += Kit_DetailedList_ItemTapped;
            Kit_DetailedList.ItemTemplate = CreateKitTemplate();
            kitStack.Children.Add(Kit_DetailedList);
            Kit_Cancel = new Button
            {
                BackgroundColor = themeColor,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                Text = "Cancel",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Kit_Cancel.Clicked += Kit_Cancel_Clicked;
            kitStack.Children.Add(Kit_Cancel);
            popupKitType.Content = kitStack;
            rootGrid.Children.Add(popupKitType);

            // RT-PCR details popup
            popupDetails = Overlay();
            var detailsCenter = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            var detailsFrame = new Frame { BorderColor = themeColor, Padding = new Thickness(2) };
            var detailsStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White,
                Spacing = 8,
                Padding = new Thickness(6)
            };
            var detailsScroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var detailsContent = new StackLayout { Orientation = StackOrientation.Vertical };
            detailsContent.Children.Add(new Image
            {
                Source = "Logo_ico.png",
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });
            detailsContent.Children.Add(new Label
            {
                Text = "Please send the following details to lab in the format given below. If the labs do not receive this, they will not be able to enter information on the portal.",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = Color.OrangeRed,
                FontAttributes = FontAttributes.Bold
            });
            detailsContent.Children.Add(PopupCaption("BRARODEX ID"));
            Popup_Lbl_SampleID = PopupValue();
            detailsContent.Children.Add(Popup_Lbl_SampleID);
            detailsContent.Children.Add(PopupCaption("Patient Name"));
            Popup_Lbl_Name = PopupValue();
            detailsContent.Children.Add(Popup_Lbl_Name);
            detailsContent.Children.Add(PopupCaption("Mobile Number"));
            Popup_Lbl_Mobile = PopupValue();
            detailsContent.Children.Add(Popup_Lbl_Mobile);
            detailsContent.Children.Add(PopupCaption("Lab where RT-PCR Test will be Conducted"));
            popup_Lbl_labname = PopupValue();
            detailsContent.Children.Add(popup_Lbl_labname);
            detailsContent.Children.Add(new Image
            {
                Source = "Popupimage_ico.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });
            detailsScroll.Content = detailsContent;
            detailsStack.Children.Add(detailsScroll);
            var detailsButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PopupEditBtn = new Button
            {
                BackgroundColor = lightColor,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "🖊\uFE0F Edit"
            };
            PopupEditBtn.Clicked += PopupEditBtn_Clicked;
            detailsButtons.Children.Add(PopupEditBtn);
            PopupSubmitBtn = new Button
            {
                BackgroundColor = themeColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "✔ Continue"
            };
            PopupSubmitBtn.Clicked += PopupSubmitBtn_Clicked;
            detailsButtons.Children.Add(PopupSubmitBtn);
            detailsStack.Children.Add(detailsButtons);
            detailsFrame.Content = detailsStack;
            detailsCenter.Children.Add(detailsFrame);
            popupDetails.Content = detailsCenter;
            rootGrid.Children.Add(popupDetails);

            // Rapid antigen details popup
            popupRATDetails = Overlay();
            var ratCenter = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            var ratFrame = new Frame { BorderColor = themeColor, Padding = new Thickness(2) };
            var ratStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.White,
                Spacing = 8,
                Padding = new Thickness(6)
            };
            var ratScroll = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var ratContent = new StackLayout { Orientation = StackOrientation.Vertical };
            ratContent.Children.Add(new Image
            {
                Source = "Logo_ico.png",
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });
            popup_Lbl_RAT_Result = new Label
            {
                Text = "Rapid Antigen Body Test Result : ",
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = Color.OrangeRed,
                FontAttributes = FontAttributes.Bold
            };
            ratContent.Children.Add(popup_Lbl_RAT_Result);
            ratContent.Children.Add(PopupCaption("BRARODEX ID"));
            Popup_Lbl_RAT_SampleID = PopupValue();
            ratContent.Children.Add(Popup_Lbl_RAT_SampleID);
            ratContent.Children.Add(PopupCaption("Patient Name"));
            Popup_Lbl_RAT_Name = PopupValue();
            ratContent.Children.Add(Popup_Lbl_RAT_Name);
            ratContent.Children.Add(PopupCaption("Mobile Number"));
            Popup_Lbl_RAT_Mobile = PopupValue();
            ratContent.Children.Add(Popup_Lbl_RAT_Mobile);
            ratContent.Children.Add(PopupCaption("Kit Type"));
            popup_Lbl_RAT_KitType = PopupValue();
            ratContent.Children.Add(popup_Lbl_RAT_KitType);
            ratContent.Children.Add(PopupCaption("Lab where Rapid Antigen Test will be Conducted"));
            popup_Lbl_RAT_labname = PopupValue();
            ratContent.Children.Add(popup_Lbl_RAT_labname);
            ratScroll.Content = ratContent;
            ratStack.Children.Add(ratScroll);
            var ratButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PopupRATEditBtn = new Button
            {
                BackgroundColor = lightColor,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "🖊\uFE0F Edit"
            };
            PopupRATEditBtn.Clicked += PopupEditBtn_Clicked;
            ratButtons.Children.Add(PopupRATEditBtn);
            PopupRATSubmitBtn = new Button
            {
                BackgroundColor = themeColor,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "✔ Continue"
            };
            PopupRATSubmitBtn.Clicked += PopupSubmitBtn_Clicked;
            ratButtons.Children.Add(PopupRATSubmitBtn);
            ratStack.Children.Add(ratButtons);
            ratFrame.Content = ratStack;
            ratCenter.Children.Add(ratFrame);
            popupRATDetails.Content = ratCenter;
            rootGrid.Children.Add(popupRATDetails);

            // Loading overlay
            Loading_activity = Overlay();
            var loadingCenter = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            var loadingFrame = new Frame
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var loadingStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(6),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            loadingStack.Children.Add(new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                Margin = new Thickness(5)
            });
            Lbl_PleaseWait = new Label
            {
                Text = "Please Wait ...",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 600,
                VerticalTextAlignment = TextAlignment.Center
            };
            loadingStack.Children.Add(Lbl_PleaseWait);
            loadingFrame.Content = loadingStack;
            loadingCenter.Children.Add(loadingFrame);
            Loading_activity.Content = loadingCenter;
            rootGrid.Children.Add(Loading_activity);

            // Lab update overlay
            Labs_Loading_activity = Overlay();
            var labsLoadingCenter = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            var labsLoadingFrame = new Frame
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var labsLoadingStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(6),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            labsLoadingStack.Children.Add(new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                Margin = new Thickness(5)
            });
            labsLoadingStack.Children.Add(new Label
            {
                Text = "Updating Labs. Please Wait ...",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 600,
                VerticalTextAlignment = TextAlignment.Center
            });
            labsLoadingFrame.Content = labsLoadingStack;
            labsLoadingCenter.Children.Add(labsLoadingFrame);
            Labs_Loading_activity.Content = labsLoadingCenter;
            rootGrid.Children.Add(Labs_Loading_activity);

            Content = rootGrid;
        }
    }
}
