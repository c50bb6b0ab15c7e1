/*
 * Handles the user events of the hospitalisation details page. The state picker fills the district
 * picker from the local DistrictMaster table. Tapping a test type sets the shared LabType field
 * and stores the choice in the RT_PCR_TestType table, and LabType then filters every lab lookup,
 * search and refresh made through the lab popup. Lab and kit popups show lists cached in
 * App.Lab_List and App.rATKitTypes and fall back to them when the search text is cleared. When the
 * local lab query comes back empty, the labs are downloaded through App.GetLabList and the table
 * is read again.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Xml.Serialization;
using System.Net.Http;

namespace TorroTo
{
    public partial class hospitalisationDetails : ContentPage
    {
        private void B5_Picker_Hospital_State_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up the chosen state by the picker's SelectedIndex in App.State_List, so the
            // picker items must be in the same order as that list and a selection must exist.
            DistrictOfHospital = DistrictMasterDatabase.GetDistrictMaster("Select * from DistrictMaster where StateCode = ? order by DistrictName", App.State_List.ElementAt(B5_Picker_Hospital_State.SelectedIndex).StateCode).ToList();

            B5_Picker_Hospital_District.ItemsSource = DistrictOfHospital;
            // The items are district rows, and the picker shows each one by its DistrictName
            // property.
            B5_Picker_Hospital_District.ItemDisplayBinding = new Binding("DistrictName");
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {

            // Replaces the application's root page with a new navigation stack, so this page and
            // its back history are dropped.
            App.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        private async void Labname_Focused(object sender, FocusEventArgs e)
        {
            // Unfocusing at once makes the entry act as a trigger for the lab popup, so the user
            // never types a lab name.
            Labname.Unfocus();
            // LabType "B" means no test type has been tapped yet, so there is no filter for the
            // lab query.
            if (LabType == "B")
            {
                await DisplayAlert("RT-PCR", "Please select test type first!", "OK");
                return;
            }
            if (string.IsNullOrEmpty(Labname.Text))
            {
                // Labs come from the local table, filtered by the logged-in user's state and the
                // current LabType.
                popupLabs.IsVisible = true;
                App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                if (App.Lab_List.Any())
                {
                    DetailedList.ItemsSource = App.Lab_List;
                }
                else
                {
                    Loading_activity.IsVisible = true;
                    // Download errors are ignored and the table is read again anyway, so the popup
                    // can open with an empty list.
                    try
                    {
                        await App.GetLabList(App.LoginValues.FirstOrDefault().StateCode ?? "00");
                    }
                    catch { }
                    App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                    DetailedList.ItemsSource = App.Lab_List;
                    Loading_activity.IsVisible = false;
                }
            }
            else
            {
                // A filled entry is cleared first, so focusing it again lets the user pick a
                // different lab; after that the steps match the empty case.
                Labname.Text = null;
                App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                popupLabs.IsVisible = true;
                if (App.Lab_List.Any())
                {
                    DetailedList.ItemsSource = App.Lab_List;
                }
                else
                {
                    Loading_activity.IsVisible = true;
                    try
                    {
                        await App.GetLabList(App.LoginValues.FirstOrDefault().StateCode ?? "00");
                    }
                    catch { }
                    App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                    DetailedList.ItemsSource = App.Lab_List;
                    Loading_activity.IsVisible = false;
                }
            }
        }
        private void TestDetailsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as RT_PCR_TestType;

            // Test type "1" maps to "A" and shows the rapid antigen section. Any other test type
            // maps to "R". Labname_Focused treats "B" as the state where no test type has been
            // picked yet.
            if (selectedItem.TestTypeId == "1")
            {
                LabType = "A";
                Stack_RAT.IsVisible = true;
                Labname.Text = null;
                // The CASE returns the first non-empty label in the order TS, NS, BAL, ETA, NPS,
                // and it is aliased as TSLabel so it maps onto that property. For example, an
                // empty TSLabel and an NSLabel of "X" give "X".
                var sampleLabelRows = patientMasterNewDatabase.GetPatientMasterNew("select  CASE  when length(TSLabel) <> 0 then TSLabel " +
           "when length(NSLabel) <>0 then NSLabel " +
           "when length(BALLabel) <>0 then BALLabel " +
           "when length(ETALabel) <>0 then ETALabel " +
           "when length(NPSLabel) <>0 then NPSLabel " +
           " END TSLabel from PatientMasterNew where FormID = '" + App.FormID + "'");
                // If the form has no row, ElementAt throws and the catch leaves the sample entry
                // unchanged.
                try
                {
                    Entry_SampleID.Text = sampleLabelRows.ElementAt(0).TSLabel;
                    // An existing sample label locks the field; without one, the user types the
                    // sample ID.
                    if (!string.IsNullOrEmpty(Entry_SampleID.Text))
                    {
                        Entry_SampleID.IsEnabled = false;
                    }
                    else
                    {
                        Entry_SampleID.IsEnabled = true;
                    }
                }
                catch
                {

                }

            }
            else
            {
                LabType = "R";
                Entry_SampleID.Text = null;
                Stack_RAT.IsVisible = false;
                Labname.Text = null;
            }

            // Sets Call1 to 'true' on the tapped type and to 'false' on every other row, so only
            // one type is marked.
            rT_PCR_TestTypeDatabase.CustomRT_PCR_TestType("update RT_PCR_TestType set Call1 = case when TestTypeId = '" + selectedItem.TestTypeId + "' then 'true' else 'false' END");
            // The list is read again so it shows the new flags, and ifnull shows a missing Call1
            // as 'false'.
            TestDetailsList.ItemsSource = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType("select *,(case ifnull(Call1,'false') when 'false' then 'false' else 'true' end)Call1 from RT_PCR_TestType").ToList();

        }

        private void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as LabList;
            Labname.Text = selectedItem.LabName;
            popupLabs.IsVisible = false;
        }
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            popupLabs.IsVisible = false;
        }



        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(searchBar.Text))
            {
                // The search uses the same state and LabType filters as the full list.
                DetailedList.ItemsSource = labListDatabase.SearchLabList(searchBar.Text, App.LoginValues.ElementAt(0).StateCode, LabType);
            }
            else
            {
                // Clearing the search restores the cached App.Lab_List without running a new
                // query.
                DetailedList.ItemsSource = App.Lab_List;
            }
        }

        private async void PopupSubmitBtn_Clicked(object sender, EventArgs e)
        {
            // The preview page is keyed by App.FormID, and both popups are hidden only after the
            // push completes.
            await Navigation.PushAsync(new PreviewDetailsFilledPage(App.FormID));
            popupDetails.IsVisible = false;
            popupRATDetails.IsVisible = false;
        }

        private void PopupEditBtn_Clicked(object sender, EventArgs e)
        {
            // Editing restarts the flow with PersonDetails as the new root page.
            App.Current.MainPage = new NavigationPage(new PersonDetails());
            popupDetails.IsVisible = false;
        }

        private async void RefreshLabsBtn_Clicked(object sender, EventArgs e)
        {
            var updateStateLabs = await DisplayAlert("RT-PCR", "Are you sure you want to update lab list?\n" +
                "This may takes a few minutes", "Yes, Update Labs", "No, Cancel");
            if (updateStateLabs)
            {
                Labs_Loading_activity.IsVisible = true;
                // Downloads the labs for the login state first, then reads the table again
                // filtered by LabType.
                await App.GetLabList(App.LoginValues.ElementAt(0).StateCode);
                App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                DetailedList.ItemsSource = App.Lab_List;
                Labs_Loading_activity.IsVisible = false;
                var updateAllLabs = await DisplayAlert("RT-PCR", "All Labs for your State has been updated successfully\n" +
                    "Click 'Update All' to update list of Labs for the entire country", "Update All", "Don't Update Others");
                if (updateAllLabs)
                {
                    Labs_Loading_activity.IsVisible = true;
                    // The alert text describes "00" as the whole country, but the list read back
                    // is still filtered to the user's state.
                    await App.GetLabList("00");
                    App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                    DetailedList.ItemsSource = App.Lab_List;
                    Labs_Loading_activity.IsVisible = false;
                }
            }
        }

        private async void RefreshKitType_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            await App.GetRATKitType();
            // Only the cache is refreshed here; Kitname_Focused binds the updated list the next
            // time the popup opens.
            App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
            Loading_activity.IsVisible = false;
        }

        private void Kit_SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Kit_SearchBar.Text))
            {
                // The wildcards on both sides match the text anywhere in KitDesc, so "abc" becomes
                // "%abc%".
                Kit_DetailedList.ItemsSource = rATKitTypeDatabase.GetRATKitType("select * from RATKitType where KitDesc like ?", "%" + Kit_SearchBar.Text + "%");
            }
            else
            {
                Kit_DetailedList.ItemsSource = App.rATKitTypes;
            }
        }

        private void Kit_DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as RATKitType;
            Kitname.Text = selectedItem.KitDesc;
            popupKitType.IsVisible = false;
        }

        private void Kit_Cancel_Clicked(object sender, EventArgs e)
        {
            popupKitType.IsVisible = false;
        }

        private void Kitname_Focused(object sender, FocusEventArgs e)
        {
            Kitname.Unfocus();
            // Both branches open the popup with the full cached list; the else branch clears the
            // previous kit first.
            if (string.IsNullOrEmpty(Kitname.Text))
            {
                popupKitType.IsVisible = true;
                Kit_DetailedList.ItemsSource = App.rATKitTypes;
            }
            else
            {
                Kitname.Text = null;
                popupKitType.IsVisible = true;
                Kit_DetailedList.ItemsSource = App.rATKitTypes;
            }
        }

        private void B5_picker_Date_of_Hospitalisation_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Writes the picked date as a two-digit day, a two-digit month and a four-digit year,
            // separated by hyphens.
            Entry_Date_of_Hospitalisation.Text = B5_picker_Date_of_Hospitalisation.Date.ToString("dd-MM-yyyy");
        }

        private void Entry_Date_of_Hospitalisation_Focused(object sender, FocusEventArgs e)
        {
            // On first focus, the entry gets the picker's current date, so it shows a value even
            // if the picker is dismissed.
            if (string.IsNullOrEmpty(Entry_Date_of_Hospitalisation.Text))
            {
                Entry_Date_of_Hospitalisation.Text = B5_picker_Date_of_Hospitalisation.Date.ToString("dd-MM-yyyy");
            }

            Entry_Date_of_Hospitalisation.Unfocus();

            // Posting the call to the main thread runs it after the current focus event has
            // finished, so the picker opens once the entry has lost focus.
            Device.BeginInvokeOnMainThread(() => B5_picker_Date_of_Hospitalisation.Focus());
        }

        private void Rdo_Hospatilized_Yes_Clicked(object sender, EventArgs e)
        {
            // "Yes" shows both sections; "No" hides only the confirm section and leaves the title
            // visible.
            Stack_HospitalConfirmYes.IsVisible = true;
            Stack_Hospital_Title.IsVisible = true;
        }

        private void Rdo_Hospatilized_No_Clicked(object sender, EventArgs e)
        {
            Stack_HospitalConfirmYes.IsVisible = false;
        }
    }
}
