/*
 * Lets the user choose one patient category for the current form and save it to that form's
 * patient record. The CategoryMaster column Extra4 serves as the selection flag. The constructor
 * clears it, the tap handler rewrites it, and the Next handler reads it back. The constructor
 * shows rows where Extra1 = '1', calls App.GetCategory and reloads when that list is empty or the
 * first RTPCRPatientCategory update entry is "Y", then pre-selects the stored patient's category.
 * Next writes the selected code to the patient and chooses the next page from PatientSignCode.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForHospitalPage : ContentPage
    {

        PatientMasterNewDatabase patientMasterNewDatabase;

        CategoryMasterDatabase categoryMasterDatabase;

        /// <summary>
        /// Backing list for CatDetailsList, replaced each time the table is queried again.
        /// </summary>
        List<CategoryMaster> listitems;

        public ForHospitalPage()
        {
            InitializeComponent();

            patientMasterNewDatabase = new PatientMasterNewDatabase();
            categoryMasterDatabase = new CategoryMasterDatabase();

            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

            // Clears any selection left from an earlier visit, so only the steps below can mark a
            // row.
            categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = null");

            // The CASE turns Extra4 into the text 'true' or 'false' for binding: null or 'false'
            // gives 'false', and any other value such as 'true' gives 'true'.
            listitems = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster where Extra1 = '1'").ToList();

            if (listitems.Any())
            {
                CatDetailsList.ItemsSource = listitems.ToList();
            }
            else
            {
                // The callback is not awaited, so the constructor keeps running. When
                // App.GetCategory finishes, the reloaded list replaces whatever ItemsSource the
                // later steps set.
                Device.InvokeOnMainThreadAsync(async () =>
                {
                    Loading_activity.IsVisible = true;
                    await App.GetCategory();

                    listitems = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster where Extra1 = '1'").ToList();
                    CatDetailsList.ItemsSource = listitems;
                    Loading_activity.IsVisible = false;
                });
            }

            try
            {
                List<RequiredUpdate> categoryUpdateEntries = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRPatientCategory"));

                // Only the first matching entry's flag decides. If there are no
                // RTPCRPatientCategory entries, ElementAt(0) throws and the empty catch skips the
                // refresh.
                List<RequiredUpdate> dueCategoryUpdates = categoryUpdateEntries.ElementAt(0).UpdateY_N == "Y" ? categoryUpdateEntries : new List<RequiredUpdate>();

                //----------------------------------Get CategoryMaster----------------------------------------

                if (dueCategoryUpdates.Any())
                {
                    Device.InvokeOnMainThreadAsync(async () =>
                    {

                        Loading_activity.IsVisible = true;
                        await App.GetCategory();

                        listitems = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster where Extra1 = '1'").ToList();
                        CatDetailsList.ItemsSource = listitems;

                        Loading_activity.IsVisible = false;

                    });
                }
            }
            catch { }


            try
            {
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();

                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        // The PatientName null check keeps a missing name from throwing. The label
                        // then shows just " - " and the FormID.
                        Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;

                        string catcode = App.Patient_Master_List.ElementAt(0).PatientCategory;

                        if (!string.IsNullOrEmpty(catcode))
                        {
                            // Doubling single quotes keeps a code such as O'B valid inside the SQL
                            // literal as O''B.
                            categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = 'true' where PatCatCode = '" + catcode.Replace("'", "''") + "'");
                        }

                        listitems = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster where Extra1 = '1'").ToList();
                        CatDetailsList.ItemsSource = listitems;
                    }
                    catch { }
                }
                else
                {
                    // With no stored patient for the form, every category row is listed, not only
                    // those with Extra1 = '1'.
                    listitems = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster").ToList();
                    CatDetailsList.ItemsSource = listitems;
                }

            }
            catch { }
        }

        private void CatDetailsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            CategoryMaster tappedCategory = e.Item as CategoryMaster;

            // A single UPDATE sets the tapped code's rows to 'true' and all others to 'false', so
            // one tap both selects and clears. A null PatCatCode is matched as an empty string.
            categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = case when PatCatCode = '" + (tappedCategory.PatCatCode ?? string.Empty).Replace("'", "''") + "' then 'true' else 'false' END");

            CatDetailsList.ItemsSource = categoryMasterDatabase.GetCategoryMaster("select *,(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 from CategoryMaster where Extra1 = '1'").ToList();
        }

        private async void Next_Btn_Clicked(object sender, EventArgs e)
        {

            PatientMasterNew patientMasterNew = new PatientMasterNew();

            // Read again here so the check and the later PatientSignCode test use the record as it
            // stands now.
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            // Without a stored patient for this form there is nothing to save the category to.
            if (!App.Patient_Master_List.Any())
            {
                await DisplayAlert("RT-PCR", "Something went wrong\nPlease try again!", "OK");
                await Navigation.PopAsync();
                return;
            }

            // Reads the flag the tap handler or constructor left. If several rows are 'true', the
            // first returned row wins.
            List<CategoryMaster> SelectedList = categoryMasterDatabase.GetCategoryMaster("Select * from CategoryMaster where Extra4 = 'true' and Extra1 = '1'").ToList();

            if (SelectedList.Any())
            {
                try
                {
                    patientMasterNew.PatientCategory = SelectedList.ElementAt(0).PatCatCode;
                }
                catch
                {
                    await DisplayAlert("RT-PCR", "Something went wrong\nPlease try again!", "OK");

                    await Navigation.PopAsync();
                    return;
                }
            }
            else
            {
                await DisplayAlert("RT-PCR", "Please select patient category!", "OK");
                return;
            }

            // patientMasterNew only carries the chosen code; the stored record is updated by
            // FormID.
            patientMasterNewDatabase.UpdateForHospitalCat(patientMasterNew.PatientCategory, App.FormID);

            // Only the exact text "0" leads to UnderlyingMedicalConditions. Any other value,
            // including null, goes to ClinicalSymptoms.
            if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "0")
            {
                await Navigation.PushAsync(new UnderlyingMedicalConditions());
            }
            else
            {
                await Navigation.PushAsync(new ClinicalSymptoms());
            }
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Replaces the app's root page, discarding the current navigation stack.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Does the same as the sync button: resets the root to a new TabViewPage.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
    }
}
