/*
 * Shows a tickable list of medical conditions for the current form and saves the ticked codes back
 * to the patient record. The MedicalConditions table's Extra1 column is the shared tick state: the
 * constructor clears it, then sets 'true' for each code in the patient's stored
 * PreExistingConditions. Tapping a row flips Extra1 in the database and rebinds the list. Next
 * reads the rows where Extra1 is 'true', joins their codes with commas and saves them with the
 * free-text entry for App.FormID, then opens hospitalisationDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TorroTo
{
    public partial class UnderlyingMedicalConditions : ContentPage
    {
        MedicalConditionsDatabase medicalConditionsDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;
        public UnderlyingMedicalConditions()
        {
            InitializeComponent();
            patientMasterNewDatabase = new PatientMasterNewDatabase();

            medicalConditionsDatabase = new MedicalConditionsDatabase();
            // Clears every tick first so that ticks left in the table from an earlier visit do not
            // carry over to this form.
            medicalConditionsDatabase.CustomMedicalConditions("update MedicalConditions set Extra1 = null");
            List<MedicalConditions> medicalconditionlist = medicalConditionsDatabase.FillMedicalConditions();
            DetailedList.ItemsSource = medicalconditionlist;
            // Sizes the list at 40 units per row, so 10 conditions give a height of 400.
            DetailedList.HeightRequest = medicalconditionlist.Count() * 40;
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;

            Lbl_FormID.Text = "FormID : " + App.FormID;

            try
            {
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();

                if (App.Patient_Master_List.Any())
                {
                    Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;
                    
                    B4_Entry_AnyOthermedicalCondition.Text = App.Patient_Master_List.ElementAt(0).PreExistingConditions_Others;

                    try
                    {
                        string PCMC_Text;
                        try
                        {
                            // A trailing comma is dropped before splitting; otherwise "A,B," would
                            // yield an empty third code. If PreExistingConditions is null,
                            // EndsWith throws and the catch falls back to an empty string.
                            if (App.Patient_Master_List.ElementAt(0).PreExistingConditions.EndsWith(","))
                            {
                                PCMC_Text = App.Patient_Master_List.ElementAt(0).PreExistingConditions.Remove(App.Patient_Master_List.ElementAt(0).PreExistingConditions.Length - 1, 1);
                            }
                            else
                            {
                                PCMC_Text = App.Patient_Master_List.ElementAt(0).PreExistingConditions;
                            }
                        }
                        catch
                        {
                            PCMC_Text = "";
                        }

                        string[] PCMC_Codes = PCMC_Text.Split(',');
                        // Builds one "?" per code, so "A,B" gives "?,?", and the codes go in as
                        // parameters rather than being pasted into the SQL.
                        string PCMC_Placeholders = string.Join(",", PCMC_Codes.Select(code => "?"));
                        medicalConditionsDatabase.CustomMedicalConditions("update MedicalConditions set Extra1 = 'true' where MedicalConditionCode in (" + PCMC_Placeholders + ")", PCMC_Codes);

                        // Reloads after the update so the list shows the restored ticks.
                        List<MedicalConditions> medicalConditions = medicalConditionsDatabase.FillMedicalConditions();
                        DetailedList.ItemsSource = medicalConditions;
                    }
                    catch
                    {

                    }
                }
            }catch
            {

            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage()); ;
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage()); ;
        }

        async private void Next_Btn_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;

            string PCMC_Text = "";
            PatientMasterNew model = new PatientMasterNew();

            List<MedicalConditions> tickedConditions = medicalConditionsDatabase.GetMedicalConditions("select MedicalConditionCode,MedicalConditionDesc,SeqNo,Extra1,Extra2,Extra3,Extra4 " +
                                                                                          "from MedicalConditions where Extra1 in ('true')").ToList();

            // When nothing is ticked, PreExistingConditions is left unset on the model and that
            // value is passed to the update.
            if (tickedConditions.Any())
            {
                // Joins codes with commas and no trailing comma, e.g. A and B give "A,B".
                for (int i = 0; i < tickedConditions.Count(); i++)
                {
                    if (string.IsNullOrEmpty(PCMC_Text))
                    {
                        PCMC_Text = tickedConditions.ElementAt(i).MedicalConditionCode;
                    }
                    else
                    {
                        PCMC_Text = PCMC_Text + "," + tickedConditions.ElementAt(i).MedicalConditionCode;
                    }
                }
                model.PreExistingConditions = PCMC_Text;
            }

            model.PreExistingConditions_Others = B4_Entry_AnyOthermedicalCondition.Text;

            // Only the two condition fields of the row for App.FormID are written, not the whole
            // model.
            patientMasterNewDatabase.UpdateMedicalConditions(model.PreExistingConditions, model.PreExistingConditions_Others, App.FormID);

            await Navigation.PushAsync(new hospitalisationDetails());
            // Hides the spinner only after the next page has been pushed.
            Loading_activity.IsVisible = false;
        }

        private void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MedicalConditions medicalConditions = e.Item as MedicalConditions;

            // Toggles the tapped code: null or 'false' becomes 'true', 'true' becomes 'false', and
            // any other value becomes 'true'.
            medicalConditionsDatabase.CustomMedicalConditions("update MedicalConditions set Extra1 = (case ifnull(Extra1,'false') when 'false' then 'true'  " +
                "when 'true' then 'false' else 'true' END) where MedicalConditionCode = ?", medicalConditions.MedicalConditionCode);
            // Rebinds a fresh list because the change was made in the database, not on the bound
            // items.
            List<MedicalConditions> medicalconditionlist2 = medicalConditionsDatabase.FillMedicalConditions();
            DetailedList.ItemsSource = medicalconditionlist2;
        }
    }
}
