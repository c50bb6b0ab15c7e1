/*
 * Lets the user tick clinical symptoms for the current form, choose an onset date and save both to
 * the patient record. The constructor clears the tick flag (Extra1) on every ClinicalSymptom row.
 * It then re-ticks the codes stored on the first patient row matching App.FormID and restores that
 * row's onset date and free-text "others" value. Tapping a row flips that symptom's Extra1 in the
 * database and rebinds the list, so the table, not the list view, holds the selection. Next joins
 * the ticked codes with commas, checks that a symptom or other text and a date are present,
 * updates the patient row and opens UnderlyingMedicalConditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClinicalSymptoms : ContentPage
    {
        public ClinicalSymptoms()
        {
            InitializeComponent();
                      
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            clinicalSymptomDatabase = new ClinicalSymptomDatabase();
            // Clearing every flag first keeps ticks from an earlier form from carrying over; the
            // saved codes are applied to the table further down.
            clinicalSymptomDatabase.CustomClinicalSymptom("update ClinicalSymptom set Extra1 = null");

            DetailedList.ItemsSource = clinicalSymptomDatabase.FillClinicalSymptom();
            // Each row gets 40 units of height, so 12 symptoms give a list 480 tall;
            // FillClinicalSymptom is queried a second time just for the count.
            DetailedList.HeightRequest = clinicalSymptomDatabase.FillClinicalSymptom().Count() * 40;

            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            // The onset date cannot be later than the location-based current time.
            Date_Onset.MaximumDate = App.LocationWiseTime;
            try
            {
                // Only the first row for this form is read below.
                App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
                if (App.Patient_Master_List.Any())
                {
                    try
                    {
                        Lbl_FormID.Text = App.Patient_Master_List.ElementAt(0).PatientName?.ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;

                        try
                        {
                            // Stored dates are tried as dd/MM/yyyy, then dd-MM-yyyy; either way
                            // the entry shows the slash form, and the earliest choosable date is
                            // 30 days before the maximum.
                            Date_Onset.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms_Onset_Date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            Date_Onset.MinimumDate = Date_Onset.MaximumDate.AddDays(-30);
                            Entry_OnsetDate.Text = Date_Onset.Date.ToString("dd/MM/yyyy");
                        }
                        catch
                        {
                            try
                            {
                                Date_Onset.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms_Onset_Date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                Date_Onset.MinimumDate = Date_Onset.MaximumDate.AddDays(-30);
                                Entry_OnsetDate.Text = Date_Onset.Date.ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                // When neither format parses, the entry text stays empty, so Next
                                // will insist on a date.
                                Date_Onset.MaximumDate = App.LocationWiseTime;
                                Date_Onset.MinimumDate = Date_Onset.MaximumDate.AddDays(-30);
                            }
                        }

                        try
                        {
                            string savedSymptomCodes;
                            try
                            {
                                // A trailing comma is dropped so Split yields no empty last code,
                                // e.g. "S1,S3," becomes "S1,S3" and then ["S1","S3"]; a null value
                                // throws here and falls back to an empty string.
                                if (App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.EndsWith(","))
                                {
                                    savedSymptomCodes = App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.Remove(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms.Length - 1, 1);
                                }
                                else
                                {
                                    savedSymptomCodes = App.Patient_Master_List.ElementAt(0).ClinicalSymptoms;
                                }
                            }
                            catch
                            {
                                savedSymptomCodes = "";
                            }

                            string[] symptom_codes = savedSymptomCodes.Split(',');
                            // One placeholder per code, so two codes give "in (?,?)" with the
                            // codes bound as parameters; an empty saved string becomes a single
                            // empty-string code.
                            clinicalSymptomDatabase.CustomClinicalSymptom("update ClinicalSymptom set Extra1 = 'true' where SymptomCode in (" + string.Join(",", symptom_codes.Select(code => "?")) + ")", symptom_codes);

                            // Rebinding is needed because the list was bound before the saved
                            // ticks were written.
                            DetailedList.ItemsSource = clinicalSymptomDatabase.FillClinicalSymptom();
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Sets only the picker date again; its bounds and the entry text are
                            // left as set above.
                            Date_Onset.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms_Onset_Date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            try
                            {
                                Date_Onset.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).ClinicalSymptoms_Onset_Date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                            }
                        }
                        
                        Entry_Other.Text = App.Patient_Master_List.ElementAt(0).ClinicalSymptoms_Others;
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
            // Replaces the whole navigation stack with a new TabViewPage without saving anything
            // on this page.
            Application.Current.MainPage = new NavigationPage(new TabViewPage()) { };
        }

        /// <summary>
        /// Both are created in the constructor and used by every handler below.
        /// </summary>
        ClinicalSymptomDatabase clinicalSymptomDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;

        private async void DetailedList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ClinicalSymptom;

            // Toggle done in SQL: null or 'false' becomes 'true', 'true' becomes 'false', and any
            // other value becomes 'true'.
            clinicalSymptomDatabase.CustomClinicalSymptom("update ClinicalSymptom set Extra1 = (case ifnull(Extra1,'false') when 'false' then 'true'  when 'true' then 'false' else 'true' END) where SymptomCode = ?", item.SymptomCode);

            DetailedList.ItemsSource = clinicalSymptomDatabase.FillClinicalSymptom();
        }

        private async void Next_Btn_Clicked(object sender, EventArgs e)
        {
            string symptomCodes = "";

            PatientMasterNew PatientData = new PatientMasterNew();

            // Only rows whose Extra1 is exactly 'true' count as ticked.
            var tickedSymptoms = clinicalSymptomDatabase.GetClinicalSymptom("select SymptomCode,SymptomDesc,SeqNo,Extra1,Extra2,Extra3,Extra4 from ClinicalSymptom where Extra1 in ('true')").ToList();

            if (tickedSymptoms.Any())
            {
                // Builds a list with no trailing comma, e.g. codes S1 and S3 give "S1,S3".
                for (int i = 0; i < tickedSymptoms.Count(); i++)
                {
                    if (string.IsNullOrEmpty(symptomCodes))
                    {
                        symptomCodes = tickedSymptoms.ElementAt(i).SymptomCode;
                    }
                    else
                    {
                        symptomCodes = symptomCodes + "," + tickedSymptoms.ElementAt(i).SymptomCode;
                    }
                }

                PatientData.ClinicalSymptoms = symptomCodes;
            }
            else if (string.IsNullOrEmpty(Entry_Other.Text))
            {
                // Blocks saving only when nothing is ticked and the other text is empty; with
                // other text but no ticks, ClinicalSymptoms keeps the default of a new
                // PatientMasterNew.
                await DisplayAlert("RT-PCR", "Please select atleast one symptom!", "OK");

                // Focus is posted to the main thread so it runs after the alert has closed.
                Device.BeginInvokeOnMainThread(new Action(() =>
                {
                    Entry_Other.Focus();
                }));

                return;
            }

            PatientData.ClinicalSymptoms_Others = Entry_Other.Text;

            // The entry is filled only from the picker, so an empty entry means no date has been
            // chosen yet.
            if (string.IsNullOrEmpty(Entry_OnsetDate.Text))
            {
                await DisplayAlert("RT-PCR", "Please select date of onset of first symptom !", "OK");
                Entry_OnsetDate.Focus();
                return;
            }
            
            PatientData.ClinicalSymptoms_Onset_Date = Entry_OnsetDate.Text;

            // The date, codes and other text are written to the patient row keyed by App.FormID;
            // the next page is pushed only after this call.
            patientMasterNewDatabase.UpdateClinicalSymptoms(PatientData.ClinicalSymptoms_Onset_Date, PatientData.ClinicalSymptoms, PatientData.ClinicalSymptoms_Others, App.FormID);

            await Navigation.PushAsync(new UnderlyingMedicalConditions(), true);
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Does the same as Button_Clicked and saves nothing.
            Application.Current.MainPage = new NavigationPage(new TabViewPage()) { };
        }

        private void Entry_OnsetDate_Focused(object sender, FocusEventArgs e)
        {
            // The entry is a display for the picker: on focus it takes the picker's date if empty,
            // gives up focus, then opens the picker through a posted Focus call.
            if (string.IsNullOrEmpty(Entry_OnsetDate.Text))
            {
                Entry_OnsetDate.Text = Date_Onset.Date.ToString("dd/MM/yyyy");
            }
            Entry_OnsetDate.Unfocus();

            Device.BeginInvokeOnMainThread(new Action(() =>
            {
                Date_Onset.Focus();
            }));
        }

        private void Date_Onset_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Keeps the entry in dd/MM/yyyy, the format Next saves and the constructor tries
            // first.
            Entry_OnsetDate.Text = Date_Onset.Date.ToString("dd/MM/yyyy");
        }
    }
}
