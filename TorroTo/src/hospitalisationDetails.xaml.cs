/*
 * Loads the hospitalisation and test step of a patient form, restores what was saved for
 * App.FormID into the controls, and writes the edited values back. The constructor fills shared
 * App lists from local tables. It then works on the main thread: it fetches any master list that
 * is empty or flagged for update, and restores the saved hospitalisation, test type, rapid antigen
 * kit, sample, result and lab. The chosen test type lives in the Call1 column of the
 * RT_PCR_TestType table, not in a field, so the constructor clears it first and the save handler
 * reads it back. Saving checks the inputs in order, stops at the first gap with an alert, writes
 * one update for the form and then shows a summary popup.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class hospitalisationDetails : ContentPage
    {
        /// <summary>
        /// Reads the patient row for App.FormID and writes the update on save; it also runs the raw
        /// sample-label query.
        /// </summary>
        PatientMasterNewDatabase patientMasterNewDatabase;
        DistrictMasterDatabase DistrictMasterDatabase;
        LabListDatabase labListDatabase;
        /// <summary>
        /// Local table behind App.rATKitTypes; after each remote fetch the list is read again from
        /// here.
        /// </summary>
        RATKitTypeDatabase rATKitTypeDatabase;
        /// <summary>
        /// Local table behind App.rATResultTypes, read again after each remote fetch.
        /// </summary>
        RATResultTypeDatabase rATResultTypeDatabase;
        /// <summary>
        /// Besides listing test types, this table holds the current selection in its Call1 column.
        /// </summary>
        RT_PCR_TestTypeDatabase rT_PCR_TestTypeDatabase;
        /// <summary>
        /// Lab category passed to FillLabList. It starts as "B" and stays "B" when no test type was
        /// saved; restoring a saved test type switches it before Lab_List is refilled.
        /// </summary>
        string LabType;
        /// <summary>
        /// Save reads the district code at the district picker's SelectedIndex from this list, so
        /// its order must match the picker's items.
        /// </summary>
        System.Collections.Generic.List<DistrictMaster> DistrictOfHospital;

        /// <summary>
        /// Builds the screen, loads reference lists from the local store and restores any details
        /// already saved for App.FormID. Lab_List is filled with the initial LabType, and again
        /// with the saved test type's once that is read.
        /// </summary>
        public hospitalisationDetails()
        {
            InitializeComponent();

            LabType = "B";
            TimePicker_TestTime.Time = DateTime.Now.TimeOfDay;
            // Test date window runs from 24 hours before now up to now; the upper bound is
            // replaced below by App.LocationWiseTime.
            DatePicker_TestDate.MinimumDate = DateTime.Now.AddHours(-24);
            DatePicker_TestDate.MaximumDate = DateTime.Now;

            patientMasterNewDatabase = new PatientMasterNewDatabase();
            DistrictMasterDatabase = new DistrictMasterDatabase();
            labListDatabase = new LabListDatabase();
            rATKitTypeDatabase = new RATKitTypeDatabase();
            rATResultTypeDatabase = new RATResultTypeDatabase();
            rT_PCR_TestTypeDatabase = new RT_PCR_TestTypeDatabase();
            // Clears every stored selection, so the page starts with no test type chosen; the
            // restore below marks the saved one again.
            rT_PCR_TestTypeDatabase.CustomRT_PCR_TestType($"update RT_PCR_TestType set Call1 = null");
            // The CASE turns a null or 'false' Call1 into 'false' and any other value into 'true',
            // so each row binds with a definite flag; right after the reset above every row reads
            // 'false'.
            App.List_RT_PCR_TestType = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select *,
                                      (case ifnull(Call1,'false') when 'false' then 'false' else 'true' end )Call1
                                from RT_PCR_TestType").ToList();
            // ElementAt(0) needs at least one login row, and the constructor does not catch a
            // failure here.
            App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
            App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
            App.rATResultTypes = rATResultTypeDatabase.GetRATResultType("select * from RATResultType").ToList();
            // States are shown by StateName; their index order maps back to StateCode on restore
            // and on save.
            B5_Picker_Hospital_State.ItemsSource = App.State_List;
            B5_Picker_Hospital_State.ItemDisplayBinding = new Binding("StateName");
            Lbl_Location.Text = "📍 Lat : " + App.Latitude + " Long : " + App.Longitude;
            // Hospitalisation date cannot be after App.LocationWiseTime; restore puts the lower
            // bound 60 days before this.
            B5_picker_Date_of_Hospitalisation.MaximumDate = App.LocationWiseTime;
            // Overrides the DateTime.Now upper bound set earlier.
            DatePicker_TestDate.MaximumDate = App.LocationWiseTime;

            // Not awaited, so the constructor returns while this work goes on. The order matters:
            // test, kit and result lists are bound before the saved form is restored, because
            // restoring looks up kit and result entries in them.
            Device.InvokeOnMainThreadAsync(async () =>
            {
                if (App.List_RT_PCR_TestType.Any())
                {
                    TestDetailsList.ItemsSource = App.List_RT_PCR_TestType;
                    // Sizes the list to its rows at 40 units each; for example, 5 test types give
                    // a height of 200.
                    TestDetailsList.HeightRequest = App.List_RT_PCR_TestType.Count() * 40;
                }
                else
                {
                    // The local table was empty. After awaiting App.GetTestTypes, the table is
                    // read again with the same Call1 normalisation.
                    await App.GetTestTypes();
                    App.List_RT_PCR_TestType = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select *,
                                      (case ifnull(Call1,'false') when 'false' then 'false' else 'true' end )Call1
                                from RT_PCR_TestType").ToList();
                    TestDetailsList.ItemsSource = App.List_RT_PCR_TestType;
                    TestDetailsList.HeightRequest = App.List_RT_PCR_TestType.Count() * 40;
                }

                if (App.rATKitTypes.Any())
                {
                    Kit_DetailedList.ItemsSource = App.rATKitTypes;
                }
                else
                {
                    // The loading indicator covers the awaited kit fetch and is hidden once the
                    // list is bound.
                    Loading_activity.IsVisible = true;
                    await App.GetRATKitType();
                    App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
                    Kit_DetailedList.ItemsSource = App.rATKitTypes;
                    Loading_activity.IsVisible = false;
                }

                if (App.rATResultTypes.Any())
                {
                    Picker_Result.ItemsSource = App.rATResultTypes;
                    Picker_Result.ItemDisplayBinding = new Binding("RATResultDesc");
                }
                else
                {
                    Loading_activity.IsVisible = true;
                    await App.GetRATResultType();
                    App.rATResultTypes = rATResultTypeDatabase.GetRATResultType("select * from RATResultType").ToList();
                    Picker_Result.ItemsSource = App.rATResultTypes;
                    Picker_Result.ItemDisplayBinding = new Binding("RATResultDesc");
                    Loading_activity.IsVisible = false;
                }


                // Any master whose entry in App.requiredUpdatesList has flag "Y" is fetched again,
                // even when already loaded. The entry is found by a substring of MasterName; if
                // none matches, ElementAt(0) throws and the empty catch skips the refresh.
                try
                {
                    var updateFlag = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("TestTypes")).ElementAt(0).UpdateY_N;
                    if (updateFlag == "Y")
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetTestTypes();
                        App.List_RT_PCR_TestType = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select *,
                                      (case ifnull(Call1,'false') when 'false' then 'false' else 'true' end )Call1
                                from RT_PCR_TestType").ToList();
                        TestDetailsList.ItemsSource = App.List_RT_PCR_TestType;
                        TestDetailsList.HeightRequest = App.List_RT_PCR_TestType.Count() * 40;
                        Loading_activity.IsVisible = false;
                    }
                }
                catch
                {
                }
                // Same refresh check for kit types, matched on "RATKit".
                try
                {
                    var updateFlag = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RATKit")).ElementAt(0).UpdateY_N;
                    if (updateFlag == "Y")
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetRATKitType();
                        App.rATKitTypes = rATKitTypeDatabase.GetRATKitType("select * from RATKitType").ToList();
                        Kit_DetailedList.ItemsSource = App.rATKitTypes;

                        Loading_activity.IsVisible = false;
                    }
                }
                catch
                {
                }
                // Same refresh check for result types, matched on "RATResult".
                try
                {
                    var updateFlag = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RATResult")).ElementAt(0).UpdateY_N;
                    if (updateFlag == "Y")
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetRATResultType();
                        App.rATResultTypes = rATResultTypeDatabase.GetRATResultType("select * from RATResultType").ToList();
                        Picker_Result.ItemsSource = App.rATResultTypes;
                        Picker_Result.ItemDisplayBinding = new Binding("RATResultDesc");
                        Loading_activity.IsVisible = false;
                    }
                }
                catch
                {
                }


                try
                {
                    // Restores the saved form. Every failure inside is swallowed, so the page
                    // still shows with whatever had been set up to that point.
                    App.Patient_Master_List = patientMasterNewDatabase
                                                    .GetDataByFormID(App.FormID)
                                                    .ToList();

                    if (App.Patient_Master_List.Any())
                    {
                        try
                        {
                            // Heading is the upper-cased patient name, a dash, then the form ID.
                            Lbl_FormID.Text = (App.Patient_Master_List.ElementAt(0).PatientName).ToUpper() + " - " + App.Patient_Master_List.ElementAt(0).FormID;

                            try
                            {
                                // The hospitalisation question is shown whenever a saved row
                                // exists; save insists on an answer only while this stack is
                                // visible.
                                Stack_HospitalisationYes.IsVisible = true;
                                Stack_Hospital_Title.IsVisible = true;
                                // Is_Hospitalized "0" stands for Yes and "1" for No, the same
                                // codes save writes; any other value checks neither button.
                                if (App.Patient_Master_List.ElementAt(0).Is_Hospitalized == "0")
                                {
                                    Rdo_Hospatilized_Yes.IsChecked = true;
                                    Stack_HospitalConfirmYes.IsVisible = true;
                                    try
                                    {
                                        // The saved date may be dd/MM/yyyy or dd-MM-yyyy; the
                                        // first format is tried here and the second in the catch.
                                        // The lower bound sits 60 days before the maximum, so a
                                        // maximum on day 100 gives day 40. The entry text is
                                        // always rewritten as dd-MM-yyyy, which is what save
                                        // stores.
                                        B5_picker_Date_of_Hospitalisation.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).Hosp_Date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        B5_picker_Date_of_Hospitalisation.MinimumDate = B5_picker_Date_of_Hospitalisation.MaximumDate.AddDays(-60);
                                        Entry_Date_of_Hospitalisation.Text = B5_picker_Date_of_Hospitalisation.Date.ToString("dd-MM-yyyy");
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            B5_picker_Date_of_Hospitalisation.Date = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).Hosp_Date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                            B5_picker_Date_of_Hospitalisation.MinimumDate = B5_picker_Date_of_Hospitalisation.MaximumDate.AddDays(-60);
                                            Entry_Date_of_Hospitalisation.Text = B5_picker_Date_of_Hospitalisation.Date.ToString("dd-MM-yyyy");
                                        }
                                        catch
                                        {
                                            // Neither format parsed, so only the 60-day lower
                                            // bound is set and the entry keeps its current text.
                                            B5_picker_Date_of_Hospitalisation.MinimumDate = B5_picker_Date_of_Hospitalisation.MaximumDate.AddDays(-60);
                                        }
                                    }
                                    try
                                    {
                                        // Picker positions come from FindIndex on the saved codes,
                                        // and an absent code gives -1, which selects nothing. An
                                        // exception in the state lookup also skips the district
                                        // lookup, but not the hospital name below.
                                        B5_Picker_Hospital_State.SelectedIndex = App.State_List.FindIndex(s => s.StateCode == App.Patient_Master_List.ElementAt(0).Hosp_StateCode);
                                        B5_Picker_Hospital_District.SelectedIndex = DistrictOfHospital.FindIndex(d => d.DistrictCode == App.Patient_Master_List.ElementAt(0).Hosp_DistrictCode);
                                    }
                                    catch
                                    {
                                    }
                                    B5_HospitalAddress.Text = App.Patient_Master_List.ElementAt(0).Hosp_Name;
                                }
                                else if (App.Patient_Master_List.ElementAt(0).Is_Hospitalized == "1")
                                {
                                    Rdo_Hospatilized_No.IsChecked = true;
                                }
                            }
                            catch { }

                            // An empty TestTypeCode leaves the table with no selection and LabType
                            // at "B".
                            if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).TestTypeCode))
                            {
                                if (App.Patient_Master_List.ElementAt(0).TestTypeCode == "1")
                                {
                                    // The interpolated {1} yields the literal 1, so only
                                    // TestTypeId '1' is marked 'true' and every other row 'false'.
                                    rT_PCR_TestTypeDatabase.CustomRT_PCR_TestType($"update RT_PCR_TestType set Call1 = case when TestTypeId = '{1}' then 'true' else 'false' END");
                                    // Only the list control is rebound here;
                                    // App.List_RT_PCR_TestType keeps the rows read earlier.
                                    TestDetailsList.ItemsSource = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select *,
                                      (case ifnull(Call1,'false') when 'false' then 'false' else 'true' end )Call1
                                from RT_PCR_TestType").ToList();
                                    Stack_RAT.IsVisible = true;
                                    // "A" marks the rapid antigen path and "R" marks the other
                                    // path; Lab_List is filled for it below.
                                    LabType = "A";

                                    try
                                    {
                                        // Kit name is looked up by the saved RAT_KitCode. With no
                                        // match, ElementAt(0) throws, and the catch below also
                                        // skips restoring the sample, result and test time.
                                        Kitname.Text = App.rATKitTypes.FindAll(x => x.KitId == App.Patient_Master_List.ElementAt(0).RAT_KitCode).ElementAt(0).KitDesc;
                                        Entry_SampleID.Text = App.Patient_Master_List.ElementAt(0).RAT_SampleID;
                                        // A saved sample ID is locked against editing.
                                        if (!string.IsNullOrEmpty(Entry_SampleID.Text))
                                        {
                                            Entry_SampleID.IsEnabled = false;
                                        }
                                        else
                                        {
                                            // No saved sample ID, so take the first non-empty
                                            // label in the order TSLabel, NSLabel, BALLabel,
                                            // ETALabel, NPSLabel, returned under the name TSLabel.
                                            // A null column gives a null length, which never
                                            // passes the test, so it is skipped like an empty one;
                                            // if none qualifies the CASE yields null. Quotes in
                                            // FormID are doubled to keep it inside the SQL
                                            // literal.
                                            var sampleLabelRows = patientMasterNewDatabase.GetPatientMasterNew(@"select 
 CASE 
  when length(TSLabel) <> 0
   then TSLabel 
  when length(NSLabel) <>0
   then NSLabel 
  when length(BALLabel) <>0
   then BALLabel 
  when length(ETALabel) <>0
   then ETALabel 
  when length(NPSLabel) <>0
   then NPSLabel 
  END TSLabel from PatientMasterNew where FormID = '" + App.FormID?.Replace("'", "''") + "'");
                                            try
                                            {
                                                // If no row came back, ElementAt(0) throws and the
                                                // field is made editable; a found label is locked
                                                // like a saved ID.
                                                Entry_SampleID.Text = sampleLabelRows.ElementAt(0).TSLabel;
                                                if (!string.IsNullOrEmpty(Entry_SampleID.Text))
                                                {
                                                    Entry_SampleID.IsEnabled = false;
                                                }
                                            }
                                            catch
                                            {
                                                Entry_SampleID.IsEnabled = true;
                                            }

                                        }
                                        try
                                        {
                                            // FindIndex gives -1 when the saved result code is
                                            // absent, leaving no result chosen.
                                            Picker_Result.SelectedIndex = App.rATResultTypes.FindIndex(x => x.RATResultCode == App.Patient_Master_List.ElementAt(0).RAT_Result);
                                        }
                                        catch { }
                                        try
                                        {
                                            // The saved test date and time are restored only when
                                            // a result is selected, i.e. the saved result restored
                                            // just above.
                                            if (Picker_Result.SelectedIndex != -1)
                                            {
                                                // Parses the same format save writes, with the
                                                // current culture as null provider; any other string
                                                // throws and the pickers keep their current date and
                                                // time.
                                                var dtTest = DateTime.ParseExact(App.Patient_Master_List.ElementAt(0).RAT_Date_Time, "yyyy-MM-dd HH:mm:ss", null);
                                                DatePicker_TestDate.Date = dtTest;
                                                TimePicker_TestTime.Time = dtTest.TimeOfDay;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    // For any other test type the sample ID is cleared, the rapid
                                    // antigen section is hidden and only the saved TestTypeId is
                                    // marked 'true'; quotes in the code are doubled for the SQL
                                    // literal.
                                    LabType = "R";
                                    Entry_SampleID.Text = null;
                                    Stack_RAT.IsVisible = false;
                                    rT_PCR_TestTypeDatabase.CustomRT_PCR_TestType($"update RT_PCR_TestType set Call1 = case when TestTypeId = '" + App.Patient_Master_List.ElementAt(0).TestTypeCode.Replace("'", "''") + "' then 'true' else 'false' END");
                                    TestDetailsList.ItemsSource = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select *,
                                      (case ifnull(Call1,'false') when 'false' then 'false' else 'true' end )Call1
                                from RT_PCR_TestType").ToList();
                                }
                            }

                            // The labs of the saved test type. If no lab matches, FirstOrDefault
                            // returns null and the outer catch leaves the lab name blank.
                            App.Lab_List = labListDatabase.FillLabList(App.LoginValues.ElementAt(0).StateCode, LabType).ToList();
                            // Save later maps the shown name back to a code through Lab_List, so
                            // two labs sharing a name resolve to the first.
                            Labname.Text = App.Lab_List.FindAll(x => x.LabCode == App.Patient_Master_List.FirstOrDefault().LabCode).FirstOrDefault().LabName;
                        }
                        catch { }
                    }
                }
                catch { }

            });



        }

        /// <summary>
        /// Replaces the whole main page with a new navigation root on TabViewPage, dropping this
        /// page and its back stack without saving.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// The PatientMasterNew only gathers values for one update call. Each failed check shows an
        /// alert, focuses the field where there is one, and returns before anything is written.
        /// </summary>
        private async void SaveBtn_Clicked(object sender, EventArgs e)
        {
            var patientMasterNew = new PatientMasterNew();

            // A Yes or No answer is required only while the hospitalisation section is visible.
            if (Stack_HospitalisationYes.IsVisible && !Rdo_Hospatilized_Yes.IsChecked && !Rdo_Hospatilized_No.IsChecked)
            {
                await DisplayAlert("RT-PCR", "Please Select Yes or No in 'Has the patient been hospitalised?'!", "OK");
                return;
            }

            if (Rdo_Hospatilized_Yes.IsChecked)
            {
                patientMasterNew.Is_Hospitalized = "0";
                if (string.IsNullOrEmpty(Entry_Date_of_Hospitalisation.Text))
                {
                    await DisplayAlert("RT-PCR", "Please Select Date of Hospitalisation!", "OK");
                    Entry_Date_of_Hospitalisation.Focus();
                    return;
                }
                // Stored as the entry's text, in the dd-MM-yyyy form that restore writes.
                patientMasterNew.Hosp_Date = Entry_Date_of_Hospitalisation.Text;

                // Hospital name is optional; when given, it must pass the awaited
                // App.ValidateAlphaNumeric check or save stops here.
                if (!string.IsNullOrEmpty(B5_HospitalAddress.Text))
                {
                    if (!await App.ValidateAlphaNumeric(B5_HospitalAddress.Text, "Hospital Name"))
                    {
                        B5_HospitalAddress.Focus();
                        return;
                    }
                }
                patientMasterNew.Hosp_Name = B5_HospitalAddress.Text;
                // Codes are read only from pickers with a selection; an unselected picker leaves
                // its code null.
                if (B5_Picker_Hospital_District.SelectedIndex != -1)
                {
                    patientMasterNew.Hosp_DistrictCode = DistrictOfHospital.ElementAt(B5_Picker_Hospital_District.SelectedIndex).DistrictCode;
                }
                if (B5_Picker_Hospital_State.SelectedIndex != -1)
                {
                    try
                    {
                        // An index past the end of App.State_List falls back to the login's state
                        // code.
                        patientMasterNew.Hosp_StateCode = App.State_List.ElementAt(B5_Picker_Hospital_State.SelectedIndex).StateCode;
                    }
                    catch
                    {
                        patientMasterNew.Hosp_StateCode = App.LoginValues.ElementAt(0).StateCode;
                    }
                }
            }
            else
            {
                // Covers a No answer, and also no answer while the section is hidden; the hospital
                // fields stay null.
                patientMasterNew.Is_Hospitalized = "1";
            }

            // The selection is read back from Call1 in the table, not from the list control; if
            // several rows are 'true', the first one returned is used.
            var selectedTestTypes = rT_PCR_TestTypeDatabase.GetRT_PCR_TestType(@$"select * from
                                RT_PCR_TestType where Call1 = 'true'").ToList();
            if (selectedTestTypes.Any())
            {
                patientMasterNew.TestTypeCode = selectedTestTypes.ElementAt(0).TestTypeId.ToString();
            }
            else
            {
                await DisplayAlert("RT-PCR", "Please select Test type!", "OK");
                return;
            }

            // The kit, sample and result block runs for test type "1" or whenever the rapid
            // antigen section is shown.
            if (Stack_RAT.IsVisible || patientMasterNew.TestTypeCode == "1")
            {
                if (string.IsNullOrEmpty(Kitname.Text))
                {
                    await DisplayAlert("RT-PCR", "Please Select Kit Type!", "OK");
                    Kitname.Focus();
                    return;
                }
                try
                {
                    // The kit is resolved by its description text; a failed match throws and
                    // counts as no kit.
                    patientMasterNew.RAT_KitCode = App.rATKitTypes.FindAll(x => x.KitDesc == Kitname.Text).ElementAt(0).KitId;
                }
                catch
                {
                    await DisplayAlert("RT-PCR", "Please Select Kit Type!", "OK");
                    Kitname.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(Entry_SampleID.Text))
                {
                    await DisplayAlert("RT-PCR", "Please Enter Sample ID!", "OK");
                    Entry_SampleID.Focus();
                    return;
                }

                patientMasterNew.RAT_SampleID = Entry_SampleID.Text;
                // The result is optional. With no selection SelectedIndex is -1, ElementAt throws
                // and the result is stored as null.
                try
                {
                    patientMasterNew.RAT_Result = App.rATResultTypes.ElementAt(Picker_Result.SelectedIndex).RATResultCode.ToString();
                }
                catch
                {
                    patientMasterNew.RAT_Result = null;
                }

                // Builds yyyy-MM-dd HH:mm:ss, the format restore parses; a time of 9:05:07, for
                // example, gives "09:05:07" after the date and a space.
                patientMasterNew.RAT_Date_Time = DatePicker_TestDate.Date.ToString("yyyy-MM-dd") + " " + TimePicker_TestTime.Time.Hours.ToString("00") + ":" + TimePicker_TestTime.Time.Minutes.ToString("00") + ":" + TimePicker_TestTime.Time.Seconds.ToString("00");

            }
            else
            {
                // Every rapid antigen value is passed as null for other test types.
                patientMasterNew.RAT_Date_Time = null;
                patientMasterNew.RAT_KitCode = null;
                patientMasterNew.RAT_PatientID = null;
                patientMasterNew.RAT_SampleID = null;
                patientMasterNew.RAT_Result = null;
            }

            // A lab is required for every test type.
            if (string.IsNullOrEmpty(Labname.Text))
            {
                await DisplayAlert("RT-PCR", "Please select a Lab!", "OK");
                Labname.Focus();
                return;
            }

            try
            {
                // The shown name is mapped back to a code through App.Lab_List; no match and an
                // empty code both count as no lab.
                patientMasterNew.LabCode = App.Lab_List.FindAll(p => p.LabName == Labname.Text).ElementAt(0).LabCode;
                if (string.IsNullOrEmpty(patientMasterNew.LabCode))
                {
                    await DisplayAlert("RT-PCR", "Please select a Lab!", "OK");
                    Labname.Focus();
                    return;
                }
            }
            catch
            {
                await DisplayAlert("RT-PCR", "Please select a Lab!", "OK");
                Labname.Focus();
                return;
            }

            // The single write for the form, keyed by App.FormID.
            patientMasterNewDatabase.UpdateHospitalisationDetails
               (patientMasterNew.Is_Hospitalized, patientMasterNew.Hosp_Date, patientMasterNew.Hosp_StateCode, patientMasterNew.Hosp_DistrictCode, patientMasterNew.Hosp_Name,
                  patientMasterNew.TestTypeCode, patientMasterNew.RAT_KitCode, patientMasterNew.RAT_SampleID, patientMasterNew.RAT_PatientID, patientMasterNew.RAT_Result, patientMasterNew.RAT_Date_Time, patientMasterNew.LabCode, App.FormID);

            // Summary popup. Name and mobile come from App.Patient_Master_List loaded in the
            // constructor, and the sample line shows App.FormID.
            if (patientMasterNew.TestTypeCode == "1")
            {
                Popup_Lbl_RAT_Name.Text = App.Patient_Master_List.ElementAt(0).PatientName.Trim().ToUpper();
                Popup_Lbl_RAT_Mobile.Text = App.Patient_Master_List.ElementAt(0).Mobile;
                Popup_Lbl_RAT_SampleID.Text = App.FormID;
                var resultText = "Pending";
                // "Pending" stays when no result is chosen or the lookup of its description fails.
                if (Picker_Result.SelectedIndex != -1)
                {
                    try
                    {
                        resultText = App.rATResultTypes.ElementAt(Picker_Result.SelectedIndex).RATResultDesc;
                    }
                    catch
                    {
                        resultText = "Pending";
                    }
                }
                popup_Lbl_RAT_Result.Text = "Rapid Antigen Body Test Result : " + resultText;
                // Colour shows the state: orange while pending, orange-red when the description
                // contains "Positive" (case-sensitive), green otherwise.
                if (Picker_Result.SelectedIndex == -1)
                {
                    popup_Lbl_RAT_Result.BackgroundColor = Color.Orange;
                }
                else if (resultText.Contains("Positive"))
                {
                    popup_Lbl_RAT_Result.BackgroundColor = Color.OrangeRed;
                }
                else
                {
                    popup_Lbl_RAT_Result.BackgroundColor = Color.Green;
                }
                popup_Lbl_RAT_KitType.Text = Kitname.Text;
                // Lab is shown as its code, a dash and its name.
                popup_Lbl_RAT_labname.Text = patientMasterNew.LabCode + " - " + Labname.Text;
                popupRATDetails.IsVisible = true;
            }
            else
            {
                // Other test types get the shorter popup, without kit or result.
                Popup_Lbl_Name.Text = App.Patient_Master_List.ElementAt(0).PatientName.Trim().ToUpper();
                Popup_Lbl_Mobile.Text = App.Patient_Master_List.ElementAt(0).Mobile;
                Popup_Lbl_SampleID.Text = App.FormID;
                popup_Lbl_labname.Text = patientMasterNew.LabCode + " - " + Labname.Text;
                popupDetails.IsVisible = true;
            }


        }
    }
}
