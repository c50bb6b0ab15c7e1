/*
 * Builds the hospitalisation page's view. One method loads the page's XAML markup and then looks
 * up each named element to fill the matching field, so the rest of the class can reach the header,
 * the hospital and test entry controls, the list views, the popup panels and the loading overlays.
 * Three factory methods each return a DataTemplate of list cells that show one bound text property
 * of an item; the test-type cell also has a tick image with bound visibility. Lookups only succeed
 * after the markup has been loaded, so the fields stay unset until the loading method has run.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class hospitalisationDetails : ContentPage
    {
        /// <summary>
        /// Wires the page to its markup: first builds the visual tree from the XAML for this type,
        /// then resolves each x:Name into its field. Call it before any code that touches these
        /// fields, or they will still be null.
        /// </summary>
        private void __InitComponentRuntime() {
            // Parses the XAML tied to this page type and registers its named elements in the
            // page's name scope; every FindByName below depends on this having run first.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::TorroTo.hospitalisationDetails));
            // Each lookup searches the page's name scope by the exact x:Name string and casts the
            // result to the declared control type. A name that is absent from the markup leaves
            // the field null, so a renamed element in the XAML must be renamed here too.
            Custom_Navigation = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Custom_Navigation");
            Lbl_Header = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Lbl_Header");
            Lbl_FormID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Lbl_FormID");
            Stack_Hospital_Title = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stack_Hospital_Title");
            Stack_HospitalisationYes = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stack_HospitalisationYes");
            // The two radio buttons are looked up separately so code can read or set either answer
            // on its own. The strings must match the markup's names exactly as spelled.
            Rdo_Hospatilized_Yes = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>((global::Xamarin.Forms.Element)this, "Rdo_Hospatilized_Yes");
            Rdo_Hospatilized_No = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>((global::Xamarin.Forms.Element)this, "Rdo_Hospatilized_No");
            Stack_HospitalConfirmYes = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stack_HospitalConfirmYes");
            Entry_HospID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "Entry_HospID");
            B5_Lbl_Hospitalisation_Date = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "B5_Lbl_Hospitalisation_Date");
            Entry_Date_of_Hospitalisation = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "Entry_Date_of_Hospitalisation");
            // The date is held in both an Entry and a DatePicker, each resolved under its own
            // name, so code can reach the text field and the picker separately.
            B5_picker_Date_of_Hospitalisation = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>((global::Xamarin.Forms.Element)this, "B5_picker_Date_of_Hospitalisation");
            B5_Picker_Hospital_State = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>((global::Xamarin.Forms.Element)this, "B5_Picker_Hospital_State");
            B5_Picker_Hospital_District = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>((global::Xamarin.Forms.Element)this, "B5_Picker_Hospital_District");
            B5_HospitalAddress = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "B5_HospitalAddress");
            // List of test entries. Its rows can be built by one of the templates below, which
            // bind to properties of each item.
            TestDetailsList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "TestDetailsList");
            Stack_RAT = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stack_RAT");
            Kitname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>((global::Xamarin.Forms.Element)this, "Kitname");
            Entry_SampleID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "Entry_SampleID");
            Entry_RATPatientID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>((global::Xamarin.Forms.Element)this, "Entry_RATPatientID");
            Picker_Result = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>((global::Xamarin.Forms.Element)this, "Picker_Result");
            DatePicker_TestDate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>((global::Xamarin.Forms.Element)this, "DatePicker_TestDate");
            TimePicker_TestTime = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.TimePicker>((global::Xamarin.Forms.Element)this, "TimePicker_TestTime");
            Stack_RTPCR = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>((global::Xamarin.Forms.Element)this, "Stack_RTPCR");
            Labname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>((global::Xamarin.Forms.Element)this, "Labname");
            Lbl_Location = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Lbl_Location");
            SubmitBtn = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "SubmitBtn");
            // Popup content views are resolved like any other element. Each popup's search bar,
            // list and cancel button are resolved along with it, so the popup logic can filter and
            // close each list on its own.
            popupLabs = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "popupLabs");
            Btn_RefreshLab = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "Btn_RefreshLab");
            searchBar = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.SearchBar>((global::Xamarin.Forms.Element)this, "searchBar");
            DetailedList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "DetailedList");
            Cancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "Cancel");
            popupKitType = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "popupKitType");
            RefreshKitType = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "RefreshKitType");
            Kit_SearchBar = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.SearchBar>((global::Xamarin.Forms.Element)this, "Kit_SearchBar");
            Kit_DetailedList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "Kit_DetailedList");
            Kit_Cancel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "Kit_Cancel");
            // Two confirmation popups, one for each test path, each with its own labels and edit
            // and submit buttons, so the two sets of fields must not be mixed up.
            popupDetails = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "popupDetails");
            Popup_Lbl_SampleID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_SampleID");
            Popup_Lbl_Name = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_Name");
            Popup_Lbl_Mobile = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_Mobile");
            popup_Lbl_labname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "popup_Lbl_labname");
            PopupEditBtn = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "PopupEditBtn");
            PopupSubmitBtn = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "PopupSubmitBtn");
            popupRATDetails = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "popupRATDetails");
            popup_Lbl_RAT_Result = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "popup_Lbl_RAT_Result");
            Popup_Lbl_RAT_SampleID = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_RAT_SampleID");
            Popup_Lbl_RAT_Name = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_RAT_Name");
            Popup_Lbl_RAT_Mobile = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Popup_Lbl_RAT_Mobile");
            popup_Lbl_RAT_KitType = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "popup_Lbl_RAT_KitType");
            popup_Lbl_RAT_labname = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "popup_Lbl_RAT_labname");
            PopupRATEditBtn = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "PopupRATEditBtn");
            PopupRATSubmitBtn = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>((global::Xamarin.Forms.Element)this, "PopupRATSubmitBtn");
            // Two separate loading overlays: a page-wide one with its own message label, and one
            // used while labs are loading.
            Loading_activity = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "Loading_activity");
            Lbl_PleaseWait = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>((global::Xamarin.Forms.Element)this, "Lbl_PleaseWait");
            Labs_Loading_activity = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentView>((global::Xamarin.Forms.Element)this, "Labs_Loading_activity");
        }

        /// <summary>
        /// Builds the item template for test types: each row shows the item's TestTypeName on the
        /// left and a tick image on the right that appears only when the item's Call1 value is
        /// true.
        /// </summary>
        private DataTemplate CreateTestTypeTemplate()
        {
            // The factory lambda runs once for every cell the list creates, so each row gets its
            // own fresh Label and Image instead of sharing controls between rows.
            return new DataTemplate(() =>
            {
                var testTypeLabel = new Label
                {
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10),
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // The binding path is resolved against the cell's BindingContext, which is the
                // list item. If the item has no TestTypeName property, the label stays empty and
                // nothing throws.
                testTypeLabel.SetBinding(Label.TextProperty, "TestTypeName");

                var doneImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    Source = "Correct_ico.png"
                };
                // Call1 drives IsVisible, so it must hold a bool. If the binding cannot resolve,
                // IsVisible keeps its default of true and the tick shows on every row.
                doneImage.SetBinding(VisualElement.IsVisibleProperty, "Call1");

                // In a horizontal row the label's FillAndExpand takes all spare width, which
                // pushes the End-aligned image to the right edge. For example, on a 360-unit-wide
                // row the label grows to fill whatever the image does not use.
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                row.Children.Add(testTypeLabel);
                row.Children.Add(doneImage);

                // Wrapping the layout in a ViewCell gives the ListView the cell type it expects
                // from an item template.
                return new ViewCell { View = row };
            });
        }

        /// <summary>
        /// Builds the item template for labs: one padded, left-aligned black label per row that
        /// shows the item's LabName.
        /// </summary>
        private DataTemplate CreateLabTemplate()
        {
            // As with the other templates, a new label and layout are created for each cell the
            // list asks for.
            return new DataTemplate(() =>
            {
                var labLabel = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10),
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // Bound to LabName on each list item. Items without that property show a blank
                // row.
                labLabel.SetBinding(Label.TextProperty, "LabName");

                var row = new StackLayout { Orientation = StackOrientation.Vertical };
                Grid.SetRow(row, 0);
                row.Children.Add(labLabel);

                return new ViewCell { View = row };
            });
        }

        /// <summary>
        /// Builds the item template for kit types. It is laid out the same way as the lab template,
        /// but its label shows the item's KitDesc.
        /// </summary>
        private DataTemplate CreateKitTemplate()
        {
            return new DataTemplate(() =>
            {
                var kitLabel = new Label
                {
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10),
                    HorizontalTextAlignment = TextAlignment.Start
                };
                // The row text comes from the item's KitDesc; a null value gives an empty label.
                kitLabel.SetBinding(Label.TextProperty, "KitDesc");

                var row = new StackLayout { Orientation = StackOrientation.Vertical };
                Grid.SetRow(row, 0);
                row.Children.Add(kitLabel);

                // Each call to the factory returns a separate ViewCell that holds its own label.
                return new ViewCell { View = row };
            });
        }
    }
}
