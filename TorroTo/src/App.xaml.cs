/*
 * Holds the app-wide state that pages share as static fields, picks the start page from the saved
 * login, and carries every exchange with the server. Requests go out through PostJson or PostForm,
 * with fields sealed by Encrypt (shared AES key) or Public_Encrypt (the server's RSA key stored by
 * GetPublicKey). Replies pass KeyError first and are then opened with Decrypt. Failures go to the
 * local ExceptionLogs table, and SendExceptionLog later sends them on. Master tables are refreshed
 * through RefreshMaster, and CheckValidUser flags the changed ones in RequiredUpdate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TorroTo
{
    /// <summary>
    /// The application: shared state of the pages, the start page, the crypto and every call to
    /// the app's server. All members are static, as the pages use them.
    /// </summary>
    public partial class App : Application
    {
        //======Server==========
        /// <summary>The one server address; the services below are built from it.</summary>
        public static string ServerAddress => Preferences.Get("ServerAddress", "http://127.0.0.1:5080");
        /// <summary>
        /// Each address is rebuilt from the ServerAddress preference on every read, so changing
        /// that preference redirects every service at once; with no preference set, GetData is the
        /// default address plus "/GetData".
        /// </summary>
        public static string GetData => ServerAddress + "/GetData";
        public static string SaveData => ServerAddress + "/SaveData";
        public static string SMSService => ServerAddress + "/SMSService";
        public static string PDFService => ServerAddress + "/PDFService";

        /// <summary>The symmetric key the server is configured with too.</summary>
        const string SharedSecret = "TorroTo-shared-secret-v1";

        //======Version==========
        public static string AppVersion = "", AppFeature = "", AppURL = "";
        /// <summary>
        /// Filled by GetVersionNoFromWelveTra; these keep their empty and zero values until its
        /// reply arrives, and keep them if it fails.
        /// </summary>
        public static int AppUpdateHits = 0;
        /// <summary>
        /// Stays null until CheckValidUser gets a valid session, then holds the server's
        /// AllowSkipOTP text.
        /// </summary>
        public static string AllowSkipOTP = null;

        //======Lists==========
        public static List<LoginStatus> LoginValues = new List<LoginStatus>();
        /// <summary>
        /// Starts null, while the other lists below start empty.
        /// </summary>
        public static List<PatientMasterNew> Patient_Master_List = null;
        public static List<StateMaster> State_List = new List<StateMaster>();
        public static List<CountryList> Country_List = new List<CountryList>();
        public static List<DistrictMaster> District_List = new List<DistrictMaster>();
        public static List<LabList> Lab_List = new List<LabList>();
        public static List<RATKitType> rATKitTypes = new List<RATKitType>();
        public static List<RATResultType> rATResultTypes = new List<RATResultType>();
        public static List<RT_PCR_TestType> List_RT_PCR_TestType = new List<RT_PCR_TestType>();
        public static List<SpecimenMaster> ListSpecimenMaster = new List<SpecimenMaster>();
        public static List<OccupationMaster> ListOccupationMasters = new List<OccupationMaster>();
        public static List<VaccineTypeMaster> ListVaccineTypeMaster = new List<VaccineTypeMaster>();
        public static List<RequiredUpdate> requiredUpdatesList = new List<RequiredUpdate>();
        public static List<OptionalLogics> OptionalLogics = new List<OptionalLogics>();

        //======Form in progress==========
        public static string FormID = null, PatientMobileNo = null, RepeatedFrom = null, CatisModified = null;
        public static long Repeatresultcount = 0;

        //======Location==========
        public static string Latitude = "", Longitude = "";
        /// <summary>
        /// Accuracy stays null and the coordinates stay empty until GetLocation gets a first fix.
        /// </summary>
        public static double? Accuracy = null;
        public static DateTime LocationWiseTime = DateTime.Now;

        public App()
        {
            InitializeComponent();

            // Both tables are read into memory before the start page is picked; LoginValues[0] is
            // the login whose state orders the state list below.
            LoginValues = new LoginStatusDatabase().GetLoginStatus("Select * from LoginStatus").ToList();
            OptionalLogics = new OptionalLogicsDatabase().GetOptionalLogics("Select * from OptionalLogics").ToList();

            // EULAPage clears the login when it is built, so a remembered login is decided first.
            if (LoginValues.Any(l => l.AutoLogin_Status == "Y" && l.EULA_Status == "Accepted"))
            {
                // The state list a login loads (LoginPage), its state first: the pages pick states from it.
                State_List = new StateMasterDatabase().GetStateMaster("Select statecode, upper(statename)StateName from statemaster order by case when statecode  = ? then 0 else 1 end, Statename", LoginValues[0].StateCode).ToList();
                // The CASE in the query above gives the saved state sort key 0 and every other
                // state 1, so with StateCode "27" that row comes first and the rest follow by
                // name.
                MainPage = new NavigationPage(new TabViewPage());
            }
            else
                MainPage = new NavigationPage(new EULAPage());
        }

        //======Location==========
        public static async Task GetLocation()
        {
            try
            {
                // Asks for a medium-accuracy fix with a ten-second limit; a timeout, a denied
                // permission or a null result leaves the previous values unchanged, because the
                // catch swallows every exception.
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10)));
                if (location != null)
                {
                    // Invariant culture keeps the decimal point a dot on any device locale, so
                    // 12.5 is never stored as "12,5".
                    Latitude = location.Latitude.ToString(CultureInfo.InvariantCulture);
                    Longitude = location.Longitude.ToString(CultureInfo.InvariantCulture);
                    Accuracy = location.Accuracy;
                    // The fix's own timestamp, converted to local time, is kept rather than the
                    // time of the call.
                    LocationWiseTime = location.Timestamp.LocalDateTime;
                }
            }
            catch
            {
            }
        }

        //======Crypto==========
        static Aes SharedAes()
        {
            // Built fresh for each call from SharedSecret: SHA-256 gives a 32-byte key, so
            // AES-256, and MD5 gives the 16 bytes an AES IV needs. Encrypt and Decrypt derive the
            // same pair, which is what lets one open the other's output.
            var aes = Aes.Create();
            aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(SharedSecret));
            aes.IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(SharedSecret));
            return aes;
        }

        public static string Encrypt(string text)
        {
            using (var encryptor = SharedAes().CreateEncryptor())
            {
                // Null text is encrypted as an empty string; with the default CBC mode and PKCS7
                // padding, a 5-byte input becomes one 16-byte block, which Base64 turns into 24
                // characters.
                var bytes = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string text)
        {
            try
            {
                // Bad Base64, a wrong key or broken padding all return "", and callers that then
                // parse that "" as JSON throw into their own catch blocks.
                using (var decryptor = SharedAes().CreateDecryptor())
                {
                    var bytes = Convert.FromBase64String(text);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>Encrypts with the server's public key from GetPublicKey; "" without a key.</summary>
        public static string Public_Encrypt(string text)
        {
            try
            {
                using (var rsa = RSA.Create())
                {
                    // An empty or malformed PublicKey preference makes FromXmlString throw, so the
                    // method returns "" until GetPublicKey has stored a key.
                    rsa.FromXmlString(Preferences.Get("PublicKey", ""));
                    // OAEP padding with SHA-256; the server has to decrypt with the matching
                    // private key and the same padding.
                    return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text ?? ""), RSAEncryptionPadding.OaepSHA256));
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>Opens what the server sealed for holders of its public key.</summary>
        public static string PublicDecrypt(string text)
        {
            try
            {
                // The blob is the 16-byte IV followed by the ciphertext: a 48-byte blob gives IV
                // bytes 0 to 15 and 32 bytes to decrypt.
                var bytes = Convert.FromBase64String(text);
                using (var aes = Aes.Create())
                {
                    // The AES key is the SHA-256 of the stored public key text, so only data
                    // sealed with that same key string opens here.
                    aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Preferences.Get("PublicKey", "")));
                    aes.IV = bytes.Take(16).ToArray();
                    using (var decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 16, bytes.Length - 16));
                }
            }
            catch
            {
                return "";
            }
        }

        public static async Task<int> GetPublicKey()
        {
            try
            {
                // Returns 200 after both values are stored, the HTTP status code when the request
                // is refused, and 0 after any exception, such as a reply without PublicKey.
                var responce = await new HttpClient().GetAsync(ServerAddress + "/KeyService/GetPublicKey");
                if (!responce.IsSuccessStatusCode)
                    return (int)responce.StatusCode;
                var key = JObject.Parse(await responce.Content.ReadAsStringAsync());
                // PublicKey feeds Public_Encrypt and PublicDecrypt; PublicEncryptionID is read
                // back as KeyID and sent with each sealed request.
                Preferences.Set("PublicKey", key["PublicKey"].ToString());
                Preferences.Set("PublicEncryptionID", key["PublicEncryptionID"].ToString());
                return 200;
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(ServerAddress + "/KeyService/GetPublicKey", ex.StackTrace, ex.Message);
                return 0;
            }
        }

        //======Requests==========
        static string KeyID => Preferences.Get("PublicEncryptionID", "");

        static async Task<string> PostJson(string url, object request)
        {
            // A new HttpClient is made for each call; any non-success status becomes an
            // HttpRequestException with the code and URL, so callers handle refusals and network
            // errors in one catch.
            var responce = await new HttpClient().PostAsync(url, new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json"));
            if (!responce.IsSuccessStatusCode)
                throw new HttpRequestException($"[{responce.StatusCode}] {url}");
            return await responce.Content.ReadAsStringAsync();
        }

        /// <summary>Posts a form to the SMS service and returns the text of its XML reply.</summary>
        static async Task<string> PostForm(string url, params (string Name, string Value)[] fields)
        {
            // Each value is URL-encoded and joined as name=value pairs with '&'; names are sent as
            // given.
            var content = new StringContent(string.Join("&", fields.Select(f => f.Name + "=" + WebUtility.UrlEncode(f.Value))), Encoding.UTF8, "application/x-www-form-urlencoded");
            var responce = await new HttpClient().PostAsync(url, content);
            if (!responce.IsSuccessStatusCode)
                throw new HttpRequestException($"[{responce.StatusCode}] {url}");
            var result = await responce.Content.ReadAsStringAsync();
            // Strips the XML wrapper: the 14 characters skipped are "tempuri.org" and the three
            // characters after it, then the closing string tag is removed. If the marker is
            // missing, IndexOf gives -1 and only the first 13 characters are dropped.
            return result.Substring(result.IndexOf("tempuri.org") + 14).Replace("</string>", string.Empty);
        }

        /// <summary>
        /// A key or session error comes back as plain JSON with keyID and is shown; "000" or "202"
        /// ends the session, so the alert opens over the EULA page. Once that page is shown, the
        /// key errors of requests still running end quietly: the first one told the user.
        /// </summary>
        static async Task<bool> KeyError(string reply)
        {
            // A reply without the text "keyID" is treated as an ordinary encrypted reply, and
            // false is returned.
            if (!reply.Contains("keyID"))
                return false;
            // Returning true here makes the caller stop without a second alert.
            if (Current.MainPage is NavigationPage shown && shown.RootPage is EULAPage)
                return true;
            JObject KeyError = JObject.Parse(reply);
            // Only these two codes leave the session; other key errors show their message over the
            // current page.
            if (KeyError["keyID"].ToString() == "000" || KeyError["keyID"].ToString() == "202")
                Current.MainPage = new NavigationPage(new EULAPage());
            await Current.MainPage.DisplayAlert("RT-PCR", KeyError["KeyMessage"].ToString(), "OK");
            return true;
        }

        //======OTP and session==========
        public static Task<string[]> ValidateOTPLogin(string otpId, string mobile, string otp, string category, string mode) => ValidateOTP(otpId, mobile, otp, category, mode);

        public static Task<string[]> ValidateOTPPatient(string otpId, string mobile, string otp, string category, string mode) => ValidateOTP(otpId, mobile, otp, category, mode);

        /// <summary>
        /// Returns the status code, the message, the LabTestID, the token and the "300" message.
        /// A collector's token is kept for the session.
        /// </summary>
        static async Task<string[]> ValidateOTP(string otpId, string mobile, string otp, string category, string mode)
        {
            // Five empty strings by default, so callers can index every slot even after a failure;
            // slot 4 is later filled with StatusMessage again.
            var status = new string[] { "", "", "", "", "" };
            try
            {
                // OTPID, OTP, Category and Mode use the shared AES key, while the phone numbers
                // and the token use the server's RSA key; AnyText carries the key ID.
                var reply = await PostForm(SMSService + "/ValidateOTP", ("OTPID", Encrypt(otpId)), ("MobileNo", Public_Encrypt(mobile)), ("OTP", Encrypt(otp)),
                    ("Category", Encrypt(category)), ("Mode", Encrypt(mode)), ("SenderMobile", Public_Encrypt(LoginValues.FirstOrDefault()?.LoginPhoneNo ?? "")),
                    ("TokenID", Public_Encrypt(Preferences.Get("TokenID", ""))), ("AnyText", KeyID));
                // On a key error only slot 1 is set, to the server's KeyMessage, and slot 0 stays
                // empty.
                if (await KeyError(reply))
                {
                    status[1] = JObject.Parse(reply)["KeyMessage"].ToString();
                    return status;
                }
                var result = JObject.Parse(Decrypt(reply));
                status = new string[] { result["StatusCode"].ToString(), result["StatusMessage"].ToString(), result["LabTestID"].ToString(), result["TokenID"].ToString(), result["StatusMessage"].ToString() };
                // Only a 200 result in category "C" replaces the stored token; other categories
                // validate without changing the session.
                if (status[0] == "200" && category == "C")
                    Preferences.Set("TokenID", status[3]);
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(SMSService + "/ValidateOTP", ex.StackTrace, ex.Message);
                // Exceptions, including a failed decrypt, return the default slots with a generic
                // message in slot 1.
                status[1] = "Something went wrong. Please try again!";
            }
            return status;
        }

        /// <summary>
        /// Checks the collector's session with the server, keeps what it sends for this device,
        /// then opens a new form (mode 0) or the repeat-sample search (mode 1).
        /// </summary>
        public static async Task CheckValidUser(string loginPhoneNo, int mode)
        {
            // An offline device gets only an alert, and no page is pushed.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await Current.MainPage.DisplayAlert("RT-PCR", "It seems that you are  offline. Please check your internet connection.", "OK");
                return;
            }
            try
            {
                var reply = await PostJson(GetData + "/CheckValidUser", new { input = Public_Encrypt(loginPhoneNo), inputtoken = Public_Encrypt(Preferences.Get("TokenID", "")), input2 = KeyID });
                if (await KeyError(reply))
                    return;
                var user = JObject.Parse(Decrypt(reply));
                // The token is checked before the user result: a bad token ends the session by
                // showing the EULA page, while a failed user check only alerts and stays on the
                // current page.
                if (user["TokenResult"].ToString() != "200")
                {
                    await Current.MainPage.DisplayAlert("RT-PCR", user["TokenMsg"].ToString(), "OK");
                    Current.MainPage = new NavigationPage(new EULAPage());
                    return;
                }
                if (user["Result"].ToString() != "200")
                {
                    await Current.MainPage.DisplayAlert("RT-PCR", user["msg"].ToString(), "OK");
                    return;
                }
                AllowSkipOTP = user["AllowSkipOTP"].ToString();

                var optionalLogicsDatabase = new OptionalLogicsDatabase();
                // The stored optional logics are wiped and replaced by the server's list, then
                // read back so the static list matches the table.
                optionalLogicsDatabase.DeleteOptionalLogics();
                foreach (var logic in user["OptionalLogics"].ToObject<List<OptionalLogics>>())
                    optionalLogicsDatabase.AddOptionalLogics(logic);
                OptionalLogics = optionalLogicsDatabase.GetOptionalLogics("Select * from OptionalLogics").ToList();

                // A master whose server time differs from the stored one is flagged for refresh.
                var requiredUpdateDatabase = new RequiredUpdateDatabase();
                var stored = requiredUpdateDatabase.GetRequiredUpdate("Select * from RequiredUpdate").ToList();
                foreach (var update in user["RequiredUpdate"].ToObject<List<RequiredUpdate>>())
                {
                    // If the stored "State" row has one LastUpdDtTm and the server sends another,
                    // the row becomes "Y" with the new time. A master not stored yet is added as
                    // "Y", and equal times change nothing.
                    var local = stored.FirstOrDefault(s => s.MasterName == update.MasterName);
                    if (local == null)
                        requiredUpdateDatabase.AddRequiredUpdate(new RequiredUpdate { MasterName = update.MasterName, UpdateY_N = "Y", LastUpdDtTm = update.LastUpdDtTm });
                    else if (local.LastUpdDtTm != update.LastUpdDtTm)
                        requiredUpdateDatabase.UpdateRequiredUpdate(new string[] { update.LastUpdDtTm, "Y", update.MasterName });
                }

                // Navigation happens only after the settings above are saved; mode 0 opens
                // PersonDetails, and any other value opens the repeat-sample page.
                await Current.MainPage.Navigation.PushAsync(mode == 0 ? (Page)new PersonDetails() : new RepeatSamplePage());
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(GetData + "/CheckValidUser", ex.StackTrace, ex.Message);
                await Current.MainPage.DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");
            }
        }

        public static async Task LogoutFromDevice()
        {
            try
            {
                var login = LoginValues.FirstOrDefault();
                // The server is told only when a login exists and the device is online; a failed
                // call is logged and does not stop the local logout.
                if (login != null && Connectivity.NetworkAccess == NetworkAccess.Internet)
                    await PostForm(SMSService + "/Logout", ("mobileNo", Public_Encrypt(login.LoginPhoneNo)), ("TokenID", Public_Encrypt(Preferences.Get("TokenID", ""))), ("AnyText", KeyID));
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(SMSService + "/Logout", ex.StackTrace, ex.Message);
            }
            // Clearing comes after the logging above, so a logged failure still carries the phone
            // number from LoginValues; the token, the saved login and the in-memory list are then
            // emptied before the EULA page is shown.
            Preferences.Set("TokenID", "");
            new LoginStatusDatabase().DeleteLoginStatus();
            LoginValues = new List<LoginStatus>();
            Current.MainPage = new NavigationPage(new EULAPage());
        }

        /// <summary>Started by HelpPage without waiting: the reply updates the version data when it comes.</summary>
        public static async void GetVersionNoFromWelveTra()
        {
            try
            {
                // As an async void method nothing can await it, so its errors end in the catch
                // below.
                var version = JObject.Parse(await PostJson(GetData + "/GetVersionNo", new { AppVersion = VersionTracking.CurrentVersion }));
                AppVersion = version["AppVersion"].ToString();
                AppFeature = version["AppFeature"].ToString();
                AppURL = version["AppURL"].ToString();
                // The three strings are assigned first, so if this cast throws, they keep their
                // new values while AppUpdateHits keeps its old one.
                AppUpdateHits = (int)version["AppUpdateHits"];
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(GetData + "/GetVersionNo", ex.StackTrace, ex.Message);
            }
        }

        //======Forms==========
        /// <summary>
        /// Uploads one form; the server keeps it (IsSync 'Y') or sends it back for re-check
        /// (IsSync 'M'), which lists it among the incomplete forms again.
        /// </summary>
        public static async Task PostRequest(string formId)
        {
            // Offline, the form stays as it is and no log is written.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return;
            var patientMasterNewDatabase = new PatientMasterNewDatabase();
            try
            {
                // First throws if no row has this FormID, and ElementAt(0) throws when no login is
                // saved; both end in the catch, which logs the FormID with the URL.
                var form = patientMasterNewDatabase.GetDataByFormID(formId).First();
                var reply = await PostJson(SaveData + "/DORRETORSaveFormDataEncryptedJson", new { input = Public_Encrypt(LoginValues.ElementAt(0).LoginPhoneNo), inputtoken = Public_Encrypt(Preferences.Get("TokenID", "")), input2 = KeyID, input3 = Encrypt(JsonConvert.SerializeObject(form)) });
                if (await KeyError(reply))
                    return;
                // Any status other than "200" marks the row 'M' and sets CurrentStatus to 'I'; a
                // key error returns earlier and leaves the row untouched.
                if (JObject.Parse(Decrypt(reply))["status"].ToString() == "200")
                    patientMasterNewDatabase.UpdateFormID("update PatientMasterNew set IsSync = ? where FormID = ?", "Y", formId);
                else
                    patientMasterNewDatabase.UpdateFormID("update PatientMasterNew set IsSync = ?, CurrentStatus = ? where FormID = ?", "M", "I", formId);
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(SaveData + "/DORRETORSaveFormDataEncryptedJson " + formId, ex.StackTrace, ex.Message);
            }
        }

        //======Validation==========
        const string NamePattern = @"^[A-Za-z][A-Za-z .]*$", PhonePattern = @"^[6-9][0-9]{9}$";

        /// <summary>
        /// Always returns false after the alert, so validators end with return await Refuse(...).
        /// </summary>
        static async Task<bool> Refuse(string message)
        {
            await Current.MainPage.DisplayAlert("RT-PCR", message, "OK");
            return false;
        }

        public static async Task<bool> ValidateName(string value, string label)
        {
            if (string.IsNullOrWhiteSpace(value))
                return await Refuse("Please enter " + label + "!");
            // Matching runs on the trimmed value, so outer spaces pass: "A. Kumar" matches, but
            // ".Ram" fails because the first character has to be a letter.
            if (!Regex.IsMatch(value.Trim(), NamePattern))
                return await Refuse("Invalid " + label + "! Only letters, spaces and dots are allowed.");
            return true;
        }

        public static async Task<bool> ValidatePhoneNumber(string value, string label)
        {
            // Exactly ten digits starting with 6 to 9: "9876543210" passes, while "5876543210" and
            // "+919876543210" fail; null is checked as "".
            if (!Regex.IsMatch(value ?? "", PhonePattern))
                return await Refuse("Invalid " + label + "! Please enter a valid 10 digit mobile number.");
            return true;
        }

        public static async Task<bool> ValidateAlphaNumeric(string value, string label)
        {
            // Empty or whitespace input fails, and so does any character other than letters,
            // digits and spaces after trimming.
            if (string.IsNullOrWhiteSpace(value) || !Regex.IsMatch(value.Trim(), @"^[A-Za-z0-9 ]+$"))
                return await Refuse("Invalid " + label + "! Only letters and digits are allowed.");
            return true;
        }

        /// <summary>Returns the fields of a form that a submission cannot have empty or invalid, one a line.</summary>
        public static Task<string> ValidateDetails(List<PatientMasterNew> forms)
        {
            // Only the first form in the list is checked; an empty result string means every check
            // passed.
            var form = forms.FirstOrDefault();
            if (form == null)
                return Task.FromResult("Form not found\n");
            var invalid = new StringBuilder();
            if (string.IsNullOrWhiteSpace(form.PatientName) || !Regex.IsMatch(form.PatientName.Trim(), NamePattern))
                invalid.AppendLine("Patient Name");
            if (!Regex.IsMatch(form.Mobile ?? "", PhonePattern))
                invalid.AppendLine("Mobile Number");
            // The trimmed address has to be at least 10 characters long.
            if ((form.PatientAddress ?? "").Trim().Length < 10)
                invalid.AppendLine("Patient Address");
            if (string.IsNullOrEmpty(form.StateCode) || string.IsNullOrEmpty(form.DistrictCode))
                invalid.AppendLine("State / District");
            // The PIN has to parse as a whole number of at least 100000: "560001" passes, while
            // "056000" parses to 56000 and fails.
            if (!long.TryParse(form.PatientPinCode, out long pin) || pin < 100000)
                invalid.AppendLine("PIN Code");
            if (string.IsNullOrEmpty(form.NationalityCountryCode))
                invalid.AppendLine("Nationality");
            if (string.IsNullOrEmpty(form.Gender))
                invalid.AppendLine("Gender");
            // Any one of years, months or days is enough for Age.
            if (string.IsNullOrEmpty(form.AgeYear) && string.IsNullOrEmpty(form.AgeMonths) && string.IsNullOrEmpty(form.AgeDays))
                invalid.AppendLine("Age");
            if (string.IsNullOrEmpty(form.SpecimenCode))
                invalid.AppendLine("Specimen Type");
            // Symptomatic (A.2) needs B.1: a symptom or other symptoms, and the onset date.
            if (form.PatientSignCode == "1" && ((string.IsNullOrEmpty(form.ClinicalSymptoms) && string.IsNullOrEmpty(form.ClinicalSymptoms_Others)) || string.IsNullOrEmpty(form.ClinicalSymptoms_Onset_Date)))
                invalid.AppendLine("Clinical Symptoms");
            if (string.IsNullOrEmpty(form.TestTypeCode))
                invalid.AppendLine("Test Type");
            if (string.IsNullOrEmpty(form.LabCode))
                invalid.AppendLine("Lab");
            // The result is computed synchronously and wrapped with Task.FromResult; nothing is
            // awaited.
            return Task.FromResult(invalid.ToString());
        }

        //======Exception logs==========
        public static Task SaveExceptionLogToLocal(string exceptionFrom, string stackTrace, string message)
        {
            // Writes synchronously and returns a completed task. The phone number comes from the
            // first saved login, or is null after logout, and each row starts with SyncStatus 'S'.
            new ExceptionLogsDatabase().AddExceptionLogs(new ExceptionLogs
            {
                ExceptionFrom = exceptionFrom,
                StackTrace = stackTrace,
                Message = message,
                LoginPhoneNo = LoginValues.FirstOrDefault()?.LoginPhoneNo,
                LogDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                SyncStatus = "S"
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Both senders go through SendExceptionLog and differ only in the service path.
        /// </summary>
        public static Task SendExceptionToNIC(int id) => SendExceptionLog(id, "/SaveExceptionLogNIC");

        public static Task SendExceptionToTORTERIO(int id) => SendExceptionLog(id, "/SaveExceptionLogTORTERIO");

        /// <summary>Sends one saved log; once the server has it, it is no longer pending ('S').</summary>
        static async Task SendExceptionLog(int id, string path)
        {
            try
            {
                var exceptionLogsDatabase = new ExceptionLogsDatabase();
                // First throws for an unknown ID; that and every network failure are swallowed,
                // leaving the row at 'S' for a later attempt.
                var log = exceptionLogsDatabase.GetExceptionLogs("Select * from ExceptionLogs where ID = ?", new int[] { id }).First();
                var reply = await PostJson(SaveData + path, new { log.ID, log.ExceptionFrom, log.StackTrace, log.Message, log.LoginPhoneNo, log.LogDate, AppVersion = VersionTracking.CurrentVersion });
                // Only a "200" status sets SyncStatus to 'Y', and the update statement runs
                // through the query method of the logs table wrapper.
                if (JObject.Parse(reply)["status"].ToString() == "200")
                    exceptionLogsDatabase.GetExceptionLogs("update ExceptionLogs set SyncStatus = 'Y' where ID = ?", new int[] { id });
            }
            catch
            {
            }
        }

        //======Masters==========
        /// <summary>
        /// Replaces a local table with the server's rows and marks its RequiredUpdate row done. A
        /// failed or empty reply leaves the table as it is.
        /// </summary>
        static async Task RefreshMaster<T>(string masterName, Func<string> delete, Func<T, string> add, string stateCode = "")
        {
            try
            {
                // stateCode defaults to "", and only GetLabList passes a value.
                var reply = await PostJson(GetData + "/GetMasterData", new { MasterName = masterName, StateCode = stateCode, input2 = KeyID });
                if (await KeyError(reply))
                    return;
                var rows = JsonConvert.DeserializeObject<List<T>>(Decrypt(reply));
                // An empty list returns before the delete, so the local rows survive a reply with
                // no data.
                if (!rows.Any())
                    return;
                // The delete runs before the inserts, and the RequiredUpdate row is marked done
                // only after every row is added; an exception partway through skips that marking.
                delete();
                rows.ForEach(row => add(row));
                new RequiredUpdateDatabase().UpdateDataDone(masterName);
            }
            catch (Exception ex)
            {
                await SaveExceptionLogToLocal(GetData + "/GetMasterData " + masterName, ex.StackTrace, ex.Message);
            }
        }

        public static Task GetCountry()
        {
            var database = new CountryListDatabase();
            // Each master method pairs a server master name with its table's delete and add
            // methods; the strings those methods return are ignored.
            return RefreshMaster<CountryList>("Country", database.DeleteCountryList, database.AddCountryList);
        }

        public static Task GetState()
        {
            var database = new StateMasterDatabase();
            return RefreshMaster<StateMaster>("State", database.DeleteStateMaster, database.AddStateMaster);
        }

        public static Task GetDistrict()
        {
            var database = new DistrictMasterDatabase();
            return RefreshMaster<DistrictMaster>("District", database.DeleteDistrictMaster, database.AddDistrictMaster);
        }

        public static Task GetCategory()
        {
            var database = new CategoryMasterDatabase();
            return RefreshMaster<CategoryMaster>("RTPCRPatientCategory", database.DeleteCategoryMaster, database.AddCategoryMaster);
        }

        public static Task OccupationMaster()
        {
            var database = new OccupationMasterDatabase();
            return RefreshMaster<OccupationMaster>("RTPCROccupationMaster", database.DeleteOccupationMaster, database.AddOccupationMaster);
        }

        public static Task TravelMode()
        {
            var database = new TravelModeMastersDatabase();
            return RefreshMaster<TravelModeMasters>("RTPCRTravelMode", database.DeleteTravelModeMasters, database.AddTravelModeMasters);
        }

        public static Task SampleZoneMaster()
        {
            var database = new ZoneMasterDatabase();
            return RefreshMaster<ZoneMaster>("RTPCRSampleZoneMaster", database.DeleteZoneMaster, database.AddZoneMaster);
        }

        public static Task SampleCollectedFrom()
        {
            var database = new SampleCollectedFromDatabase();
            return RefreshMaster<SampleCollectedFrom>("RTPCRSampleCollectedFrom", database.DeleteSampleCollectedFrom, database.AddSampleCollectedFrom);
        }

        public static Task ClinicalSymptoms()
        {
            var database = new ClinicalSymptomDatabase();
            return RefreshMaster<ClinicalSymptom>("RTPCRClinicalSymptoms", database.DeleteClinicalSymptom, database.AddClinicalSymptom);
        }

        public static Task MedicalConditions()
        {
            var database = new MedicalConditionsDatabase();
            return RefreshMaster<MedicalConditions>("RTPCRMedicalConditions", database.DeleteMedicalConditions, database.AddMedicalConditions);
        }

        public static Task GetTestTypes()
        {
            var database = new RT_PCR_TestTypeDatabase();
            return RefreshMaster<RT_PCR_TestType>("TestTypes", database.DeleteRT_PCR_TestType, database.AddRT_PCR_TestType);
        }

        public static Task GetRATKitType()
        {
            var database = new RATKitTypeDatabase();
            return RefreshMaster<RATKitType>("RATKit", database.DeleteRATKitType, database.AddRATKitType);
        }

        public static Task GetRATResultType()
        {
            var database = new RATResultTypeDatabase();
            return RefreshMaster<RATResultType>("RATResult", database.DeleteRATResultType, database.AddRATResultType);
        }

        public static Task VaccineTypeMaster()
        {
            var database = new VaccineTypeMasterDatabase();
            return RefreshMaster<VaccineTypeMaster>("RTPCRVaccineTypes", database.DeleteVaccineTypeMaster, database.AddVaccineTypeMaster);
        }

        /// <summary>Replaces the labs of one state; "00" stands for the whole country.</summary>
        public static Task GetLabList(string stateCode)
        {
            var database = new LabListDatabase();
            // With "00" every lab is deleted before the rows are added; any other code deletes
            // only that state's labs, so the labs of other states stay.
            return RefreshMaster<LabList>("LabList", () => stateCode == "00" ? database.DeleteLabList() : database.DeleteLabListForState(stateCode), database.AddLabList, stateCode);
        }

        /// <summary>Removes the labs the server has deactivated.</summary>
        public static Task DeactivatedLabsList()
        {
            var database = new LabListDatabase();
            // The delete step does nothing, so existing labs stay; each returned row deletes the
            // lab with its LabCode instead, and "DeactivateLabs" is then marked done.
            return RefreshMaster<LabList>("DeactivateLabs", () => "success", lab => database.CustomLabList("delete from LabList where LabCode = ?", new string[] { lab.LabCode }));
        }
    }
}
