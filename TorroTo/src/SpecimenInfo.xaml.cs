/*
 * Drives the specimen step of a patient form. It shows a specimen list, a collection date, a
 * sample ID and a symptom choice, and saves them for the current App.FormID. Which specimens are
 * chosen is held in the SpecimenMaster table's Extra4 column as the text 'true' or 'false'. The
 * constructor resets that column, re-marks specimens that already have a saved label, and tapping
 * a row toggles it. Next_Btn_Clicked reads the marked rows back, validates the inputs, saves them
 * through UpdateSpecimenInfo, and pushes one of two pages depending on the symptom choice.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecimenInfo : ContentPage
    {
        /// <summary>
        /// Each database wrapper below is created once in the constructor and reused by every
        /// handler on the page.
        /// </summary>
        RT_PCR_TestTypeDatabase rT_PCR_TestTypeDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;
        TravelModeMastersDatabase travelModeMastersDatabase;
        SpecimenMasterDatabase specimenMasterDatabase;
        ZoneMasterDatabase zoneMasterDatabase;
        string Labcode; string Kitcode; string ComesFrom; string testtype;
        RATKitTypeDatabase rATKitTypeDatabase;
        List<TravelModeMasters> ListPublicTravelMode;
        List<TravelModeMasters> ListPrivateTravelMode;
        List<ZoneMaster> ListZoneMaster;
        public SpecimenInfo()
        {
            InitializeComponent();

            specimenMasterDatabase = new SpecimenMasterDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            rT_PCR_TestTypeDatabase = new RT_PCR_TestTypeDatabase();
            travelModeMastersDatabase = new TravelModeMastersDatabase();
            zoneMasterDatabase = new ZoneMasterDatabase();
            // Every specimen is cleared to 'false' before anything else runs. Only labels already
            // saved for this form can mark rows 'true' again, so a choice left over from an
            // earlier form does not carry over.
            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'false'");
            // Both travel-mode lists are loaded once, with the arguments "0" and "1". No other
            // code on this page reads them.
            ListPublicTravelMode = travelModeMastersDatabase.FillTravelMode("0").ToList();
            ListPrivateTravelMode = travelModeMastersDatabase.FillTravelMode("1").ToList();
            rATKitTypeDatabase = new RATKitTypeDatabase();

            // The coordinates come from App-wide values set before this page is built.
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            // The picker cannot go past App.LocationWiseTime. The branches below also set the
            // minimum to seven days before this date.
            Date_CollectionDate.MaximumDate = App.LocationWiseTime;
            // The query adds two text flags to each row. Call1 is 'True' only when TestTypeId is
            // '0', and Call2 is 'True' for every other id. The result is stored globally on App.
            App.List_RT_PCR_TestType = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType("select TestTypeName,TestTypeId, case when TestTypeId = '0' then 'True' else 'false' end Call1,case when TestTypeId <> '0' then 'True' else 'false' end Call2 from rT_PCR_TestType").ToList();
            App.ListSpecimenMaster = specimenMasterDatabase.FillSpecimenMaster().ToList();

            SpecimenDetailsList.ItemsSource = App.ListSpecimenMaster;
            // Each row is given 40 units of height, so five specimens give a list 200 units tall.
            SpecimenDetailsList.HeightRequest = (App.ListSpecimenMaster.Count()) * 40;

            // Zone rows are loaded into a field that no other member of this page reads.
            ListZoneMaster = zoneMasterDatabase.GetZoneMaster("Select * from zonemaster").ToList();
            try
            {
                // Only the first row returned for App.FormID is used below. An empty result skips
                // all prefilling.
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        // If PatientName is null, the ?. operator yields null and the
                        // concatenation treats it as empty, so the label shows " - " followed by
                        // the form id.
                        Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;
                        // Each saved label marks its specimen code ('1' here) as chosen and fills
                        // in the date and sample ID. The branches run in order, so when several
                        // labels are saved, the last one wins the date and Entry_SampleID. For
                        // example, with both TS and NPS labels saved, the NPS values end up shown.
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).TSLabel))
                        {
                            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'true' where SpecimenCode = '1'");
                            // After each Extra4 update the list is re-queried so the ticks match
                            // the table. The CASE maps a null Extra4 to 'false'.
                            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList();

                            try
                            {
                                // The date is first parsed as dd/MM/yyyy and, if that throws, as
                                // dd-MM-yyyy. For example, "05-03-2021" fails the first format and
                                // succeeds with the second. It is always shown back as dd/MM/yyyy.
                                Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).TSDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                try
                                {
                                    Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).TSDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                    Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    // When neither format parses, the picker keeps its current
                                    // date and the entry stays as it was. Only the seven-day
                                    // minimum is applied.
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                }
                            }
                            Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).TSLabel;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).NSLabel))
                        {
                            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'true' where SpecimenCode = '2'");
                            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList();

                            try
                            {
                                Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).NSDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                // Same two-format fallback as for the first specimen. If both
                                // attempts fail, nothing is changed.
                                try
                                {
                                    Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).NSDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                    Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                }
                            }
                            Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).NSLabel;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).BALLabel))
                        {
                            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'true' where SpecimenCode = '3'");
                            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList();

                            try
                            {
                                Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).BALDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                try
                                {
                                    Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).BALDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                    Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                }
                            }
                            Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).BALLabel;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).ETALabel))
                        {
                            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'true' where SpecimenCode = '4'");
                            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList();

                            try
                            {
                                Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ETADate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                try
                                {
                                    Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ETADate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                    Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                }
                            }
                            Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).ETALabel;
                        }
                        if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).NPSLabel))
                        {
                            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = 'true' where SpecimenCode = '5'");
                            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList();

                            try
                            {
                                Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).NPSDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                try
                                {
                                    Date_CollectionDate.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).NPSDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    Date_CollectionDate.MinimumDate = Date_CollectionDate.MaximumDate.AddDays(-7);
                                    Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                }
                            }
                            Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).NPSLabel;
                        }
                        // PatientSignCode "0" selects Asymptomatic and "1" selects Symptomatic.
                        // Any other value leaves both radio buttons as the XAML set them.
                        if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "0")
                        {
                            Rdo_Symptomatic.IsChecked = false;
                            Rdo_Asymptomatic.IsChecked = true;
                        }
                        else if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "1")
                        {
                            Rdo_Asymptomatic.IsChecked = false;
                            Rdo_Symptomatic.IsChecked = true;
                        }
                    }
                    catch { }
                }
            }
            catch { }

            // On UWP the radio choice is applied again, 50 ms later and on the main thread, so it
            // runs after the constructor has returned.
            if (Device.RuntimePlatform == Device.UWP)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(new Action(async () =>
                {
                    await Task.Delay(50);
                    setradio();
                }));
            }
        }
        /// <summary>
        /// Repeats the constructor's radio mapping from the first patient row. Its catch absorbs
        /// the exception ElementAt throws when the list is empty.
        /// </summary>
        private void setradio()
        {
            try
            {
                if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "0")
                {
                    Rdo_Symptomatic.IsChecked = false;
                    Rdo_Asymptomatic.IsChecked = true;
                }
                else if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "1")
                {
                    Rdo_Asymptomatic.IsChecked = false;
                    Rdo_Symptomatic.IsChecked = true;
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Replaces the app's root page with a new NavigationPage. This drops the whole navigation
        /// stack, not just this page.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
        /// <summary>
        /// Does the same as Button_Clicked.
        /// </summary>
        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
        /// <summary>
        /// The checks run in a fixed order: a specimen is chosen, the date is set, the sample ID is
        /// present and alphanumeric, and the symptom choice is made. The first check that fails
        /// shows an alert and returns before anything is written.
        /// </summary>
        private async void Next_Btn_Clicked(object sender, EventArgs e)
        {
            PatientMasterNew item = new PatientMasterNew();
            // The chosen specimens are read from the table rather than from the list's
            // ItemsSource, so the Extra4 column is the only source of the selection.
            List<SpecimenMaster> ListSpecimen = specimenMasterDatabase.GetSpecimenMaster("select * from SpecimenMaster where Extra4 = 'true'").ToList();
            if (!ListSpecimen.Any())
            {
                await DisplayAlert("RT-PCR", "Please choose a specimen from the list", "OK");
                return;
            }
            if (string.IsNullOrEmpty(Entry_CollectionDate.Text))
            {
                await DisplayAlert("RT-PCR", "Please select Specimen collection date !", "OK");
                Device.BeginInvokeOnMainThread(() =>
                {
                    Date_CollectionDate.Focus();
                });
                return;
            }
            if (string.IsNullOrEmpty(Entry_SampleID.Text))
            {
                await DisplayAlert("RT-PCR", "Please enter Sample ID", "OK");
                return;
            }
            // App.ValidateAlphaNumeric runs on the trimmed text. This page does no more when it
            // returns false; it only moves focus back to Entry_SampleID.
            if (!(await App.ValidateAlphaNumeric(Entry_SampleID.Text.Trim(), "Sample ID")))
            {
                Entry_SampleID.Focus();
                return;
            }
            // Every chosen code gets the same date and trimmed sample ID in its own pair of
            // fields. For codes not chosen, the pair stays null on the new item.
            if (ListSpecimen.FindIndex(x => x.SpecimenCode == "1") != -1)
            {
                item.TSDate = Entry_CollectionDate.Text;
                item.TSLabel = Entry_SampleID.Text.Trim();
            }
            if (ListSpecimen.FindIndex(x => x.SpecimenCode == "2") != -1)
            {
                item.NSDate = Entry_CollectionDate.Text;
                item.NSLabel = Entry_SampleID.Text.Trim();
            }
            if (ListSpecimen.FindIndex(x => x.SpecimenCode == "3") != -1)
            {
                item.BALDate = Entry_CollectionDate.Text;
                item.BALLabel = Entry_SampleID.Text.Trim();
            }
            if (ListSpecimen.FindIndex(x => x.SpecimenCode == "4") != -1)
            {
                item.ETADate = Entry_CollectionDate.Text;
                item.ETALabel = Entry_SampleID.Text.Trim();
            }
            if (ListSpecimen.FindIndex(x => x.SpecimenCode == "5") != -1)
            {
                item.NPSDate = Entry_CollectionDate.Text;
                item.NPSLabel = Entry_SampleID.Text.Trim();
            }
            // group_concat joins the chosen codes with commas. For example, with codes 1 and 3
            // marked it gives "1,3". That string is passed to UpdateSpecimenInfo.
            string specimenCodes = patientMasterNewDatabase.GetPatientMasterNew("select group_concat(SpecimenCode)SpecimenCode from SpecimenMaster where Extra4 = 'true'").ToList().ElementAt(0).SpecimenCode;
            // Single quotes are doubled before the id is put into SQL text, so a'b becomes a''b.
            string safeFormID = Convert.ToString(App.FormID)?.Replace("'", "''");
            if (Rdo_Asymptomatic.IsChecked == true)
            {
                item.PatientSignCode = "0";
                // Choosing Asymptomatic clears the three clinical-symptom columns for this form
                // before the specimen data is saved.
                patientMasterNewDatabase.Custom("update patientMasterNew set ClinicalSymptoms = null,ClinicalSymptoms_Others=null,ClinicalSymptoms_Onset_Date=null where formid = '" + safeFormID + "'");
            }
            else if (Rdo_Symptomatic.IsChecked == true)
            {
                item.PatientSignCode = "1";
            }
            else
            {
                await DisplayAlert("RT-PCR", "Please select 'Symptomatic' or 'Asymptomatic' first!", "OK");
                return;
            }

            if (string.IsNullOrEmpty(item.PatientSignCode))
            {
                await DisplayAlert("RT-PCR", "Please select 'Symptomatic' or 'Asymptomatic' first!", "OK");
                return;
            }
            
            // Travel, zone and contact fields of item are never assigned on this page, so they are
            // passed with their default values.
            patientMasterNewDatabase.UpdateSpecimenInfo(specimenCodes, item.TSDate, item.TSLabel, item.NSDate, item.NSLabel, item.BALDate, item.BALLabel, item.ETADate, item.ETALabel, item.NPSDate, item.NPSLabel,
                item.ModeOfTravelCode, item.SelectedModeOfTravelCode, item.PatientSampleZone, item.PatientSignCode, item.ContactLabPositivePatient, App.FormID);
            // SampleCollectedFromCode is set to null after the specimen update has run.
            patientMasterNewDatabase.Custom("update patientMasterNew set SampleCollectedFromCode = null where formid = '" + safeFormID + "'");
            // Sign code "0" leads to UnderlyingMedicalConditions and any other value to
            // ClinicalSymptoms. The pushed page is animated.
            if (item.PatientSignCode == "0")
            {
                await Navigation.PushAsync(new UnderlyingMedicalConditions(), true);
            }
            else
            {
                await Navigation.PushAsync(new ClinicalSymptoms(), true);
            }
        }

        /// <summary>
        /// A tap flips the row's Extra4 in the table: null or 'false' becomes 'true', 'true'
        /// becomes 'false', and any other value becomes 'true'. The list is then re-queried so the
        /// display matches.
        /// </summary>
        private void SpecimenDetailsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SpecimenMaster item = e.Item as SpecimenMaster;
            // Quotes in SpecimenCode are doubled before it goes into the SQL text.
            specimenMasterDatabase.customSpecimenMaster("update SpecimenMaster set Extra4 = (case ifnull(Extra4,'false') when 'false' then 'true'  when 'true' then 'false' else 'true' END) where SpecimenCode = '" + item.SpecimenCode?.Replace("'", "''") + "'");
            SpecimenDetailsList.ItemsSource = specimenMasterDatabase.GetSpecimenMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from SpecimenMaster").ToList(); ;
        }

        /// <summary>
        /// Copies the picked date into Entry_CollectionDate, which is the field Next_Btn_Clicked
        /// checks and saves.
        /// </summary>
        private void Date_CollectionDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// The entry only shows the date. Focusing it fills in the picker's current date if the
        /// entry is empty, drops focus, and opens the picker on the main thread.
        /// </summary>
        private void Entry_CollectionDate_Focused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(Entry_CollectionDate.Text))
            {
                Entry_CollectionDate.Text = Date_CollectionDate.Date.ToString("dd/MM/yyyy");
            }
            Entry_CollectionDate.Unfocus();
            Device.BeginInvokeOnMainThread(() => { Date_CollectionDate.Focus(); });
        }
    }
}
