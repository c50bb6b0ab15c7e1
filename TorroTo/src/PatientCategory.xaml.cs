/*
 * Lets the user choose a category for the patient on the current form, marks the saved choice in a
 * list and, for category code 8, collects extra free-text details. The constructor loads category
 * rows from the local database with SQL that adds marker columns (Extra1 for the selected row,
 * Extra2 and Extra3 for the code-8 row). If the table is empty or an update is flagged, it fetches
 * categories through App.GetCategory and reloads. A tap on a row writes the category straight to
 * the patient record, so the Next button reads the stored category rather than the list's state
 * before validating and moving on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class PatientCategory : ContentPage
    {
        /// <summary>
        /// Free text for category 8, kept current by the entry's TextChanged handler; it is cleared
        /// whenever a different category is chosen or saved.
        /// </summary>
        string PatCatOthers;
        PatientMasterNewDatabase patientMasterNewDatabase;
        CategoryMasterDatabase categoryMasterDatabase;
        EditRepeatDatabase editRepeatDatabase;
        List<CategoryMaster> listitems;
        public PatientCategory()
        {
            InitializeComponent();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            editRepeatDatabase = new EditRepeatDatabase();
            categoryMasterDatabase = new CategoryMasterDatabase();
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            // The first parameter picks the row whose Extra1 is 'true'; the second is the form ID
            // used by the Extra3 subquery.
            listitems = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and 7=8 then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and 7=8 then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo", new[] { "", App.FormID }).ToList();
            if (listitems.Any())
            {
                DetailedList.ItemsSource = listitems;
            }
            else
            {
                // An empty local table means categories were never downloaded, so they are
                // fetched, then queried again, and the loading indicator covers the wait.
                Device.InvokeOnMainThreadAsync(async () =>
                {
                    Loading_activity.IsVisible = true;
                    await App.GetCategory();
                    listitems = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and 7=8 then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and 7=8 then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo", new[] { "", App.FormID }).ToList();
                    DetailedList.ItemsSource = listitems;
                    Loading_activity.IsVisible = false;
                });
            }
            try
            {
                // Refreshes categories again when the required-updates list flags this master for
                // update; if no entry matches, ElementAt throws and the empty catch lets
                // construction carry on without a refresh.
                if (App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRPatientCategory")).ElementAt(0).UpdateY_N == "Y")
                {
                    Device.InvokeOnMainThreadAsync(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetCategory();
                        listitems = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and 7=8 then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and 7=8 then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo", new[] { "", App.FormID }).ToList();
                        DetailedList.ItemsSource = listitems;
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch
            {

            }
            try
            {
                // Loads the stored patient for this form so the list can show the category already
                // saved.
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;
                        var savedCategoryCode = App.Patient_Master_List.ElementAt(0).PatientCategory;
                        // The saved code is passed three times: once to mark its row in Extra1,
                        // and twice so that Extra2 and Extra3 are filled only when the saved code
                        // is '8'. For example, a saved "8" marks the code-8 row and brings in its
                        // OTHSpecimanLabelNo.
                        DetailedList.ItemsSource = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and ? = '8' then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and ? = '8' then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo",new[] {savedCategoryCode, savedCategoryCode, savedCategoryCode, App.FormID }).ToList();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // With no stored patient there is no saved category, so the list is shown
                    // without a selected row.
                    DetailedList.ItemsSource = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and 7=8 then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and 7=8 then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo", new[] {"", App.FormID }).ToList();
                }
            }
            catch
            {

            }
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Replaces the whole navigation stack with a new tabbed root page instead of going
            // back.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        async void Next_Btn_Clicked(System.Object sender, System.EventArgs e)
        {
            // The category is read back from the database, because a tap on a row has already
            // written it there.
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            // Without a stored patient for this form there is nothing to save the category to.
            if (!App.Patient_Master_List.Any())
            {
                await DisplayAlert("RT-PCR", "Something went wrong\nPlease try again!", "OK");
                await Navigation.PopAsync();
                return;
            }
            if (string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).PatientCategory))
            {
                await DisplayAlert("RT-PCR", "Please Select Category!", "OK");
            }
            else
            {
                // Code "8" is the only category that requires the free-text details, which must be
                // non-blank and pass App.ValidateAlphaNumeric before anything is saved.
                if (App.Patient_Master_List.ElementAt(0).PatientCategory =="8")
                {
                    if (string.IsNullOrEmpty(PatCatOthers) || string.IsNullOrWhiteSpace(PatCatOthers))
                    {
                        await DisplayAlert("RT-PCR", "Please provide details of Other Category!", "OK");
                        return;
                    }
                    else
                    {
                        if (!(await App.ValidateAlphaNumeric(PatCatOthers, "Other Category")))
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // For other categories the details are dropped so that nothing left over from
                    // an earlier code-8 choice is stored.
                    PatCatOthers = null;
                }
                // Saves the category and its details for this form before moving on to the
                // clinical symptoms page.
                patientMasterNewDatabase.UpdatePatientCategory(App.Patient_Master_List.ElementAt(0).PatientCategory, PatCatOthers, App.FormID);
                await Navigation.PushAsync(new ClinicalSymptoms());
            }
        }

        void Btn_Sync_Clicked(System.Object sender, System.EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Shown when a tap lands on a field that is locked against editing.
            await DisplayAlert("RT-PCR", "Only blank fileds can be modified!", "OK");
        }

        /// <summary>
        /// Saves the tapped category at once, so leaving the page without pressing Next still keeps
        /// the choice.
        /// </summary>
        void DetailedList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var CategoryDetails = e.Item as CategoryMaster;
            if (CategoryDetails.PatCatCode == "8")
            {
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set PatientCategory = ?,PatientCategory_Other = ? where formid = ?", new[] { CategoryDetails.PatCatCode,PatCatOthers, App.FormID });
            }
            else
            {
                PatCatOthers = null;
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set PatientCategory = ?,PatientCategory_Other = ? where formid = ?", new[] { CategoryDetails.PatCatCode, PatCatOthers, App.FormID });
            }
            // Reloads the list with the tapped code so its row gets Extra1 and, when it is code 8,
            // the Extra2 and Extra3 markers.
            DetailedList.ItemsSource = categoryMasterDatabase.GetCategoryMaster("select *,case PatCatCode when  ? then 'true' else 'false' end Extra1, case WHEN PatCatCode = 8 and ? = '8' then 'True' else 'False' end Extra2," + "case WHEN PatCatCode = 8 and ? = '8' then (SELECT  OTHSpecimanLabelNo from PatientMaster where FormID = ?) end Extra3 from categoryMaster order by SeqNo", new[] { CategoryDetails.PatCatCode, CategoryDetails.PatCatCode, CategoryDetails.PatCatCode, App.FormID }).ToList();
        }

        private void Entry_otherCat_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only updates the field; the text reaches the database when a row is tapped or Next
            // is pressed.
            PatCatOthers = e.NewTextValue;
        }
    }
}
