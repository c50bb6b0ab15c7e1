/*
 * Looks up earlier patients for a repeat sample from two remote sources and lists the matches. The
 * search button checks the inputs and first queries a registry endpoint with plain JSON and Basic
 * authentication; each matching record is converted into a RepeatSearchResult row in a local
 * table. If that call fails, returns an HTTP error, or leaves the table empty, the same inputs go
 * to a second service, which takes encrypted fields and returns an encrypted array. Both paths
 * write to the same table, which is cleared at the start of each search, and open
 * RepeatSample_SearchResultPage when it holds rows. General exceptions are saved to a local log,
 * and every log row with SyncStatus 'S' is then sent on by ID.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Net;
using System.Net.Http;
using System.Text;

namespace TorroTo
{
    public partial class RepeatSamplePage : ContentPage
    {
        /// <summary>
        /// Local table of repeat-search rows. It is emptied before each search and filled by both
        /// request methods, and the result page is opened only when it holds rows.
        /// </summary>
        RepeatSearchResultDatabase repeatSearchResultDatabase;
        StateMasterDatabase stateMasterDatabase;
        LabListDatabase labListDatabase;
        PatientMasterDatabase patientMasterDatabase;
        /// <summary>
        /// Exception log store. Both request methods re-create it in their general-exception branch
        /// before reading the rows still waiting to be sent.
        /// </summary>
        ExceptionLogsDatabase exceptionLogsDatabase;
        List<StateMaster> StateList;
        List<LabList> FilteredLabList;
        public RepeatSamplePage()
        {
            // The database wrappers are created once per page instance, and every search on this
            // page reuses them.
            InitializeComponent();
            patientMasterDatabase = new PatientMasterDatabase();
            labListDatabase = new LabListDatabase();
            stateMasterDatabase = new StateMasterDatabase();
            labListDatabase = new LabListDatabase();
            stateMasterDatabase = new StateMasterDatabase();
            repeatSearchResultDatabase = new RepeatSearchResultDatabase();
            exceptionLogsDatabase = new ExceptionLogsDatabase();
        }
        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            // Replaces the app's root page with a new navigation stack on TabViewPage, so this
            // page and everything pushed before it are dropped rather than popped.
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }
        private async void SearchBtn_Clicked(object sender, EventArgs e)
        {
            // Runs before validation, so a search rejected by the checks below still leaves the
            // table empty. Rows from an earlier search can therefore never reach the result page.
            repeatSearchResultDatabase.DeleteRepeatSearchResult();

            // Rejects the search when all four entries are empty.
            if (string.IsNullOrEmpty(Entry_PatientID.Text) && string.IsNullOrEmpty(Entry_Previous_Mobile_Number1.Text)
                && string.IsNullOrEmpty(Entry_Previous_Mobile_Number2.Text) && string.IsNullOrEmpty(Entry_Previous_Mobile_Number3.Text))
            {
                await DisplayAlert("RT-PCR", "Atleast one value is mandatory!", "OK");
                return;
            }
            // The service calls need a patient ID or mobile number 1, so mobile numbers 2 and 3
            // alone are not enough. For example, an empty ID and mobile 1 with only mobile 2
            // filled is rejected here.
            if (string.IsNullOrEmpty(Entry_PatientID.Text) && string.IsNullOrEmpty(Entry_Previous_Mobile_Number1.Text)) 
            {
                await DisplayAlert("RT-PCR", "Atleast one value is mandatory!", "OK");
                return;
            }

            // Each non-empty mobile number is checked in order, and the first one that fails ends
            // the search. App.ValidatePhoneNumber returns the result, and the label passed in
            // names the field.
            if (!string.IsNullOrEmpty(Entry_Previous_Mobile_Number1.Text))
            {
                var pass = await App.ValidatePhoneNumber(Entry_Previous_Mobile_Number1.Text, "Mobile Number 1");
                if (!pass)
                {
                    return;
                }
            }
            if (!string.IsNullOrEmpty(Entry_Previous_Mobile_Number2.Text))
            {
                var pass = await App.ValidatePhoneNumber(Entry_Previous_Mobile_Number2.Text, "Mobile Number 2");
                if (!pass)
                {
                    return;
                }
            }

            if (!string.IsNullOrEmpty(Entry_Previous_Mobile_Number3.Text))
            {
                var pass = await App.ValidatePhoneNumber(Entry_Previous_Mobile_Number3.Text, "Mobile Number 3");
                if (!pass)
                {
                    return;
                }
            }

            // The indicator stays visible for the whole chain, including any fallback to the
            // second service. The failure branches of TORTERIO_RepeatPostRequest also hide it.
            Loading_activity.IsVisible = true;
            await DALRIVEX_PostRequest(Entry_PatientID.Text, Entry_Previous_Mobile_Number1.Text, Entry_Previous_Mobile_Number2.Text, Entry_Previous_Mobile_Number3.Text);
            Loading_activity.IsVisible = false;
        }

        /// <summary>
        /// This searches the registry first. An HTTP error status, zero matching rows or any
        /// exception all lead to TORTERIO_RepeatPostRequest with the same inputs. The request needs
        /// an Internet connection, otherwise it only shows an alert.
        /// </summary>
        public async Task DALRIVEX_PostRequest(string PatientID, string mobile_1, string mobile_2, string mobile_3)
        {
            // Records which catch block ran, as 1 to 4, so the follow-up work can run after the
            // try block ends.
            int fail = 0;
            Exception exception = null; 
            string requestJson = "";
            // Only full Internet access counts. Constrained or local-only access goes to the
            // offline alert.
            if (Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {
                    // Each branch adds fields only while every earlier input is filled, in the
                    // order ID, mobile 1, mobile 2, mobile 3. For example, an ID with mobiles 1
                    // and 3 sends PatUniqueID and Mobile only. With an empty ID, only Mobile is
                    // sent, whatever mobiles 2 and 3 hold. If neither ID nor mobile 1 is filled,
                    // the body stays an empty string.
                    if (!string.IsNullOrEmpty(PatientID) && !string.IsNullOrEmpty(mobile_1) 
                        && !string.IsNullOrEmpty(mobile_2) && !string.IsNullOrEmpty(mobile_3))
                    {
                        requestJson = JsonConvert.SerializeObject(new { PatUniqueID = PatientID, Mobile = mobile_1, Mobile1 = mobile_2, Mobile2 = mobile_3 });
                    }
                    else if(!string.IsNullOrEmpty(PatientID) && !string.IsNullOrEmpty(mobile_1) && !string.IsNullOrEmpty(mobile_2))
                    {
                        requestJson = JsonConvert.SerializeObject(new { PatUniqueID = PatientID, Mobile = mobile_1, Mobile1 = mobile_2 });
                    }
                    else if (!string.IsNullOrEmpty(PatientID) && !string.IsNullOrEmpty(mobile_1))
                    {
                        requestJson = JsonConvert.SerializeObject(new { PatUniqueID = PatientID, Mobile = mobile_1 });
                    }
                    else if (!string.IsNullOrEmpty(PatientID))
                    {
                        requestJson = JsonConvert.SerializeObject(new { PatUniqueID = PatientID });
                    }
                    else if (!string.IsNullOrEmpty(mobile_1))
                    {
                        requestJson = JsonConvert.SerializeObject(new { Mobile = mobile_1 });
                    }

                    using HttpClient client = new HttpClient
                    {
                        Timeout = TimeSpan.FromSeconds(90),
                        DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } },
                    };
                    // The stored "RegistryCredentials" preference, in user:password form, is
                    // turned into ASCII bytes and then Base64 for the HTTP Basic Authorization
                    // header. The client built above allows 90 seconds, and a timeout surfaces as
                    // a cancellation caught further down.
                    var byteArray = Encoding.ASCII.GetBytes(Preferences.Get("RegistryCredentials", "API_USER:API_PASSWORD"));
                    // The endpoint is the "RegistryAddress" preference, or App.ServerAddress when
                    // it is unset, with the script path appended. The POST below goes to this full
                    // address.
                    client.BaseAddress = new Uri(Preferences.Get("RegistryAddress", App.ServerAddress) + "/api/patients/brarodex_repeat_patient.php");
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                    // The body is posted as UTF-8 JSON. The response is disposed with the using
                    // declaration when the method returns.
                    HttpContent requestContent = new StringContent(requestJson, Encoding.UTF8, "application/json");
                    using HttpResponseMessage response = await client.PostAsync(client.BaseAddress, requestContent);

                    if (!response.IsSuccessStatusCode)
                    {
                        // An HTTP error status is reported but not treated as fatal. The user is
                        // told the search continues, and the second service is queried directly
                        // with the same inputs.
                        await DisplayAlert("RT-PCR", $"Could not connect to DALRIVEX server [ error: {response.StatusCode} ], Continue without DALRIVEX server!", "OK");
                        await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                    }
                    else
                    {
                        var responseJson = JObject.Parse(await response.Content.ReadAsStringAsync());
                        // "total" must be an integer string. Anything else, or a missing key,
                        // throws and ends up in the general catch.
                        long Count = int.Parse(responseJson["total"].ToString());
                        var records = responseJson["records"];
                        // Stores the server's total before the cap below, so App.Repeatresultcount
                        // can be larger than the number of rows saved.
                        App.Repeatresultcount = Count;
                        // A total of 52 or more is cut to 50, while a total of 51 or less is kept
                        // as it is. For example, a total of 120 gives 50 rows and a total of 51
                        // gives 51.
                        if (Count > 51)
                        {
                            Count = 50;
                        }

                        // Only the "records" property triggers the copy loop. Other top-level
                        // properties such as "total" are passed over.
                        foreach (JProperty property in responseJson.Properties())
                        {
                            if (property.Name == "records")
                            {
                                // Records are read by position up to Count. If "records" holds
                                // fewer entries than Count, ElementAt throws and the general catch
                                // handles it after the rows already added.
                                for (long i = 0; i < Count; i++)
                                {
                                    JToken node = records.ElementAt((int)i);
                                    var searchResult = new RepeatSearchResult();
                                    searchResult.FormID = node["brarodex_id"].ToString();
                                    searchResult.DALRIVEXPatientID = node["patient_id"].ToString();
                                    searchResult.ICMRID = node["icmrid"].ToString();
                                    searchResult.PatientName = node["patient_name"].ToString();
                                    searchResult.Mobile = node["contact_number"].ToString();
                                    // A missing key here or in the other direct lookups makes
                                    // ToString throw on null. That aborts the whole search into
                                    // the general catch, unlike the optional fields further down,
                                    // which have their own try blocks.
                                    searchResult.DistrictCode = node["district_id"].ToString();

                                    try
                                    {
                                        // Left-pads the district ID to three digits, so "7"
                                        // becomes "007" and "12" becomes "012". Values with three
                                        // or more characters are stored unchanged.
                                        if (searchResult.DistrictCode.Length == 1)
                                        {
                                            searchResult.DistrictCode = "00" + searchResult.DistrictCode;
                                        }
                                        else if (searchResult.DistrictCode.Length == 2)
                                        {
                                            searchResult.DistrictCode = "0" + searchResult.DistrictCode;
                                        }
                                    }
                                    catch
                                    {
                                        searchResult.DistrictCode = node["district_id"].ToString();
                                    }

                                    searchResult.StateCode = node["state_id"].ToString();

                                    try
                                    {
                                        // Left-pads a one-digit state ID to two digits, so "9"
                                        // becomes "09". Longer values are kept.
                                        if (searchResult.StateCode.Length == 1)
                                        {
                                            searchResult.StateCode = "0" + searchResult.StateCode;
                                        }
                                        else
                                        {
                                            searchResult.StateCode = searchResult.StateCode;
                                        }
                                    }
                                    catch
                                    {
                                        searchResult.StateCode = node["state_id"].ToString();
                                    }

                                    // "age_in" decides which one of the three age fields takes
                                    // "age", by the first letter of the upper-cased unit. The
                                    // others are set to "0".
                                    if((node["age_in"]).ToString().ToUpper().StartsWith("M"))
                                    {
                                        // For example, age_in "Months" with age "8" gives
                                        // AgeMonths "8", AgeDays "0" and AgeYear "0".
                                        searchResult.AgeMonths = node["age"].ToString();
                                    }
                                    else
                                    {
                                        searchResult.AgeMonths = "0";
                                    }
                                    if ((node["age_in"]).ToString().ToUpper().StartsWith("D"))
                                    {
                                        searchResult.AgeDays = node["age"].ToString();
                                    }
                                    else
                                    {
                                        searchResult.AgeDays = "0";
                                    }
                                    if ((node["age_in"]).ToString().ToUpper().StartsWith("Y"))
                                    {
                                        searchResult.AgeYear = node["age"].ToString();
                                    }
                                    else
                                    {
                                        searchResult.AgeYear = "0";
                                    }
                                    // The test is case-sensitive. A value containing neither "pat"
                                    // nor "rela" leaves MobileSelf unassigned on this row.
                                    if((node["contact_number_belongs_to"]).ToString().Contains("pat"))
                                    {
                                        searchResult.MobileSelf = "1";
                                    }else if((node["contact_number_belongs_to"]).ToString().Contains("rela"))
                                    {
                                        searchResult.MobileSelf = "0";
                                    }
                                    try
                                    {
                                        // Matches the record's nationality against
                                        // App.Country_List by name, ignoring case, and takes the
                                        // first match's code. When nothing matches, ElementAt(0)
                                        // throws and the catch stores "IN".
                                        searchResult.NationalityCountryCode = App.Country_List.FindAll(s => s.name.ToUpper() == node["nationality"].ToString().ToUpper()).ElementAt(0).code;
                                    }
                                    catch
                                    {
                                        searchResult.NationalityCountryCode = "IN";
                                    }
                                    searchResult.PatientAddress = node["address"].ToString();
                                    // The letters are tested in the order M, F, T, and the T case
                                    // is stored as "O". A value containing none of them leaves
                                    // Gender unassigned.
                                    if ((node["gender"]).ToString().Contains("M"))
                                    {
                                        searchResult.Gender = "M";
                                    }
                                    else if ((node["gender"]).ToString().Contains("F"))
                                    {
                                        searchResult.Gender = "F";
                                    }
                                    else if((node["gender"]).ToString().Contains("T"))
                                    {
                                        searchResult.Gender = "O";
                                    }

                                    // Each optional field has its own try block, so a missing key
                                    // only leaves that one Extra field unset, and the rest of the
                                    // record is still read.
                                    try
                                    {
                                        searchResult.Extra1 = (node["receivedvaccine"]).ToString();
                                    }
                                    catch { }
                                    try
                                    {
                                        searchResult.Extra2 = (node["typeofvaccine"]).ToString();
                                    }
                                    catch { }
                                    try
                                    {
                                        searchResult.Extra3 = (node["dateofdose1"]).ToString();
                                    }
                                    catch { }
                                    try
                                    {
                                        searchResult.Extra4 = (node["dateofdose2"]).ToString();
                                    }
                                    catch { }
                                    try
                                    {
                                        searchResult.Extra5 = (node["AreaType"]).ToString();
                                    }
                                    catch { }


                                    searchResult.PatientPinCode = node["pincode"].ToString();
                                    
                                    // A value containing "Y" gives "1" and one containing "N"
                                    // gives "0". Anything else leaves SetuApp unassigned.
                                    if ((node["aarogya_setu_app_downloaded"]).ToString().Contains("Y"))
                                    {
                                        searchResult.SetuApp = "1";
                                    }
                                    else if ((node["aarogya_setu_app_downloaded"]).ToString().Contains("N"))
                                    {
                                        searchResult.SetuApp = "0";
                                    }

                                    // Only the Aadhaar number is trimmed of surrounding
                                    // whitespace. The passport number is stored as received.
                                    searchResult.PatientAadhaarNo = node["aadhar_number"].ToString().Trim();
                                    searchResult.PatientPassportNo = node["passport_number"].ToString();
                                    // Every row saved from either source is marked with status "R"
                                    // and RepeatedSample "1".
                                    searchResult.CurrentStatus = "R";
                                    searchResult.RepeatedSample = "1";
                                    
                                    repeatSearchResultDatabase.AddRepeatSearchResult(searchResult);
                                }
                            }
                        }

                        // The check reads the table back rather than using Count, so a total of
                        // zero or an empty records array leads to the second service.
                        if (repeatSearchResultDatabase.GetRepeatSearchResult("Select * from RepeatSearchResult").ToList().Any())
                        {
                            await Navigation.PushAsync(new RepeatSample_SearchResultPage());
                        }
                        else
                        {
                            await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                        }
                    }
                }
                catch (System.OperationCanceledException ex)
                {
                    // HttpClient reports its 90-second timeout as a TaskCanceledException, which
                    // is an OperationCanceledException, so timeouts land in this branch.
                    fail = 1;
                    exception = ex;
                }
                catch (System.TimeoutException ex)
                {
                    fail = 2;
                    exception = ex;
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    fail = 3;
                    exception = ex;
                }
                catch (Exception ex)
                {
                    fail = 4;
                    exception = ex;
                }

                // The follow-up runs after the try block has finished. In branches 1 to 3, the
                // second service is queried before the alert appears. DisplayAlert returns true
                // for "Continue", so only "Try Again!" pops this page.
                switch (fail)
                {
                    case 1:
                        await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                        if (!await DisplayAlert("Request Timeout", "Could not connect to DALRIVEX server. Please try again for DALRIVEX results", "Continue", "Try Again!"))
                        {
                            await Navigation.PopAsync();
                        }
                        break;

                    case 2:
                        await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                        if (!await DisplayAlert("Request Timeout", "Could not connect to DALRIVEX server. Please try again for DALRIVEX results", "Continue", "Try Again!"))
                        {
                            await Navigation.PopAsync();
                        }
                        break;

                    case 3:
                        await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                        if (!await DisplayAlert("Request Timeout", "Could not connect to DALRIVEX server. Please try again for DALRIVEX results", "Continue", "Try Again!"))
                        {
                            await Navigation.PopAsync();
                        }
                        break;
                    case 4:
                        // Branch 4 first saves the error with a fixed endpoint label and the four
                        // inputs in the message. It then sends every pending log row, and only
                        // after that queries the second service and asks the user.
                        var ex = exception;
                        await App.SaveExceptionLogToLocal("https://status-api.example/api/patients/brarodex_repeat_patient.php param:  PatientID=" + PatientID + ", mobile_1=" + mobile_1 +", mobile_2="+ mobile_2 + ", mobile_3=" + mobile_3, ex.StackTrace, ex.Message);
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        // Rows with SyncStatus 'S' are the ones sent on. Each is passed to
                        // App.SendExceptionToTORTERIO by ID, one at a time and in the order the
                        // query returns them.
                        var PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.SendExceptionToTORTERIO(PendingSync.ElementAt(i).ID);
                        }
                        await TORTERIO_RepeatPostRequest(PatientID, mobile_1, mobile_2, mobile_3);
                        if (!await DisplayAlert("Exception", "Could not connect to DALRIVEX server. Please try again for DALRIVEX results", "Continue", "Try Again!"))
                        {
                            await Navigation.PopAsync();
                        }
                        break;

                }

            }
            else
            {
                // Without Internet access nothing is sent, the second service is not tried either,
                // and the table stays empty from the search click.
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection.", "OK");
            }
        }

        /// <summary>
        /// Queries the second service with encrypted search fields and stores the decrypted records
        /// in the same local table. It is called directly by DALRIVEX_PostRequest whenever the
        /// registry gives no rows or fails. Its own catch blocks report every failure, so
        /// exceptions stay inside this method.
        /// </summary>
        public async Task TORTERIO_RepeatPostRequest(string PatientID, string mobile_1, string mobile_2, string mobile_3)
        {
            // Same failure codes as in DALRIVEX_PostRequest, handled after the try block.
            int fail = 0;
            Exception exception = null;
            string requestJson = "";
            if (Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {

                    var encPatientID = PatientID;
                    var encMobile1 = mobile_1;
                    var encMobile2 = mobile_2;
                    var encMobile3 = mobile_3;

                    // Each non-empty input is encrypted with App.Encrypt. An empty one is replaced
                    // by the same fixed constant string, so the request always carries all four
                    // fields.
                    if (string.IsNullOrEmpty(PatientID))
                    {
                        encPatientID = "kSlKSntB0Oc7DH3CiSvoHA==";
                    }
                    else
                    {
                        encPatientID = App.Encrypt(PatientID);
                    }

                    if (string.IsNullOrEmpty(mobile_1))
                    {
                        encMobile1 = "kSlKSntB0Oc7DH3CiSvoHA==";
                    }
                    else
                    {
                        encMobile1 = App.Encrypt(mobile_1);
                    }

                    if (string.IsNullOrEmpty(mobile_2))
                    {
                        encMobile2 = "kSlKSntB0Oc7DH3CiSvoHA==";
                    }
                    else
                    {
                        encMobile2 = App.Encrypt(mobile_2);
                    }

                    if (string.IsNullOrEmpty(mobile_3))
                    {
                        encMobile3 = "kSlKSntB0Oc7DH3CiSvoHA==";
                    }
                    else
                    {
                        encMobile3 = App.Encrypt(mobile_3);
                    }
                    // PatientName_N and FormID_N always carry that fixed constant. The first login
                    // phone number and the "TokenID" preference go through App.Public_Encrypt,
                    // while PublicEncryptionID is sent as stored. If App.LoginValues is empty,
                    // FirstOrDefault gives null and the access throws, which leads to branch 4.
                    requestJson = JsonConvert.SerializeObject(new { PatUniqueID_N = encPatientID, PatientName_N = "kSlKSntB0Oc7DH3CiSvoHA==" , FormID_N = "kSlKSntB0Oc7DH3CiSvoHA==" 
            , Mobile_N = encMobile1, Mobile_N1 = encMobile2, Mobile_N2 = encMobile3
            , AuthorizedUserMobile = App.Public_Encrypt(App.LoginValues.FirstOrDefault().LoginPhoneNo), deviceToken = App.Public_Encrypt(Preferences.Get("TokenID", "")), PublicEncryptionID = Preferences.Get("PublicEncryptionID", "") });

                    using HttpClient client = new HttpClient
                    {
                        Timeout = TimeSpan.FromSeconds(90),
                        DefaultRequestHeaders = { Accept = { new MediaTypeWithQualityHeaderValue("application/json") } }
                    , BaseAddress = new Uri(App.GetData + "/GetDataByNameStateDistrictjson")
                    };

                    // The client allows 90 seconds and posts to App.GetData followed by the
                    // "/GetDataByNameStateDistrictjson" path. The body is UTF-8 JSON.
                    HttpContent requestContent = new StringContent(requestJson, Encoding.UTF8, "application/json");
                    using HttpResponseMessage response = await client.PostAsync(client.BaseAddress, requestContent);

                        if (!response.IsSuccessStatusCode)
                        {
                            // An HTTP error status is shown on the app's main page and nothing is
                            // stored, so the result page does not open.
                            await App.Current.MainPage.DisplayAlert("RT-PCR", $"[{response.StatusCode}] Something went wrong\nPlease try again!", "OK");
                        }
                        else
                        {
                            var content = await response.Content.ReadAsStringAsync();
                            // A body containing "keyID" is read as a key message, not as records.
                            // DeserializeObject followed by ToString turns a JSON-encoded string
                            // into the inner JSON text, which is then parsed as an object.
                            if (content.Contains("keyID"))
                            {
                                content = JsonConvert.DeserializeObject(content).ToString();
                                var KeyError = JObject.Parse(content);
                                await App.Current.MainPage.DisplayAlert("RT-PCR", $"{KeyError["KeyMessage"]}", "OK");
                                // For keyID "000" or "202", the whole navigation stack is replaced
                                // with EULAPage after the message has been shown. Other key IDs
                                // only show the message.
                                if (KeyError["keyID"].ToString() == "000" || KeyError["keyID"].ToString() == "202")
                                {
                                    Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new EULAPage());
                                }
                            }
                            else
                            {
                                // Any other body is decrypted as a whole with App.Decrypt and must
                                // give a JSON array. A decryption or parse failure ends in branch
                                // 4.
                                var jRecords = JArray.Parse(App.Decrypt(content));

                                // Only the first element's statusCode is checked. When it is
                                // "200", every element, the first included, is read as a patient
                                // record.
                                if (jRecords[0]["statusCode"].ToString() == "200")
                                {
                                    foreach (var Record in jRecords)
                                    {
                                        var searchResult = new RepeatSearchResult();
                                        searchResult.FormID = Record["FormID"].ToString();
                                        searchResult.DALRIVEXPatientID = Record["DALRIVEXPatientID_N"].ToString();
                                        searchResult.ICMRID = Record["ICMRID_N"].ToString();
                                        searchResult.PatientID = Record["PatUniqueID"].ToString();
                                        searchResult.PatientName = Record["PatientName"].ToString();
                                        searchResult.Mobile = Record["Mobile"].ToString();
                                        searchResult.MobileSelf = Record["MobileSelf"].ToString();
                                        searchResult.DistrictCode = Record["DistrictCode_N"].ToString();
                                        searchResult.StateCode = Record["StateCode"].ToString();
                                        searchResult.AgeMonths = Record["AgeMonths_N"].ToString();
                                        searchResult.AgeYear = Record["AgeYear_N"].ToString();
                                        // A missing AgeDays_N key throws on null, and the catch
                                        // stores "0". The keys read above and below without a try
                                        // block must be present, or the whole search ends in
                                        // branch 4.
                                        try
                                        {
                                            searchResult.AgeDays = Record["AgeDays_N"].ToString();
                                        }
                                        catch
                                        {
                                            searchResult.AgeDays = "0";
                                        }
                                        
                                        searchResult.NationalityCountryCode = Record["NationalityCountryCode_N"].ToString();
                                        searchResult.PatientAddress = Record["PatientAddress_N"].ToString();
                                        searchResult.Gender = Record["Gender_N"].ToString();
                                        searchResult.PatientAadhaarNo = Record["PatientAadhaarNo_N"].ToString();
                                        searchResult.PatientPinCode = Record["PatientPinCode_N"].ToString();
                                        searchResult.SetuApp = Record["SetuApp_N"].ToString();
                                        searchResult.PatientPassportNo = Record["PatientPassportNo_N"].ToString();
                                        searchResult.CurrentStatus = "R";
                                        searchResult.RepeatedSample = "1";
                                        // The combined block stops at the first missing key. The
                                        // single-field blocks after it then set each Extra field
                                        // whose key exists, regardless of the others.
                                        try
                                        {
                                            searchResult.Extra1 = Record["receivedvaccine"].ToString();
                                            searchResult.Extra2 = Record["typeofvaccine"].ToString();
                                            searchResult.Extra3 = Record["dateofdose1"].ToString();
                                            searchResult.Extra4 = Record["dateofdose2"].ToString();
                                        }
                                        catch { }
                                        try
                                        {
                                            searchResult.Extra1 = Record["receivedvaccine"].ToString();
                                        }
                                        catch { }
                                        try
                                        {
                                            searchResult.Extra2 = Record["typeofvaccine"].ToString();
                                        }
                                        catch { }
                                        try
                                        {
                                            searchResult.Extra3 = Record["dateofdose1"].ToString();
                                        }
                                        catch { }
                                        try
                                        {
                                            searchResult.Extra4 = Record["dateofdose2"].ToString();
                                        }
                                        catch { }
                                        try
                                        {
                                            searchResult.Extra5 = Record["AreaType"].ToString();
                                        }
                                        catch { }
                                        // A non-empty VaccBenefID is stored in Extra7 and sets
                                        // Extra6 to "1". A missing or empty one leaves both as
                                        // they were.
                                        try
                                        {
                                            searchResult.Extra7 = Record["VaccBenefID"].ToString();
                                            if(!string.IsNullOrEmpty(searchResult.Extra7))
                                            {
                                                searchResult.Extra6 = "1";
                                            }
                                        }
                                        catch (Exception) { }
                                        repeatSearchResultDatabase.AddRepeatSearchResult(searchResult);
                                    }

                                    // The table is read back, so rows left from the registry pass
                                    // would also count here. The result page opens when any row
                                    // exists.
                                    if (repeatSearchResultDatabase.GetRepeatSearchResult("Select * from RepeatSearchResult").ToList().Any())
                                    {
                                        await Navigation.PushAsync(new RepeatSample_SearchResultPage());
                                    }
                                    else
                                    {
                                        // "Go back" is the accept button, so it returns true and
                                        // pops this page. "Try Again!" keeps the page open with
                                        // its entries.
                                        if (await DisplayAlert("RT-PCR", "No records found, may contact concerned lab for the repeat case.!", "Go back", "Try Again!"))
                                        {
                                            await Navigation.PopAsync();
                                        }
                                    }

                                }
                                else {
                                    // A first element whose statusCode is not "200" stores
                                    // nothing. Only its statusMessage is shown.
                                    await DisplayAlert("RT-PCR", jRecords[0]["statusMessage"].ToString(), "OK");
                                }
                            }
                        }
                    
                    
                }
                catch (System.OperationCanceledException ex)
                {
                    fail = 1;
                    exception = ex;
                }
                catch (System.TimeoutException ex)
                {
                    fail = 2;
                    exception = ex;
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    fail = 3;
                    exception = ex;
                }
                catch (Exception ex)
                {
                    fail = 4;
                    exception = ex;
                }

                // In every failure branch the loading indicator is hidden after the alert. The
                // indicator is shown again only by the next search.
                switch (fail)
                {
                    case 1:
                        await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                        Loading_activity.IsVisible = false;
                        break;

                    case 2:
                        await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                        Loading_activity.IsVisible = false;
                        break;

                    case 3:
                        await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                        Loading_activity.IsVisible = false;
                        break;
                    case 4:
                        var ex = exception;
                        // The error is saved with the endpoint address and the exception's stack
                        // trace and message. The pending 'S' rows are sent after the user has
                        // dismissed the alert, one ID at a time.
                        await App.SaveExceptionLogToLocal(App.GetData + "/GetDataByNameStateDistrictjson", ex.StackTrace, ex.Message);
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
                        Loading_activity.IsVisible = false;
                        var PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.SendExceptionToTORTERIO(PendingSync.ElementAt(i).ID);
                        }
                        break;

                }

            }
            else
            {
                // Reached when the registry attempt ended without Internet access having changed,
                // or when the connection dropped between the two calls.
                await DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection.", "OK");
            }
        }
    }
}
