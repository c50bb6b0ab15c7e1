/*
 * Runs the login page of a sample-collection app: it checks a mobile number before asking for an
 * OTP, checks server token replies, and downloads a sender's previously filed patient forms into
 * the local PatientMasterNew store. The constructor creates the local database wrappers that the
 * handlers use later. Network calls go through HttpClient, and replies are decrypted with
 * App.Decrypt and parsed as JSON. Requests to the download endpoint carry values encrypted with
 * App.Public_Encrypt plus a key ID and token read from Preferences. Token or key failures send the
 * user back to a fresh EULAPage, and unexpected exceptions are saved to a local log and then
 * pushed to the server through App.SendExceptionToNIC.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class LoginPage : ContentPage
    {

        /// <summary>
        /// Local database wrappers, all created once in the constructor; exceptionLogsDatabase is
        /// also recreated in the general exception handlers before its pending logs are read.
        /// </summary>
        RATKitTypeDatabase rATKitTypeDatabase;
        CountryListDatabase CountryListDatabase;
        LoginStatusDatabase loginStatusDatabase;
        DistrictMasterDatabase DistrictMasterDatabase;
        StateMasterDatabase stateMasterDatabase;
        PatientMasterNewDatabase patientMasterNewDatabase;
        ExceptionLogsDatabase exceptionLogsDatabase;
        String OTPID;
        /// <summary>
        /// Five slots, each starting as an empty string.
        /// </summary>
        string[] Statusreturned = new string[] { "", "", "", "", "" };
        /// <summary>
        /// Set to true when a download begins; in the code shown it goes back to false only when
        /// the download endpoint answers with a non-success HTTP status.
        /// </summary>
        Boolean PendingIsWorking = false;
        List<StateMaster> StateList;
        JObject OTPResult;
        public LoginPage()
        {
            InitializeComponent();
            // The header shows the label followed by the installed app version as reported by
            // Xamarin.Essentials VersionTracking.
            Lbl_AppName.Text = "RT-PCR v" + VersionTracking.CurrentVersion;
            stateMasterDatabase = new StateMasterDatabase();
            DistrictMasterDatabase = new DistrictMasterDatabase();
            CountryListDatabase = new CountryListDatabase();
            loginStatusDatabase = new LoginStatusDatabase();
            patientMasterNewDatabase = new PatientMasterNewDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
            rATKitTypeDatabase = new RATKitTypeDatabase();
        }
        /// <summary>
        /// Handler for the generate-OTP control. It runs only when the device reports internet
        /// access; the entered number is parsed as a long and compared to a lower bound before
        /// SendOTP is awaited.
        /// </summary>
        private async void GenerateOTPBtn(object sender, EventArgs e)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    // long.Parse throws on null, empty, non-numeric or out-of-range text, and the
                    // catch below shows the same "Invalid Mobile Number" popup, so all of these
                    // bad entries end in one message. Example: "5999999999" is below 6000000000
                    // and is rejected here, while "9876543210" passes.
                    if (long.Parse(Entry_Mobile.Text) < 6000000000)
                    {
                        Loading_activity.IsVisible = false;
                        Lbl_Message.Text = "Invalid Mobile Number";
                        popupDetails.IsVisible = true;
                        return;
                    }
                    // The loader is shown and the OTP controls are disabled before the await, so
                    // the request cannot be started a second time while it is in flight.
                    Loading_activity.IsVisible = true;
                    Stack_GenerateOTP.IsEnabled = false;
                    // SendOTP receives the raw entered text, not the parsed number, so surrounding
                    // spaces that long.Parse accepts reach it unchanged.
                    await SendOTP(Entry_Mobile.Text);
                    Loading_activity.IsVisible = false;
                }
                catch
                {
                    // Also reached when SendOTP itself throws, in which case the user sees the
                    // invalid-number popup even though parsing succeeded.
                    Loading_activity.IsVisible = false;
                    Lbl_Message.Text = "Invalid Mobile Number";
                    popupDetails.IsVisible = true;
                }
            }
            else
            {
                // No request is attempted offline; only this alert is shown.
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection", "OK");
            }
        }
        /// <summary>
        /// Calls the given URL and checks the token and result codes in the decrypted reply. When
        /// both "TokenResult" and "Result" equal "200", the current page stays as it is. Any other
        /// value shows the server's message and replaces the main page with a new EULAPage.
        /// Offline, the method does nothing.
        /// </summary>
        private async Task UpdateStatus(String urlhere)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    var client = new HttpClient();
                    // GetStringAsync throws HttpRequestException on a non-success status, which
                    // none of the specific handlers below catch, so that case ends in the general
                    // Exception handler.
                    var response = await client.GetStringAsync(urlhere);
                    // The reply is wrapped text. Everything from 14 characters after the start of
                    // "tempuri.org" is kept, the closing "</string>" tag is removed, and the
                    // remainder is decrypted and parsed as a JSON object. If the marker is absent,
                    // IndexOf returns -1 and the substring starts at index 13.
                    JObject jObject = JObject.Parse(App.Decrypt(response.Substring(response.IndexOf("tempuri.org") + 14).Replace("</string>", string.Empty)));
                    if (jObject["TokenResult"].ToString() == "200")
                    {
                        // A valid token with a failing result shows the "msg" text, while a
                        // failing token shows "TokenMsg" below.
                        if (jObject["Result"].ToString() != "200")
                        {
                            await DisplayAlert("RT-PCR", jObject["msg"].ToString(), "OK");
                            Application.Current.MainPage = new NavigationPage(new EULAPage());
                        }
                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", jObject["TokenMsg"].ToString(), "OK");
                        Application.Current.MainPage = new NavigationPage(new EULAPage());
                    }
                }
                catch (OperationCanceledException returnedex)
                {
                    // HttpClient timeouts surface as TaskCanceledException, which derives from
                    // OperationCanceledException, so they land here rather than in the
                    // TimeoutException handler.
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    Application.Current.MainPage = new NavigationPage(new EULAPage());
                }
                catch (TimeoutException returnedex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    Application.Current.MainPage = new NavigationPage(new EULAPage());
                }
                catch (SocketException returnedex)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    Application.Current.MainPage = new NavigationPage(new EULAPage());
                }
                catch (Exception ex)
                {
                    // The URL is written to the log, with an empty string used in its place when
                    // it is null.
                    await App.SaveExceptionLogToLocal(urlhere ?? "", ex.StackTrace, ex.Message);
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                    Loading_activity.IsVisible = false;
                    // Each locally stored log whose SyncStatus is 'S' is sent to the server one at
                    // a time, in the order GetLogs returns them. Unlike the other handlers, this
                    // path does not navigate away from the page.
                    var PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    for (int i = 0; i < PendingSync.Count(); i++)
                    {
                        await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                    }
                }
            }
        }
        /// <summary>
        /// Downloads all forms filed from SenderMobile and stores the ones not yet present locally.
        /// Returns 200 on success, when the server reports status "400", and when the device is
        /// offline; 400 when the server reports any other status; 500 for key errors, HTTP failures
        /// and exceptions. A result of 200 therefore does not by itself mean that data was fetched.
        /// </summary>
        async Task<int> GetDataBySenderMobilejson(string SenderMobile)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    PendingIsWorking = true;
                    // Get the latest data from the SERVER
                    var client = new HttpClient();
                    // SenderMobile and the stored token are encrypted with App.Public_Encrypt,
                    // while keyID is sent as stored. Preferences.Get falls back to an empty string
                    // when a key has never been saved, so an absent token is encrypted as empty
                    // text rather than failing here.
                    var requestBody = new
                    {
                        SenderMobile = App.Public_Encrypt(SenderMobile),
                        TokenID = App.Public_Encrypt(Preferences.Get("TokenID", "")),
                        keyID = Preferences.Get("PublicEncryptionID", "")
                    };

                    var json = JsonConvert.SerializeObject(requestBody);
                    // The anonymous object becomes a UTF-8 JSON body sent with the
                    // application/json content type.
                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    var response = await client.PostAsync(App.GetData + "/GetDataBySenderMobilejson", content);
                    if (response.IsSuccessStatusCode)
                    {
                        String res = await response.Content.ReadAsStringAsync();
                        // Any body containing the text "keyID" is treated as a key-error reply,
                        // not as data, and is never decrypted.
                        if (res.Contains("keyID"))
                        {
                            // Deserializing and then calling ToString removes one level of JSON
                            // encoding, so a reply sent as a JSON string literal becomes the
                            // object text that JObject.Parse needs.
                            res = JsonConvert.DeserializeObject(res).ToString();
                            JObject KeyError = JObject.Parse(res);
                            await Application.Current.MainPage.DisplayAlert("RT-PCR", KeyError["KeyMessage"].ToString(), "OK");
                            // The message is shown for every key error, but only keyID "000" or
                            // "202" resets the app to a new EULAPage; all key errors return 500.
                            if (KeyError["keyID"].ToString() == "000" || KeyError["keyID"].ToString() == "202")
                            {
                                Application.Current.MainPage = new NavigationPage(new EULAPage());
                            }
                            return 500;
                        }
                        // The status is read from the first array element only. An empty array
                        // makes jArray[0] throw, which ends in the general handler with 500.
                        JArray jArray = JArray.Parse(App.Decrypt(res));
                        if (jArray[0]["statusCode"].ToString() == "200")
                        {
                            foreach (JToken data in jArray)
                            {
                                PatientMasterNew patientMasterNew = new PatientMasterNew();
                                patientMasterNew.FormID = data["FormID"].ToString();
                                // Forms already stored locally under the same FormID are skipped,
                                // not updated, so running the download again adds only new forms.
                                if (!patientMasterNewDatabase.GetDataByFormID(patientMasterNew.FormID).Any())
                                {
                                    // Start of Declaration Age_2022
                                    patientMasterNew.PatientID = data["PatUniqueID"].ToString();
                                    // Each data["key"].ToString() below throws
                                    // NullReferenceException when the key is missing from the
                                    // record, because the JObject indexer returns null. Outside
                                    // the small try blocks further down, that aborts the whole
                                    // loop: forms already added stay stored, and the general
                                    // handler returns 500.
                                    patientMasterNew.PatientName = data["PatientName"].ToString();
                                    patientMasterNew.PatientFatherName = data["FatherName"].ToString();
                                    patientMasterNew.Mobile = data["Mobile"].ToString();
                                    patientMasterNew.MobileSelf = data["MobileSelf"].ToString();
                                    patientMasterNew.SenderMobile = data["SenderMobile"].ToString();
                                    patientMasterNew.FormDate = data["FormDate"].ToString();
                                    patientMasterNew.FormFilledDate = data["FormDate"].ToString();
                                    patientMasterNew.StateCode = data["StateCode"].ToString();
                                    patientMasterNew.Latitude = data["Latitude"].ToString();
                                    patientMasterNew.Longitude = data["Longitude"].ToString();
                                    patientMasterNew.OTPConfirmStatus = data["OTPUseStatus"].ToString();
                                    patientMasterNew.OTPUsed = data["OTP"].ToString();
                                    // RepeatedSample is copied only when its trimmed value is
                                    // exactly "1"; any other value leaves the field at the default
                                    // of a new PatientMasterNew.
                                    if (!string.IsNullOrEmpty(data["RepeatedSample"].ToString()))
                                    {
                                        try
                                        {
                                            if (data["RepeatedSample"].ToString().Trim() == "1")
                                            {
                                                patientMasterNew.RepeatedSample = data["RepeatedSample"].ToString();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // An empty ICMR patient ID is stored as null rather than as an
                                    // empty string.
                                    if (string.IsNullOrEmpty(data["ICMRPatientID_N"].ToString()))
                                    {
                                        patientMasterNew.ICMRPatientID = null;
                                    }
                                    else
                                    {
                                        patientMasterNew.ICMRPatientID = data["ICMRPatientID_N"].ToString();
                                    }
                                    patientMasterNew.ICMRID = data["ICMRID_N"].ToString();
                                    patientMasterNew.DistrictCode = data["DistrictCode_N"].ToString();
                                    patientMasterNew.PatientAddress = data["PatientAddress_N"].ToString();
                                    patientMasterNew.PatientPinCode = data["PatientPinCode_N"].ToString();
                                    patientMasterNew.AgeYear = data["AgeYear_N"].ToString();
                                    patientMasterNew.AgeMonths = data["AgeMonths_N"].ToString();
                                    patientMasterNew.AgeDays = data["AgeDays"].ToString();
                                    patientMasterNew.Gender = data["Gender_N"].ToString();
                                    patientMasterNew.NationalityCountryCode = data["NationalityCountryCode_N"].ToString();
                                    patientMasterNew.SetuApp = data["SetuApp_N"].ToString();
                                    patientMasterNew.PatientAadhaarNo = data["PatientAadhaarNo_N"].ToString();
                                    patientMasterNew.PatientPassportNo = data["PatientPassportNo_N"].ToString();
                                    patientMasterNew.TSDate = data["TSDate_N"].ToString();
                                    patientMasterNew.TSLabel = data["TSLabelNo_N"].ToString();
                                    patientMasterNew.BALDate = data["BALDate_N"].ToString();
                                    patientMasterNew.BALLabel = data["BALLabelNo_N"].ToString();
                                    patientMasterNew.NSDate = data["NSDate"].ToString();
                                    patientMasterNew.NSLabel = data["NSLabelNo"].ToString();
                                    patientMasterNew.ETADate = data["ETADate"].ToString();
                                    patientMasterNew.ETALabel = data["ETALabelNo"].ToString();
                                    patientMasterNew.NPSDate = data["NPSDate"].ToString();
                                    patientMasterNew.NPSLabel = data["NPSLabelNo"].ToString();
                                    // SpecimenCode is the code of the filled sample date; if
                                    // several are filled, the last one in this order wins.
                                    if (!string.IsNullOrEmpty(patientMasterNew.TSDate))
                                    {
                                        // For example, a record with both TSDate and BALDate
                                        // filled ends with SpecimenCode "3"; with no date filled,
                                        // SpecimenCode is left at its default.
                                        patientMasterNew.SpecimenCode = "1";
                                    }
                                    if (!string.IsNullOrEmpty(patientMasterNew.NSDate))
                                    {
                                        patientMasterNew.SpecimenCode = "2";
                                    }
                                    if (!string.IsNullOrEmpty(patientMasterNew.BALDate))
                                    {
                                        patientMasterNew.SpecimenCode = "3";
                                    }
                                    if (!string.IsNullOrEmpty(patientMasterNew.ETADate))
                                    {
                                        patientMasterNew.SpecimenCode = "4";
                                    }
                                    if (!string.IsNullOrEmpty(patientMasterNew.NPSDate))
                                    {
                                        patientMasterNew.SpecimenCode = "5";
                                    }
                                    patientMasterNew.PatientSampleZone = data["SampleZone"].ToString();
                                    patientMasterNew.PatientCategory = data["PatientCategory_N"].ToString();
                                    patientMasterNew.ClinicalSymptoms_Onset_Date = data["SymptomDate_N"].ToString();
                                    // The symptom flags are listed in a fixed order, and each
                                    // flag's position, counting from 1, becomes its stored code.
                                    string[] ClinicalSymptomsNew = new string[] { data["Cough_N"].ToString()
                                                ,data["Breathless_N"].ToString()
                                                ,data["SoreThroat_N"].ToString()
                                                ,data["Diarrhea_N"].ToString()
                                                ,data["FeverEval_N"].ToString()
                                                ,data["TasteLost"].ToString()
                                                ,data["SmellLost"].ToString()};


                                    // Any non-empty flag counts, whatever its value, and its
                                    // position is appended to a comma-separated list. Example:
                                    // with only Cough and FeverEval filled, the result is "1,5";
                                    // with none filled, ClinicalSymptoms keeps its initial value.
                                    for (int i = 0; i < ClinicalSymptomsNew.Count(); i++)
                                    {
                                        if (!string.IsNullOrEmpty(ClinicalSymptomsNew[i]))
                                        {
                                            if (!string.IsNullOrEmpty(patientMasterNew.ClinicalSymptoms))
                                            {
                                                patientMasterNew.ClinicalSymptoms = patientMasterNew.ClinicalSymptoms + ("," + (i + 1).ToString());
                                            }
                                            else
                                            {
                                                patientMasterNew.ClinicalSymptoms = (i + 1).ToString();
                                            }
                                        }
                                    }

                                    patientMasterNew.ClinicalSymptoms_Others = data["OtherSymptom"].ToString();

                                    string[] PreExistingConditionsNew = new string[] { data["ChronicLung_N"].ToString()
                                                ,data["ChronicRenal_N"].ToString()
                                                ,data["Diabetes_N"].ToString()
                                                ,data["HeartDisease_N"].ToString()
                                                ,data["Hypertension_N"].ToString()
                                                ,data["obesity"].ToString()
                                                ,data["Malignancy_N"].ToString()};

                                    // Conditions use the same encoding: Diabetes and obesity
                                    // filled gives "3,6", and Malignancy alone gives "7".
                                    for (int i = 0; i < PreExistingConditionsNew.Count(); i++)
                                    {
                                        if (!string.IsNullOrEmpty(PreExistingConditionsNew[i]))
                                        {
                                            if (!string.IsNullOrEmpty(patientMasterNew.PreExistingConditions))
                                            {
                                                patientMasterNew.PreExistingConditions = patientMasterNew.PreExistingConditions + ("," + (i + 1).ToString());
                                            }
                                            else
                                            {
                                                patientMasterNew.PreExistingConditions = (i + 1).ToString();
                                            }
                                        }
                                    }

                                    patientMasterNew.PreExistingConditions_Others = data["OtherCondition_N"].ToString();

                                    patientMasterNew.Hosp_Date = data["HospDate_N"].ToString();
                                    patientMasterNew.Hosp_StateCode = data["HospitalStateCode_N"].ToString();
                                    patientMasterNew.Hosp_DistrictCode = data["HospitalDistrictCode_N"].ToString();
                                    patientMasterNew.Hosp_Name = data["HospitalNameAddress_N"].ToString();
                                    patientMasterNew.LabCode = data["labcode_N"].ToString();
                                    patientMasterNew.FormStatus = data["FormStatus_N"].ToString();
                                    // An empty TestType leaves TestTypeCode at its default instead
                                    // of overwriting it with an empty string.
                                    if (!string.IsNullOrEmpty(data["TestType"].ToString()))
                                    {
                                        patientMasterNew.TestTypeCode = data["TestType"].ToString();
                                    }
                                    patientMasterNew.RAT_KitCode = data["RATKitId"].ToString();
                                    patientMasterNew.RAT_Date_Time = data["RATResutDtTime"].ToString();
                                    patientMasterNew.RAT_Result = data["RATResultCode"].ToString();
                                    // Every form stored by this download gets CurrentStatus "I".
                                    patientMasterNew.CurrentStatus = "I";
                                    patientMasterNew.OccupationCode = data["OccupationCode"].ToString();
                                    patientMasterNew.ModeOfTravelCode = data["TravelCategory"].ToString();
                                    patientMasterNew.SelectedModeOfTravelCode = data["TravelMode"].ToString();

                                    // The sample zone is read again here, from the same key, just
                                    // before it decides whether Is_Hospitalized is set.
                                    patientMasterNew.PatientSampleZone = data["SampleZone"].ToString();
                                    if (string.IsNullOrEmpty(patientMasterNew.PatientSampleZone))
                                    {
                                        // Only forms without a sample zone get Is_Hospitalized: an
                                        // empty hospital date gives "1", and a filled one gives
                                        // "0".
                                        if (string.IsNullOrEmpty(patientMasterNew.Hosp_Date))
                                        {
                                            patientMasterNew.Is_Hospitalized = "1";
                                        }
                                        else
                                        {
                                            patientMasterNew.Is_Hospitalized = "0";
                                        }
                                    }
                                    patientMasterNew.PatientSignCode = data["IsSymptomatic"].ToString();
                                    patientMasterNew.SampleCollectedFromCode = data["CollectionPointCode"].ToString();
                                    patientMasterNew.ContactLabPositivePatient = data["ContactPositivePatient_N"].ToString();
                                    // End of Declarations Age_2022
                                    // Here onwards new fields
                                    try
                                    {
                                        // These keys may be absent from a record. Each try block
                                        // swallows the failure, so a missing key leaves the later
                                        // fields in that block unset but the form is still saved.
                                        // For example, if "typeofvaccine" is missing, Extra1 is
                                        // set but Extra2 to Extra4 are not.
                                        patientMasterNew.Extra1 = data["receivedvaccine"].ToString();
                                        patientMasterNew.Extra2 = data["typeofvaccine"].ToString();
                                        patientMasterNew.Extra3 = data["dateofdose1"].ToString();
                                        patientMasterNew.Extra4 = data["dateofdose2"].ToString();
                                    }
                                    catch
                                    { }
                                    try
                                    {
                                        patientMasterNew.Extra5 = data["AreaType"].ToString();
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // Extra6 becomes "1" only when VaccBenefID is present and
                                        // non-empty; otherwise it keeps its default.
                                        patientMasterNew.Extra7 = data["VaccBenefID"].ToString();
                                        if (!string.IsNullOrEmpty(patientMasterNew.Extra7))
                                        {
                                            patientMasterNew.Extra6 = "1";
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                    try
                                    {
                                        // A failed insert is swallowed, so that form is silently
                                        // left out and the loop continues with the next record.
                                        patientMasterNewDatabase.AddPatientMasterNew(patientMasterNew);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // Reached after the loop whether or not any form was new.
                            return 200;
                        }
                        else if (jArray[0]["statusCode"].ToString() == "400")
                        {
                            // Status "400" is treated as success with nothing to store: the loader
                            // is hidden and 200 is returned.
                            Loading_activity.IsVisible = false;
                            return 200;
                        }
                        else
                        {
                            // Any other status shows the server's statusMessage and falls through
                            // to return 400.
                            await DisplayAlert("RT-PCR", jArray[0]["statusMessage"].ToString(), "OK");
                            Loading_activity.IsVisible = false;
                        }
                        return 400;
                    }
                    else
                    {
                        Loading_activity.IsVisible = false;
                        // The HttpStatusCode name is shown in brackets, for example
                        // "[InternalServerError] Something went wrong".
                        await DisplayAlert("RT-PCR", string.Format("[{0}] Something went wrong\nPlease try again!", response.StatusCode), "OK");
                        PendingIsWorking = false;
                        return 500;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    // As in UpdateStatus, HttpClient timeouts arrive here as
                    // TaskCanceledException; this path shows the alert but keeps the current page.
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    return 500;
                }
                catch (TimeoutException ex)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    return 500;
                }
                catch (SocketException ex)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                    return 500;
                }
                catch (Exception ex)
                {
                    // The log entry names the endpoint and includes the SenderMobile parameter as
                    // passed in.
                    await App.SaveExceptionLogToLocal(App.GetData + "/GetDataBySenderMobilejson param " + SenderMobile, ex.StackTrace, ex.Message);
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");

                    // As in UpdateStatus, each stored log with SyncStatus 'S' is resent before 500
                    // is returned.
                    var PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    for (int i = 0; i < PendingSync.Count(); i++)
                    {
                        await App.SendExceptionToNIC(PendingSync.ElementAt(i).ID);
                    }
                    Loading_activity.IsVisible = false;
                    return 500;
                }
            }
            // Offline, no request is made and no message is shown, yet 200 is returned.
            return 200;
        }

        /// <summary>
        /// Clears the saved login, then offers two choices. "Exit" is the accept button, which
        /// makes the alert return true and asks the process to close its main window. "Try Again"
        /// hides the verified-details popup and replaces the main page with a fresh LoginPage.
        /// </summary>
        private async void Btn_NotMe_Clicked(object sender, EventArgs e)
        {
            loginStatusDatabase.DeleteLoginStatus();
            if (await DisplayAlert("RT-PCR", "Please Contact Your State/District Administrator or visit https://collection-centres.example to view collection centre info!", "Exit", "Try Again"))
            {
                // CloseMainWindow returns without ending this method, so execution continues past
                // the if: the login status is deleted again and a bare EULAPage, without a
                // NavigationPage, becomes the main page.
                System.Diagnostics.Process.GetCurrentProcess().CloseMainWindow();
            }
            else
            {
                popupDetails_Verified.IsVisible = false;
                Application.Current.MainPage = new NavigationPage(new LoginPage());
                return;
            }
            loginStatusDatabase.DeleteLoginStatus();
            Application.Current.MainPage = new EULAPage();
        }
    }
}
