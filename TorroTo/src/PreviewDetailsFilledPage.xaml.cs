/*
 * Shows a read-only preview of one stored form and then lets the user submit it, save it as a
 * draft, leave, edit or delete it. The constructor loads the record for the form ID into the
 * shared App.Patient_Master_List and trims one trailing comma from three text fields. It binds the
 * rows from GetPreview to the list, then validates the record on the main thread and, if a message
 * comes back, disables save and submit and sends the user to PersonDetails. Submit, draft and
 * delete each confirm first, write a status triple for App.FormID through UpdateFormID, and
 * replace the main page with a new TabViewPage. Every handler relies on App.FormID and
 * App.Patient_Master_List as the constructor set them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviewDetailsFilledPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and reused by every handler.
        /// </summary>
        private PatientMasterNewDatabase patientMasterNewDatabase;
        /// <summary>
        /// Rows returned by GetPreview, kept as the list view's ItemsSource.
        /// </summary>
        private List<PatientMasterNew> listofPreview;

        public PreviewDetailsFilledPage(string formID)
        {
            InitializeComponent();
            // Handlers use App.FormID rather than this parameter, so they act on whatever value
            // App.FormID holds when a button is tapped.
            App.FormID = formID;
            Lbl_Preview.Text = "Preview of BRARODEX ID " + formID;
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            // FinalSubmit later reads element 0 of this list. An empty result makes ElementAt(0)
            // throw; the catches below absorb that, but FinalSubmit does not.
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            String SYMPTOMS;
            // Each of the three blocks drops exactly one trailing comma: "Fever,Cough," becomes
            // "Fever,Cough", while "Fever,," becomes "Fever,". A null field or an empty list
            // throws, and the catch substitutes "".
            try
            {
                if (App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.EndsWith(","))
                {
                    SYMPTOMS = App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.Remove(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.Length - 1, 1);
                }
                else
                {
                    SYMPTOMS = App.Patient_Master_List.ElementAt(0).ClinicalSymptoms;
                }
            }
            catch
            {
                SYMPTOMS = "";
            }
            String PRE_EXISTING;
            try
            {
                if (App.Patient_Master_List.ElementAt(0).PreExistingConditions.EndsWith(",") )
                {
                    PRE_EXISTING = App.Patient_Master_List.ElementAt(0).PreExistingConditions.Remove(App.Patient_Master_List.ElementAt(0).PreExistingConditions.Length - 1, 1);
                }

                else
                {
                    PRE_EXISTING = App.Patient_Master_List.ElementAt(0).PreExistingConditions;
                }
            }
            catch
            {
                PRE_EXISTING = "";
            }
            String SPECIMEN_CODE;
            try
            {
                if (App.Patient_Master_List.ElementAt(0).SpecimenCode.EndsWith(","))
                {
                    SPECIMEN_CODE = App.Patient_Master_List.ElementAt(0).SpecimenCode.Remove(App.Patient_Master_List.ElementAt(0).SpecimenCode.Length - 1, 1);
                }
                else
                {
                    SPECIMEN_CODE = App.Patient_Master_List.ElementAt(0).SpecimenCode;
                }
            }
            catch
            {
                SPECIMEN_CODE = "";
            }

            // Builds the preview from the trimmed strings, not from the raw stored values.
            listofPreview = patientMasterNewDatabase.GetPreview(formID,SYMPTOMS,PRE_EXISTING,SPECIMEN_CODE).ToList();
            DetailedList.ItemsSource = listofPreview;
            // Runs after the constructor returns, so the preview can appear briefly before the
            // alert and redirect.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Queries the database again instead of reusing App.Patient_Master_List.
                String Msg = await App.ValidateDetails(patientMasterNewDatabase.GetDataByFormID(formID).ToList());
                if (!String.IsNullOrEmpty(Msg))
                {
                    Btn_Save.IsEnabled = false;
                    Btn_Submit.IsEnabled = false;
                    await DisplayAlert("RT-PCR", "Sorry, Following fields have invalid values. Please edit the form and try again!\n\n" + Msg, "OK");
                    // Setting MainPage discards the whole navigation stack, not just this page.
                    Application.Current.MainPage = new NavigationPage(new PersonDetails());
                }
            });
        }

        private async void FinalSubmit_Clicked(object sender, EventArgs e)
        {
            // A null or empty TestTypeCode skips the confirmation, shows an error and pops this
            // page.
            if (!String.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).TestTypeCode))
            {
                // Only test type "1" also requires RAT_Result. Any other code goes straight to the
                // confirmation.
                if (App.Patient_Master_List.ElementAt(0).TestTypeCode == "1")
                {
                    if (!String.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RAT_Result))
                    {
                        var SubmitConfirm = await DisplayAlert("RT-PCR", "Sure want to submit this BRARODEX sample? \n\nOnce Submitted you cannot change/delete the BRARODEX", "Submit", "Cancel");
                        if (SubmitConfirm)
                        {
                            // Writes isSync "S", FormStatus "F" and CurrentStatus "F". The draft
                            // and delete handlers use the same statement with different values.
                            patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "F", "F", App.FormID);
                            Application.Current.MainPage = new NavigationPage(new TabViewPage());
                        }
                        else
                        {
                            // Cancelling leaves the page and the stored record unchanged.
                            return;
                        }
                    }
                    else
                    {
                        // Missing RAT_Result writes nothing and returns to the previous page on
                        // the navigation stack.
                        await DisplayAlert("RT-PCR", "Please Update result first", "OK");
                        await Navigation.PopAsync();
                    }

                }
                else
                {
                    var SubmitConfirm = await DisplayAlert("RT-PCR", "Sure want to submit this BRARODEX sample? \n\nOnce Submitted you cannot change/delete the BRARODEX", "Submit", "Cancel");
                    if (SubmitConfirm)
                    {
                        patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "F", "F", App.FormID);
                        Application.Current.MainPage = new NavigationPage(new TabViewPage());
                    }
                    else
                    {
                        return;
                    }
                }
              
            }
            else
            {
                await DisplayAlert("RT-PCR", "Something went wrong\nPlease re-verify the form!", "OK");
                await Navigation.PopAsync();
            }
        }
        private async void SaveDraftBtn(object sender, EventArgs e)
        {
            var saveConfirm = await DisplayAlert("RT-PCR", "BRARODEX as Draft will be saved. You need to use SUBMIT option/button to finally submit the sample.\nSure want to save this form?", "Save", "Cancel");
            if (saveConfirm)
            {
                // Same statement as submit, but with FormStatus "D" and CurrentStatus "I".
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "D", "I", App.FormID);
                Application.Current.MainPage = new NavigationPage(new TabViewPage());
            }  
        }
        private async void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Leaving writes nothing to the database; the record keeps whatever status it already
            // had.
            var leaveConfirm = await DisplayAlert("RT-PCR", "The BRARODEX form will be available under Saved/Incomplete option on home screen. Need to use SUBMIT option/button to finally Submit the BRARODEX sample.\nSure Want to leave this screen? ", "Yes", "No");
            if (leaveConfirm)
            {
                Application.Current.MainPage = new NavigationPage(new TabViewPage());
            }
        }
        private void EditBtn_Clicked(object sender, EventArgs e)
        {
            // Switches to PersonDetails with no confirmation and no database write.
            Application.Current.MainPage = new NavigationPage(new PersonDetails());
        }
        private async void DeleteBtn_Clicked(object sender, EventArgs e)
        {
            var deleteConfirm = await DisplayAlert("RT-PCR", "Are you sure you want to delete this form?", "Yes", "No");
            if (deleteConfirm)
            {
                // The row stays in the table and is only marked with status "R" in both status
                // columns.
                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set isSync =?,FormStatus =?,CurrentStatus=? where FormID = ?", "S", "R", "R", App.FormID);
                Application.Current.MainPage = new NavigationPage(new TabViewPage());
            }
        }
    }
}
