/*
 * Lists the patient forms that are still incomplete and lets the user search them and act on a
 * tapped form. The constructor loads rows whose CurrentStatus is 'I' and whose IsSync is not 'S'.
 * It also computes a display flag and a colour for each row. Tapping a row opens a menu that
 * depends on FormStatus, TestTypeCode and RAT_Result. Edit and update store the form's id and rows
 * in static App fields before pushing the next page. Delete, submit and the sync button replace
 * the main page with a new TabViewPage, so every list is rebuilt rather than popped back to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public partial class IncompleteFormsPage : ContentPage
    {
        /// <summary>
        /// The unfiltered result of the constructor query, kept so that a failed search can restore
        /// the full list.
        /// </summary>
        List<PatientMasterNew> PatientList;
        PatientMasterNewDatabase patientMasterNewDatabase;

        public IncompleteFormsPage ()
		{
			InitializeComponent ();

            patientMasterNewDatabase = new PatientMasterNewDatabase();
            // Extra4 becomes the text 'true' only when RepeatedSample is '1'. Extra5 is '#FF4500'
            // when IsSync is 'M'. Otherwise it is 'White' when TestTypeCode is null or '0', and
            // '#dcf2e0' for any other code. For example, IsSync 'N' with TestTypeCode '2' gives
            // '#dcf2e0'. The newest FormID comes first.
            PatientList = patientMasterNewDatabase.GetPatientMasterNew("Select *,(case when RepeatedSample = '1' then 'true' else 'false' end)Extra4,(case IsSync when 'M' then '#FF4500' else (case IFNULL(TestTypeCode,'0') when '0' then 'White' else '#dcf2e0' end)end)Extra5 from patientmasterNew where CurrentStatus = 'I' and IFNULL(IsSync,'') != 'S' order by FormID DESC").ToList();
            DetailedList.ItemsSource = PatientList;
            try
            {
                // The recheck marker shows when at least one row has IsSync "M", the same rows
                // that get the '#FF4500' colour. Any exception here hides the marker.
                if (PatientList.FindAll(X => X.IsSync == "M").Any())
                {
                    RecheckColor.IsVisible = true;
                }
                else { RecheckColor.IsVisible = false; }
            }catch { RecheckColor.IsVisible = false; }
        }
        
        async void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string action;
            var CurrentRecord = (e.Item as PatientMasterNew);
            // A null or empty FormStatus, or any value other than "D", offers only Edit and
            // Delete. Only "D" forms reach the fuller menu below.
            if (string.IsNullOrEmpty(CurrentRecord.FormStatus) || CurrentRecord.FormStatus != "D")
            {
                action = await DisplayActionSheet("RT-PCR", "Cancel", null, "Edit Form", "Delete Entry");

                if (action == "Edit Form")
                {
                    // The form id and all of its rows are placed in static App state before the
                    // push, so they are already set when PersonDetails opens.
                    App.FormID = CurrentRecord.FormID;
                    App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(CurrentRecord.FormID).ToList();
                    await Navigation.PushAsync(new PersonDetails());
                }
                else if (action == "Delete Entry")
                {

                    var deleteConfirm = await this.DisplayAlert("RT-PCR", "Are you sure you want to delete this form?", "Yes", "No");
                    if (deleteConfirm == true)
                    {
                        App.FormID = CurrentRecord.FormID;
                        // The delete keeps the row and sets IsSync to "S" and both status columns
                        // to "R". Because IsSync is now "S", the row no longer matches this page's
                        // query.
                        patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "R", "R", App.FormID);
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                }
            }
            else
            {
                App.FormID = CurrentRecord.FormID;
                // TestTypeCode "1" with an empty RAT_Result offers "Update Result" in place of
                // "Final Submit". Every other case offers "Final Submit".
                if (!string.IsNullOrEmpty(CurrentRecord.TestTypeCode) & CurrentRecord.TestTypeCode == "1")
                {
                    if (!string.IsNullOrEmpty(CurrentRecord.RAT_Result))
                    {
                        action = await DisplayActionSheet("RT-PCR", "Cancel", null, "Final Submit", "Preview Form", "Edit Form", "Delete Entry");
                    }
                    else
                    {
                        action = await DisplayActionSheet("RT-PCR", "Cancel", null, "Update Result", "Preview Form", "Edit Form", "Delete Entry");
                    }
                }
                else
                {
                    action = await DisplayActionSheet("RT-PCR", "Cancel", null, "Final Submit", "Preview Form", "Edit Form", "Delete Entry");
                }
                if (action == "Final Submit")
                {
                    bool Submit = await this.DisplayAlert("RT-PCR", "Sure want to submit this form? \n\nOnce Submitted you cannot change/delete the BRARODEX", "Submit", "Cancel");
                    if (Submit == true)
                    {
                        List<PatientMasterNew> formRows = patientMasterNewDatabase.GetDataByFormID(CurrentRecord.FormID).ToList();
                        // Validation covers every row stored under this FormID. A non-empty result
                        // lists the bad fields, blocks the submit and makes PersonDetails the new
                        // root page.
                        string invalidFields = await App.ValidateDetails(formRows);
                        if (!string.IsNullOrEmpty(invalidFields))
                        {
                            
                            await this.DisplayAlert("RT-PCR", "Sorry, Following fields have invalid values. Please edit the form and try again!\n\n"+ invalidFields, "OK");
                            Application.Current.MainPage = new NavigationPage(new PersonDetails());
                        }
                        else
                        {
                            // A valid submit sets FormStatus and CurrentStatus to "F" and IsSync
                            // to "S". This takes the form off the list, because IsSync "S" is
                            // excluded by the query.
                            patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "F", "F", App.FormID);
                            Application.Current.MainPage = new NavigationPage(new TabViewPage());
                        }
                    }
                }
                else if (action == "Update Result")
                {
                    App.FormID = CurrentRecord.FormID;
                    App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(CurrentRecord.FormID).ToList();
                    await Navigation.PushAsync(new hospitalisationDetails());
                }
                else if (action == "Preview Form")
                {
                    // The preview receives the FormID directly instead of reading it from the App
                    // fields.
                    await Navigation.PushAsync(new PreviewDetailsFilledPage(CurrentRecord.FormID));
                }
                else if (action == "Edit Form")
                {
                    App.FormID = CurrentRecord.FormID;
                    App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(CurrentRecord.FormID).ToList();
                    await Navigation.PushAsync(new PersonDetails());
                }
                else if (action == "Delete Entry")
                {
                    // App.FormID is set before the confirmation, so it changes even if the user
                    // answers No.
                    App.FormID = CurrentRecord.FormID;
                    var deleteConfirm = await this.DisplayAlert("RT-PCR", "Are you sure you want to delete this form?", "Yes", "No");
                    if (deleteConfirm == true)
                    {
                        App.FormID = CurrentRecord.FormID;
                        patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "R", "R", App.FormID);
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                }
            }
        }

        private void Srh_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The search text is wrapped in % on both sides, so "ram" becomes "%ram%". Each
                // keystroke runs a new query.
                DetailedList.ItemsSource = patientMasterNewDatabase.SearchIncomplete("%" + Srh_Search.Text + "%").ToList(); 
            }
            catch
            {
                // On any failure the list falls back to the rows loaded in the constructor.
                DetailedList.ItemsSource = PatientList;
            }
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // No sync work happens in this handler; it only rebuilds the root tab page.
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
    }
}
