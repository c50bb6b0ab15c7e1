/*
 * Home screen that loads reference lists into shared `App` fields, shows counts of locally stored
 * patient forms and routes button taps to the next page or popup. The constructor builds one
 * database helper per table and records the time the page opened in preferences. It fills
 * `App.ListOccupationMasters`, `App.requiredUpdatesList` and `App.ListVaccineTypeMaster`, then
 * calls `FillCount`. The incomplete and sync buttons read the labels `FillCount` sets, so
 * navigation depends on those counts being current. The add and repeat handlers clear shared `App`
 * patient state and the stored repeat-search results before moving on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;
using System.Net.Http;

using System.Data;
using System.Net.Sockets;

using SQLite;

namespace TorroTo.demo_mode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        ViewFormDateWiseDatabase viewFormDateWiseDatabase;

        List<PatientMasterNew> PendingSync;

        List<ExceptionLogs> PendingExceptionLogs;

        PatientMasterNewDatabase patientMasterNewDatabase;

        PatientMasterDatabase patientMasterDatabase;

        RepeatSearchResultDatabase repeatSearchResultDatabase;

        ExceptionLogsDatabase exceptionLogsDatabase;

        OptionalLogicsDatabase optionalLogicsDatabase;

        RequiredUpdateDatabase requiredUpdateDatabase;

        OccupationMasterDatabase occupationMasterDatabase;

        public HomePage()
        {
            InitializeComponent();
            requiredUpdateDatabase = new RequiredUpdateDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            patientMasterDatabase = new PatientMasterDatabase();
            // Clearing the form id here means any page opened from a fresh home page starts
            // without a previously selected form.
            App.FormID = null;
            repeatSearchResultDatabase = new RepeatSearchResultDatabase();
            viewFormDateWiseDatabase = new ViewFormDateWiseDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            optionalLogicsDatabase = new OptionalLogicsDatabase();

            // The zero-padded 24-hour pattern gives values like "… 09:05:03", whose fields sort in
            // time order when compared as text.
            string Lastopen = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Preferences.Set("Lastopen", Lastopen);

            VaccineTypeMasterDatabase vaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();

            // To Set Default & Maximum date for  View Form  Search
            Date_FromDate.MaximumDate = App.LocationWiseTime;

            // `ToList` materialises each query, so pages reading these `App` lists work on
            // in-memory copies instead of querying the tables again.
            App.ListOccupationMasters = occupationMasterDatabase.FillOccupationMaster().ToList();
            App.requiredUpdatesList = requiredUpdateDatabase.GetRequiredUpdate("Select * from RequiredUpdate").ToList();
            App.ListVaccineTypeMaster = vaccineTypeMasterDatabase.GetVaccineTypeMaster("Select * from VaccineTypeMaster").ToList();


            // This must come after `InitializeComponent`, because it writes to labels that are
            // created from the XAML.
            FillCount();
        }

        async private void CheckAPIBtn_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;

            Loading_activity.IsVisible = false;


        }

        private void FillCount()
        {
            // Every row is read once and both counts are filtered in memory from the same list.
            var data = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew").ToList();

            // A row counts as incomplete only when its status is "I" and it is not marked "S". A
            // row with status "I" that is synced appears only in the sync count, and a null
            // `IsSync` still counts as unsynced.
            Lbl_Incomplete.Text = data.Where(n => n.CurrentStatus == "I" && n.IsSync != "S").Count().ToString();
            // The sync count ignores `CurrentStatus`, so a synced row is counted here whatever its
            // status.
            Lbl_Sync.Text = data.Where(n => n.IsSync == "S").Count().ToString();
        }

        async private void AddPatientBtn(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            // Resetting these shared fields and the stored repeat results keeps data from an
            // earlier patient out of `PersonDetails`.
            App.CatisModified = null;
            App.PatientMobileNo = null;
            repeatSearchResultDatabase.DeleteRepeatSearchResult();
            App.Patient_Master_List = null;
            App.FormID = null;
            // The loader is hidden before navigation starts, so it does not stay visible on the
            // pushed page.
            Loading_activity.IsVisible = false;
            await Navigation.PushAsync(new PersonDetails());
        }

        async private void RepeatSampleBtn(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
      
                // The same shared patient state is reset here as in the add-patient handler.
                App.CatisModified = null;
            App.PatientMobileNo = null;
            repeatSearchResultDatabase.DeleteRepeatSearchResult();
            App.Patient_Master_List = null;
            App.FormID = null;
            Loading_activity.IsVisible = false;
        }
        private async void IncompleteBtn(object sender, EventArgs e)
        {
            

            App.CatisModified = null;
            try
            {

                // The decision uses the label text from `FillCount`, so a count of "0" keeps the
                // user on this page.
                if (Lbl_Incomplete.Text != "0")
                {
                    await Navigation.PushAsync(new IncompleteFormsPage());
                }

            }
            catch
            {

            }
        }

        private void SyncformBtn(object sender, EventArgs e)
        {
            try
            {
                if (Lbl_Sync.Text != "0")
                {
                    // `PushAsync` is not awaited, so this handler returns before the navigation
                    // finishes.
                    Navigation.PushAsync(new PendingSyncPage());
                }

            }
            catch
            {

            }
        }

        private void ViewFormsBtn(object sender, EventArgs e)
        {

            // This shows the date-search panel, and `CancelSearchBtn_Clicked` hides it again.
            Stack_UpdateResult.IsVisible = true;
        }

        async private void SearchBtn_Clicked(object sender, EventArgs e)
        {

            Loading_activity.IsVisible = true;
            // The alert goes through the application's main page rather than this page's own
            // `DisplayAlert`.
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("RT-PCR", "No record found !", "OK");
            Loading_activity.IsVisible = false;
        }

        private void CancelSearchBtn_Clicked(object sender, EventArgs e)
        {
            Stack_UpdateResult.IsVisible = false;
        }

        private async void PopupProceedBtn_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            popupMobile.IsVisible = false;
            Loading_activity.IsVisible = false;
        }

        private async void PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            popupMobile.IsVisible = false;
            // The popup is closed before the prescription alert appears and set closed again after
            // the user dismisses it.
            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupMobile.IsVisible = false;
        }

        private async void Repeat_PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            popupRepeatTest.IsVisible = false;
            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupRepeatTest.IsVisible = false;
        }

        private async void Repeat_PopupProceedBtn_Clicked(object sender, EventArgs e)
        {
             popupRepeatTest.IsVisible = false;
            Loading_activity.IsVisible = true;
            popupRepeatTest.IsVisible = false;
            Loading_activity.IsVisible = false;

        }

        /// <summary>
        /// This runs on every checked change of that control, so unchecking it also shows the alert
        /// and closes the popup.
        /// </summary>
        async private void Repeat_Prescription_Check_No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupRepeatTest.IsVisible = false;
        }

        private void Entry_MobileNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Dropping focus once the tenth character is typed hides the keyboard when a full
            // 10-digit number is entered.
            if (Entry_MobileNo.Text.Length == 10)
            {
                Entry_MobileNo.Unfocus();
            }
        }
    }
}
