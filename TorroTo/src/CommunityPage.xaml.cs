/*
 * Lets the user choose where a sample was collected and one patient category for the current form,
 * then saves both and moves to the next page. The CategoryMaster table's Extra4 column acts as the
 * selection flag. It is cleared when the page opens, set to 'true' for the patient's saved
 * category, and rewritten on each tap so only the tapped row is 'true'. After every flag change
 * the list is re-queried from the table. Next reads the flagged row back, writes both codes with
 * UpdateCommunity and picks the following page from the patient's PatientSignCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public partial class CommunityPage : ContentPage
    {
        CategoryMasterDatabase categoryMasterDatabase;
        SampleCollectedFromDatabase sampleCollectedFromDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;
        /// <summary>
        /// Category rows with Extra1 = '0' as last read from the table; it is replaced after every
        /// flag change.
        /// </summary>
        List<CategoryMaster> listitems;
        /// <summary>
        /// Picker source; the picker's SelectedIndex is used directly as an index into this list,
        /// both when restoring and when saving.
        /// </summary>
        List<SampleCollectedFrom> ListSammpleCollectedFrom;

        public CommunityPage()
        {
            InitializeComponent();
            // Shows the coordinates already held on App; nothing here refreshes them.
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            categoryMasterDatabase = new CategoryMasterDatabase();
            sampleCollectedFromDatabase = new SampleCollectedFromDatabase();

            //Master population of Sample CollectedFrom
            ListSammpleCollectedFrom = sampleCollectedFromDatabase.FillSampleCollectedFrom().ToList();

            Picker_SampleCollectedFrom.ItemsSource = ListSammpleCollectedFrom;
            // Each picker entry shows CollectionPointDesc, while the saved value is
            // CollectionPointCode.
            Picker_SampleCollectedFrom.ItemDisplayBinding = new Binding("CollectionPointDesc");

            // Clears every flag, so a category left selected on an earlier visit is not shown
            // unless it matches the saved patient below.
            this.categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = null");

            // The case expression turns a null or 'false' flag into 'false' and any other value
            // into 'true'. Only rows with Extra1 = '0' are listed, the same filter Next uses.
            listitems = this.categoryMasterDatabase.GetCategoryMaster("select *," +
                 "(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 " +
                 "from CategoryMaster where Extra1 = '0'").ToList();


            try
            {
                if (listitems.Any())
                {
                    CatDetailsList.ItemsSource = listitems.ToList();
                }
                else
                {
                    // With an empty table, categories are fetched and the list re-queried
                    // asynchronously. The constructor returns before this finishes, and the
                    // spinner covers the wait.
                    Device.InvokeOnMainThreadAsync(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetCategory();
                        listitems = this.categoryMasterDatabase.GetCategoryMaster("select *," +
                         "(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 " +
                         "from CategoryMaster where Extra1 = '0'").ToList();
                        CatDetailsList.ItemsSource = listitems;
                        Loading_activity.IsVisible = false;
                    });
                }

                try
                {
                    // A 'Y' for the category master in the update list triggers the same fetch and
                    // reload. If no entry matches, ElementAt(0) throws and the empty catch skips
                    // the refresh.
                    if (App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRPatientCategory")).ElementAt(0).UpdateY_N == "Y")
                    {
                        Device.InvokeOnMainThreadAsync(async () =>
                        {
                            Loading_activity.IsVisible = true;
                            await App.GetCategory();
                            listitems = this.categoryMasterDatabase.GetCategoryMaster("select *," +
                                 "(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 " +
                                 "from CategoryMaster where Extra1 = '0'").ToList();
                            CatDetailsList.ItemsSource = listitems;
                            Loading_activity.IsVisible = false;
                        });
                    }
                }
                catch
                {
                }

                // Stores this form's patient rows on App, where Next_Btn_Clicked also reads them.
                App.Patient_Master_List = (from s in patientMasterNewDatabase.GetDataByFormID(App.FormID)
                                           select s).ToList();
                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        // Only the first row is used for the heading and for restoring choices.
                        Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;

                        var savedPatient = App.Patient_Master_List.ElementAt(0);
                        try
                        {
                            if (!string.IsNullOrEmpty(savedPatient.SampleCollectedFromCode))
                            {
                                // FindIndex gives -1 when the saved code is not in the list, which
                                // leaves the picker without a selection.
                                Picker_SampleCollectedFrom.SelectedIndex = ListSammpleCollectedFrom.FindIndex(x => x.CollectionPointCode == savedPatient.SampleCollectedFromCode);
                            }

                            var savedCategoryCode = App.Patient_Master_List.ElementAt(0).PatientCategory;
                            if (!string.IsNullOrEmpty(savedCategoryCode))
                            {
                                // Apostrophes are doubled so the code stays one SQL literal; for
                                // example O'B becomes 'O''B'.
                                this.categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = 'true' " +
                                    "where PatCatCode = '" + savedCategoryCode.Replace("'", "''") + "'");
                            }
                            // Re-queries so the restored flag appears in the list.
                            listitems = this.categoryMasterDatabase.GetCategoryMaster("select *," +
                                "(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 " +
                                "from CategoryMaster where Extra1 = '0'").ToList();
                            CatDetailsList.ItemsSource = listitems;
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the root page with a new navigation stack, which drops the current page
            // history.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Does the same as Button_Clicked.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Validates the picker and the category flag, saves both, then navigates. Each failed
        /// check shows an alert and returns without saving.
        /// </summary>
        private async void Next_Btn_Clicked(object sender, EventArgs e)
        {
            // Without a stored patient for this form there is nothing to save the choices to.
            if (!App.Patient_Master_List.Any())
            {
                await DisplayAlert("RT-PCR", "Something went wrong\nPlease try again!", "OK");
                await Navigation.PopAsync();
                return;
            }
            PatientMasterNew p = new PatientMasterNew();
            if (Picker_SampleCollectedFrom.SelectedIndex != -1)
            {
                p.SampleCollectedFromCode = ListSammpleCollectedFrom.ElementAt(Picker_SampleCollectedFrom.SelectedIndex).CollectionPointCode;
            }
            else
            {
                await DisplayAlert("RT-PCR", "Please select Sample collected from first!", "OK");
                Picker_SampleCollectedFrom.Focus();
                return;
            }
            // The choice is read from the table rather than from listitems, so it reflects the
            // last tap. If several rows were flagged, the first returned wins.
            var selectedCategories = categoryMasterDatabase.GetCategoryMaster("Select * from CategoryMaster where Extra4 = 'true' and Extra1 = '0'").ToList();
            if (selectedCategories.Any())
            {
                try
                {
                    p.PatientCategory = selectedCategories.ElementAt(0).PatCatCode;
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
            // Writes both codes against App.FormID.
            patientMasterNewDatabase.UpdateCommunity(p.SampleCollectedFromCode, p.PatientCategory, App.FormID);
            // A PatientSignCode of "0" skips the symptoms page and goes to underlying conditions.
            if (App.Patient_Master_List.ElementAt(0).PatientSignCode == "0")
            {
                await Navigation.PushAsync(new UnderlyingMedicalConditions());
            }
            else
            {
                // Any PatientSignCode other than "0", including null, leads to the symptoms page.
                await Navigation.PushAsync(new ClinicalSymptoms());
            }
        }

        /// <summary>
        /// One UPDATE sets the tapped row to 'true' and every other row to 'false', then the list
        /// is re-queried. A null PatCatCode produces '' in the SQL, so no row matches and all flags
        /// become 'false'.
        /// </summary>
        private void CatDetailsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var tappedCategory = e.Item as CategoryMaster;
            this.categoryMasterDatabase.customCategoryMaster("update CategoryMaster set Extra4 = case " +
                "when PatCatCode = '" + tappedCategory.PatCatCode?.Replace("'", "''") + "' then 'true' else 'false' END");
            CatDetailsList.ItemsSource = this.categoryMasterDatabase.GetCategoryMaster("select *," +
                                "(case ifnull(Extra4,'false') when 'false' then 'false' else 'true' end)Extra4 " +
                                "from CategoryMaster where Extra1 = '0'").ToList();
        }
    }
}
