/*
 * Runs the app's home screen for collecting and tracking patient forms. Construction runs once and
 * does the start-up work: it copies any rows left in the PatientMaster table into PatientMasterNew
 * and empties the old table. It loads master lists into App statics and queues a server refresh
 * for each master that RequiredUpdate flags "Y". It also drops forms marked deleted, shows the
 * counts, and starts uploading forms and exception logs that are still waiting. The button
 * handlers clear per-form App state before starting a new or repeat sample, open the incomplete
 * and pending lists, or fetch a day's completed forms from the server into ViewFormDateWise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
            requiredUpdateDatabase = new RequiredUpdateDatabase();
            occupationMasterDatabase = new OccupationMasterDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            patientMasterDatabase = new PatientMasterDatabase();
            // App.FormID is cleared so no form from an earlier screen stays selected when the home
            // page comes back.
            App.FormID = null;
            repeatSearchResultDatabase = new RepeatSearchResultDatabase();
            viewFormDateWiseDatabase = new ViewFormDateWiseDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            optionalLogicsDatabase = new OptionalLogicsDatabase();

            // The time of this opening is stored in preferences under "Lastopen" each time the
            // page is built.
            string lastopen = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Preferences.Set("Lastopen",lastopen);

            if (patientMasterDatabase.GetPatientMaster("Select FormID from PatientMaster").ToList().Any())
            {
                // The SELECT list is matched to the INSERT list by position, not by name, so any
                // change to either list must keep the two in step. PatientSignCode becomes '1' if
                // any symptom flag is 'Y' or 'F', otherwise '0'. ClinicalSymptoms and
                // PreExistingConditions are built as comma lists with a 'ZZ' tail that the SUBSTR
                // length-minus-two bound cuts off; for example Cough 'Y' and Diarrhea 'F' build
                // '1,4,ZZ'. Is_Hospitalized and the travel flag become '0' when the date or value
                // is null or empty, else '1'.
                patientMasterNewDatabase.Custom("INSERT into PatientMasterNew  (TempID,FormID,Latitude,Longitude,PatientID,PatientName,MobileSelf,Mobile,OTPConfirmStatus,OTPUsed,StateCode,DistrictCode,OccupationCode,PatientAddress,PatientPinCode,Gender,NationalityCountryCode,AgeYear,AgeMonths,AgeDays,SetuApp,PatientAadhaarNo,PatientPassportNo,TSDate,TSLabel,NSDate,NSLabel,BALDate,BALLabel,ETADate,ETALabel,NPSDate,NPSLabel,ModeOfTravelCode,SelectedModeOfTravelCode,PatientCategory,PatientCategory_Other,PatientSignCode,ClinicalSymptoms, ClinicalSymptoms_Onset_Date,PreExistingConditions,PreExistingConditions_Others,Is_Hospitalized,HospID,Hosp_Date,Hosp_StateCode,Hosp_DistrictCode,Hosp_Name,TestTypeCode,RAT_KitCode,RAT_SampleID,RAT_PatientID,RAT_Result,RAT_Date,RAT_Time,RAT_Date_Time,LabCode,ICMRID,ICMRPatientID,RepeatedSample,IsSync,FormStatus,CurrentStatus)select TempID,FormID,Latitude,Longitude,PatientID,PatientName,MobileSelf,Mobile,OTHSpeciman,OTHSpecimanDate,StateCode,DistrictCode,NULL,PatientAddress,PatientPinCode,Gender,NationalityCountryCode,AgeYear,AgeMonths,HealthWorker,SetuApp,PatientAadhaarNo,PatientPassportNo, TSDate,TSLabelNo,EDTADate,EDTALabelNo,BALDate,BALLabelNo,ACSERADate,ACSERALabel,COVSERADate,COVSERALabel,NULL,NULL,PatientCategory,OTHSpecimanLabelNo,(select  (case ((case when (Cough) in  ('Y','F' ) then '1'  else '0' END)+(case when (Breathless) in  ('Y','F' ) then '1'  else '0' END)+(case when (Breathless) in  ('Y','F' ) then '1'  else '0' END)+(case when (SoreThroat) in  ('Y','F' ) then '1'  else '0' END)+(case when (Diarrhea) in  ('Y','F' ) then '1'  else '0' END)+(case when (FeverEval) in  ('Y','F' ) then '1'  else '0' END)) when 0 then '0' else '1' END)PatientSignCode),(select  SUBSTR((case Cough when 'Y' then '1,' when 'F' then '1,'  else '' END || case Breathless when 'Y' then '2,' when 'F' then '2,'  else '' END||case SoreThroat when 'Y' then '3,' when 'F' then '3,'  else '' END ||case Diarrhea when 'Y' then '4,' when 'F' then '4,'  else '' END ||case FeverEval when 'Y' then '5,' when 'F' then '5,'  else '' END || 'ZZ'), 0,LENGTH((case Cough when 'Y' then '1,' when 'F' then '1,'  else '' END ||case Breathless when 'Y' then '2,' when 'F' then '2,'  else ''  END||case SoreThroat when 'Y' then '3,' when 'F' then '3,'  else '' END ||case Diarrhea when 'Y' then '4,' when 'F' then '4,'  else '' END ||case FeverEval when 'Y' then '5,' when 'F' then '5,'  else '' END || 'ZZ'))-2))Cough, SymptomDate, (select  SUBSTR((case ChronicLung when '1' then '1,'   else '' END ||case ChronicRenal when '1' then '2,'   else '' END||case Diabetes when '1' then '3,'  else '' END ||case HeartDisease when '1' then '4,'  else '' END ||case Hypertension when '1' then '5,'  else '' END || 'ZZ'), 0,LENGTH((case ChronicLung when '1' then '1,'   else '' END ||case ChronicRenal when '1' then '2,'   else '' END||case Diabetes when '1' then '3,'  else '' END ||case HeartDisease when '1'  then '4,'  else '' END ||case Hypertension when '1' then '5,'  else '' END || 'ZZ'))-2))ChronicLung,OtherCondition,(select (case ifnull(HospDate,0) when 0 then '0'  when '' then '0' else '1' END))Hosp, RespIllness,HospDate,HospitalStateCode,HospitalDistrictCode,HospitalNameAddress, (select (case ifnull(ForeignTravel,0) when 0 then '0'  when '' then '0' else '1' END))ForeignTravel,ForeignTravel, NameOfConfirmedPatient,DALRIVEXPatientID,PlaceOfTravel,NULL,NULL,ContactPositivePatient,LabCode,ICMRID,NULL,RepeatedSample,IsSync,FormStatus,CurrentStatus from PatientMaster");
                // Deleting after the copy stops the same rows from being copied again on the next
                // start.
                patientMasterDatabase.DeletePatientMaster();
            }
            VaccineTypeMasterDatabase vaccineTypeMasterDatabase = new VaccineTypeMasterDatabase();
            // The date picker for the completed-forms search cannot go past App.LocationWiseTime.
            Date_FromDate.MaximumDate = App.LocationWiseTime;

            // These three lists are stored on App for other pages; requiredUpdatesList also
            // decides which refresh blocks below run.
            App.ListOccupationMasters = occupationMasterDatabase.FillOccupationMaster().ToList();
            App.requiredUpdatesList = requiredUpdateDatabase.GetRequiredUpdate("Select * from RequiredUpdate").ToList();
            App.ListVaccineTypeMaster = vaccineTypeMasterDatabase.GetVaccineTypeMaster("Select * from VaccineTypeMaster").ToList();
            
            // Each block below follows one pattern. It finds the first RequiredUpdate row whose
            // MasterName contains a key, and if UpdateY_N is "Y" it queues that master's download
            // on the main thread behind the loading indicator. If no name matches, ElementAt(0)
            // throws and the empty catch skips only that block.
            try
            {
                //Country
                var getCountry = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("Country")).ElementAt(0);
                if (getCountry.UpdateY_N == "Y")
                {
                    // The queued lambda is not awaited, so the constructor keeps going and the
                    // download runs later. The surrounding try covers only the lookup and the
                    // queueing, not a failure inside App.GetCountry.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetCountry();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRTravelMode
                var getTravelMode = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRTravelMode")).ElementAt(0);
                if (getTravelMode.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.TravelMode();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRSampleZoneMaster
                var getZoneMaster = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRSampleZoneMaster")).ElementAt(0);
                if (getZoneMaster.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.SampleZoneMaster();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRSampleCollectedFrom
                var getSampleCollected = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRSampleCollectedFrom")).ElementAt(0);
                if (getSampleCollected.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.SampleCollectedFrom();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRClinicalSymptoms
                var getClinicalSymptoms = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRClinicalSymptoms")).ElementAt(0);
                if (getClinicalSymptoms.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.ClinicalSymptoms();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRMedicalConditions
                var getMedicalConditions = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRMedicalConditions")).ElementAt(0);
                if (getMedicalConditions.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.MedicalConditions();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RATResult
                var getRATResult = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RATResult")).ElementAt(0);
                if (getRATResult.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetRATResultType();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            // Contains is a substring test, so a name such as "RTPCRState" would also match
            // "State"; the first matching row in list order is the one checked.
            try
            {
                //State
                var getstate = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("State")).ElementAt(0);
                if (getstate.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetState();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            // Like "State", the key "District" matches any master name containing it, and the
            // first such row decides.
            try
            {
                //District
                var getDistrict = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("District")).ElementAt(0);
                if (getDistrict.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetDistrict();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRPatientCategory
                var getCategory = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRPatientCategory")).ElementAt(0);
                if (getCategory.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetCategory();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCROccupationMaster
                var getOccupationMaster = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCROccupationMaster")).ElementAt(0);
                if (getOccupationMaster.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.OccupationMaster();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //TestTypes
                var getTestTypes = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("TestTypes")).ElementAt(0);
            // The check is the same as in the other blocks; only the indentation differs.
            if (getTestTypes.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.GetTestTypes();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //DeactivateLabs
                var getDeactivateLabs = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("DeactivateLabs")).ElementAt(0); 
                if (getDeactivateLabs.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.DeactivatedLabsList();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }
            try
            {
                //RTPCRVaccineTypes
                var getVaccineTypes = App.requiredUpdatesList.FindAll(x => x.MasterName.Contains("RTPCRVaccineTypes")).ElementAt(0);
                if (getVaccineTypes.UpdateY_N == "Y")
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Loading_activity.IsVisible = true;
                        await App.VaccineTypeMaster();
                        Loading_activity.IsVisible = false;
                    });
                }
            }
            catch { }

            // Rows marked CurrentStatus 'D' are removed before FillCount so deleted forms never
            // reach the counters.
            patientMasterNewDatabase.Custom("delete from PatientMasternew where CurrentStatus = 'D'").ToList();
            
            FillCount();

            // The pending list is read once here. Forms whose IsSync becomes 'S' after this point
            // wait for the next launch or for the pending page.
            PendingSync = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew where IsSync = 'S'").ToList();
            // This upload runs on the main thread without being awaited. Each FormID is posted in
            // turn, and FillCount runs afterwards so the labels show what is still left. Any
            // exception stops the remaining posts silently.
            Device.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    if (PendingSync.Any())
                    {
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.PostRequest(PendingSync.ElementAt(i).FormID);
                        }

                        FillCount();
                    }
                    else
                    {
                        FillCount();
                    }
                }
                catch { }
            });


            // Only log IDs are selected, because App.SendExceptionToTORTERIO is given just the ID.
            PendingExceptionLogs = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
            Device.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    // The log upload is skipped when there is no internet access, and the logs
                    // stay 'S' for a later try.
                    if (PendingExceptionLogs.Any() && Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        for (int i = 0; i < PendingExceptionLogs.Count(); i++)
                        {
                            await App.SendExceptionToTORTERIO(PendingExceptionLogs.ElementAt(i).ID);
                        }
                    }
                }
                catch { }
            });


        }

        /// <summary>
        /// These fields are set in the constructor. PendingSync and PendingExceptionLogs hold the
        /// rows read there, and PostRequest reloads PendingExceptionLogs after a failure.
        /// </summary>
        ViewFormDateWiseDatabase viewFormDateWiseDatabase; List<PatientMasterNew> PendingSync; List<ExceptionLogs> PendingExceptionLogs;
        PatientMasterNewDatabase patientMasterNewDatabase; PatientMasterDatabase patientMasterDatabase; RepeatSearchResultDatabase repeatSearchResultDatabase;
        ExceptionLogsDatabase exceptionLogsDatabase; OptionalLogicsDatabase optionalLogicsDatabase; RequiredUpdateDatabase requiredUpdateDatabase;
        OccupationMasterDatabase occupationMasterDatabase;
        /// <summary>
        /// Refreshes every master list one after another, whatever the RequiredUpdate flags say. It
        /// also calls GetLabList("00") and GetRATKitType, which the constructor never calls. If any
        /// call throws, the exception leaves this async void handler and the indicator stays
        /// visible.
        /// </summary>
        private async void CheckAPIBtn_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            await App.GetDistrict();
            await App.GetLabList("00");
            await App.GetCategory();
            await App.OccupationMaster();
            await App.TravelMode();
            await App.SampleZoneMaster();
            await App.SampleCollectedFrom();
            await App.ClinicalSymptoms();
            await App.MedicalConditions();
            await App.GetCountry();
            await App.GetTestTypes();
            await App.VaccineTypeMaster();
            await App.DeactivatedLabsList();
            await App.GetState();
            await App.GetDistrict();
            await App.GetRATKitType();
            await App.GetRATResultType();
            Loading_activity.IsVisible = false;
        }

        /// <summary>
        /// Rebuilds both counters from one full read of PatientMasterNew. A form counts as
        /// incomplete only when CurrentStatus is "I" and it is not waiting to sync, so a form with
        /// "I" and IsSync "S" is counted only under Sync.
        /// </summary>
        private void FillCount()
        {
            var tmpListPatient = patientMasterNewDatabase.GetPatientMasterNew("select * from PatientMasterNew");
            Lbl_Incomplete.Text = tmpListPatient.Where(n => (n.CurrentStatus == "I") && (n.IsSync != "S")).Count().ToString();
            Lbl_Sync.Text = tmpListPatient.Where(n => n.IsSync == "S").Count().ToString();

            // The warning uses the first OptionalLogics row. With AssignedIncompleteCount 5, six
            // incomplete forms set the colour and footer text, but exactly five does not.
            if (App.OptionalLogics.Any())
            {
                // Bad data, such as an invalid hex colour, is swallowed here, and the labels keep
                // the counts already set.
                try
                {
                // Lbl_Incomplete.Text has just been filled from a Count(), so this conversion gets
                // back the same number.
                if (Convert.ToInt32(Lbl_Incomplete.Text) > App.OptionalLogics.ElementAt(0).AssignedIncompleteCount)
                {
                    Stack_Incomplete.BackgroundColor = Color.FromHex(App.OptionalLogics.ElementAt(0).AssignedIncompleteColor);
                    Lbl_FooterWarning.Text = "There are " + Lbl_Incomplete.Text + " forms pending as incomplete or Draft\nKindly 'Delete' or 'Submit' these forms.";
                }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Clears the current patient, mobile, form ID, category flag and the repeat-search table
        /// before checking the user, so a new form starts empty. The only difference from
        /// RepeatSampleBtn is the second argument passed to CheckValidUser: 0 here, 1 there.
        /// </summary>
        private async void AddPatientBtn(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;            
            App.CatisModified = null;
            App.PatientMobileNo = null;
            repeatSearchResultDatabase.DeleteRepeatSearchResult(); App.Patient_Master_List = null; App.FormID = null;
            // Uses the phone number of the first login row; an empty LoginValues list would throw
            // here.
            await App.CheckValidUser(App.LoginValues.ElementAt(0).LoginPhoneNo,0);
            Loading_activity.IsVisible = false;
           
        }

        /// <summary>
        /// Same reset as AddPatientBtn, then CheckValidUser is called with 1.
        /// </summary>
        private async void RepeatSampleBtn(object sender, EventArgs e)
        {
             Loading_activity.IsVisible = true;
            App.CatisModified = null;
            App.PatientMobileNo = null;
            repeatSearchResultDatabase.DeleteRepeatSearchResult(); App.Patient_Master_List = null; App.FormID = null;
           await App.CheckValidUser(App.LoginValues.ElementAt(0).LoginPhoneNo,1);
            Loading_activity.IsVisible = false;
        }

        /// <summary>
        /// Opens the incomplete list only when FillCount has set a count other than "0", so tapping
        /// with nothing pending does nothing.
        /// </summary>
        private async void IncompleteBtn(object sender, EventArgs e)
        {
            App.CatisModified = null;

            try
            {

                if (Lbl_Incomplete.Text != "0")
                {
                    await Navigation.PushAsync(new IncompleteFormsPage());
                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// PushAsync is not awaited, so only exceptions thrown before it returns reach the catch.
        /// </summary>
        private void SyncformBtn(object sender, EventArgs e)
        {
            try
            {
                if (Lbl_Sync.Text != "0")
                {
                    Navigation.PushAsync(new PendingSyncPage());
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the date-search panel; CancelSearchBtn_Clicked hides it again.
        /// </summary>
        private void ViewFormsBtn(object sender, EventArgs e)
        {
            Stack_UpdateResult.IsVisible = true;
        }

        /// <summary>
        /// The date goes to the server in dd/MM/yyyy form, for example 5 March becomes
        /// "05/03/2024"-style text with day first.
        /// </summary>
        private async void SearchBtn_Clicked(object sender, EventArgs e)
        {
            Loading_activity.IsVisible = true;
            await PostRequest(Date_FromDate.Date.ToString("dd/MM/yyyy"));
            Loading_activity.IsVisible = false;
        }

        private void CancelSearchBtn_Clicked(object sender, EventArgs e)
        {
            Stack_UpdateResult.IsVisible = false;
        }

        /// <summary>
        /// Fetches the completed forms for one day. The local ViewFormDateWise table is emptied
        /// first, so ViewSummaryPage shows only this query's results, and that happens even when
        /// the device is offline.
        /// </summary>
        public async Task PostRequest(string FrmDate)
        {
            viewFormDateWiseDatabase.DeleteViewFormDateWise();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    using var client = new HttpClient();
                    // The phone number and stored token are encrypted with App.Public_Encrypt, the
                    // PublicEncryptionID preference is sent as stored, and the date is encrypted
                    // with App.Encrypt.
                    var request = new { input = App.Public_Encrypt(App.LoginValues.FirstOrDefault().LoginPhoneNo), inputtoken = App.Public_Encrypt(Preferences.Get("TokenID", "")), input2 = Preferences.Get("PublicEncryptionID", ""), input3 = App.Encrypt(FrmDate) };

                    var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                    using var responce = await client.PostAsync(App.GetData + "/GetDataBySenderMobileDate", content);

                    // An HTTP failure is logged locally and all pending logs are sent at once,
                    // before the user sees the status code.
                    if (responce.IsSuccessStatusCode == false)
                    {
                        await App.SaveExceptionLogToLocal(App.GetData + "/GetDataBySenderMobileDate param " + FrmDate, ($"Http RequestMessage {responce.RequestMessage}"), ($"Responce Code {responce.StatusCode}"));
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        PendingExceptionLogs = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingExceptionLogs.Count(); i++)
                        {
                            await App.SendExceptionToTORTERIO(PendingExceptionLogs.ElementAt(i).ID);
                        }
                        // The indicator is hidden before the alert because DisplayAlert waits
                        // until the user dismisses it.
                        Loading_activity.IsVisible = false;

                        await DisplayAlert("RT-PCR", $"[{responce.StatusCode}] Something went wrong\nPlease try again!", "OK");
                    }
                    else
                    {
                        var responseBody = await responce.Content.ReadAsStringAsync();
                        // A body containing "keyID" is treated as a plain error object and is not
                        // decrypted.
                        if (responseBody.Contains("keyID"))
                        {
                            // DeserializeObject followed by ToString turns both a raw JSON object
                            // and a JSON string that wraps an object into object text that
                            // JObject.Parse accepts.
                            responseBody = JsonConvert.DeserializeObject(responseBody).ToString();
                            JObject KeyError = JObject.Parse(responseBody);
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("RT-PCR", KeyError["KeyMessage"].ToString() ?? "", "OK");

                            // For keyID "000" or "202" the whole navigation stack is replaced with
                            // EULAPage after the message is shown.
                            if (KeyError["keyID"].ToString() == "000" || KeyError["keyID"].ToString() == "202")
                            {
                                Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new EULAPage());
                            }

                        }
                        else
                        {
                            // Any other body is decrypted with App.Decrypt and must be a JSON
                            // array. Only the first element's statusCode is checked, so an empty
                            // array throws at jarray[0] and is handled by the general catch.
                            JArray jarray = JArray.Parse(App.Decrypt(responseBody));

                            if (jarray[0]["statusCode"].ToString() == "200")
                            {
                                // Each array element becomes one ViewFormDateWise row holding
                                // PatientName, Mobile and FormID; a missing key throws and leaves
                                // the rows added so far in the table.
                                foreach (JToken token in jarray)
                                {
                                    ViewFormDateWise viewFormDateWise = new ViewFormDateWise();
                                    viewFormDateWise.PatientName = token["PatientName"].ToString();
                                    viewFormDateWise.Mobile = token["Mobile"].ToString();
                                    viewFormDateWise.FormID = token["FormID"].ToString();
                                    viewFormDateWiseDatabase.AddViewFormDateWise(viewFormDateWise);
                                }
                                // The table is read back rather than counting the array, so the
                                // page opens only if at least one row was actually stored.
                                if (viewFormDateWiseDatabase.GetViewFormDateWise("select * from ViewFormDateWise").ToList().Any())
                                {
                                    await Navigation.PushAsync(new ViewSummaryPage("Completed Forms on\n" + Date_FromDate.Date.ToString("dd/MM/yyyy") + "\nTap to view PDF"));
                                }
                                else
                                {
                                    await DisplayAlert("RT-PCR", "No record found for selected Date!", "OK");
                                }
                            }
                            else
                            {
                                await DisplayAlert("RT-PCR", jarray[0]["statusMessage"].ToString(), "OK");
                            }
                        }
                    }
                }
                catch (OperationCanceledException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (TimeoutException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are saved locally first, so they survive if the upload
                    // that follows fails.
                    //Save Exception LOG
                    await App.SaveExceptionLogToLocal(App.GetData + "/GetDataBySenderMobileDate with param " + FrmDate, ex.StackTrace, ex.Message);
                    // The logs are reloaded from a new ExceptionLogsDatabase instance after the
                    // save so that the entry just written is included.
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                    Loading_activity.IsVisible = false;

                    //Sync Exception Log
                    PendingExceptionLogs = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    // The upload starts only after the user closes the alert above, and it sends
                    // every log still marked 'S', not just this one.
                    for (int i = 0; i < PendingExceptionLogs.Count(); i++)
                    {
                        await App.SendExceptionToTORTERIO(PendingExceptionLogs.ElementAt(i).ID);
                    }
                }
            }
            else
            {
                // Nothing is sent when offline, but the local table has already been emptied at
                // the start of the method.
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection.", "OK");
            }
        }
        /// <summary>
        /// Hides the popup and starts a new form in the same way as AddPatientBtn, but without
        /// clearing the App state and the repeat-search table.
        /// </summary>
        private async void PopupProceedBtn_Clicked(object sender, EventArgs e)
        {
            
            Loading_activity.IsVisible = true;
            popupMobile.IsVisible = false;
          await App.CheckValidUser(App.LoginValues.ElementAt(0).LoginPhoneNo,0);
            Loading_activity.IsVisible = false;
        }

        /// <summary>
        /// Declining the prescription prompt closes the popup and shows the rule; no form is
        /// started.
        /// </summary>
        private async void PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            popupMobile.IsVisible = false;
            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupMobile.IsVisible = false;
        }
        private async void Repeat_PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            popupRepeatTest.IsVisible = false;
            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupRepeatTest.IsVisible = false;
        }

        /// <summary>
        /// The repeat-test counterpart of PopupProceedBtn_Clicked: it passes 1 to CheckValidUser.
        /// </summary>
        private async void Repeat_PopupProceedBtn_Clicked(object sender, EventArgs e)
        {
            popupRepeatTest.IsVisible = false;
            Loading_activity.IsVisible = true;
            popupRepeatTest.IsVisible = false;
           await App.CheckValidUser(App.LoginValues.ElementAt(0).LoginPhoneNo,1);
            Loading_activity.IsVisible = false;
        }

        /// <summary>
        /// CheckedChanged fires both when the box is ticked and when it is cleared, so the message
        /// and the closing of the popup happen on either change.
        /// </summary>
        private async void Repeat_Prescription_Check_No_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            await DisplayAlert("RT-PCR", "As per current guidelines, it is mandatory to have doctor's prescription to conduct the Covid-19 (RT-PCR test). You will not be allowed to proceed further in the absence of a prescription!", "OK");
            popupRepeatTest.IsVisible = false;
        }

        /// <summary>
        /// Reaching exactly ten characters removes focus from the entry, which closes the keyboard;
        /// longer or shorter text leaves the focus as it is.
        /// </summary>
        private void Entry_MobileNo_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Entry_MobileNo.Text.Length == 10)
            {
                Entry_MobileNo.Unfocus();
            }
        }
    }
}
