/*
 * Sends a patient's name, mobile number and OTP result to a remote save endpoint as an encrypted
 * JSON body, then acts on the status the server returns after decryption. On success it creates or
 * re-keys the local patient record and locks the OTP controls. On the other statuses it either
 * reopens the inputs or offers a retry. Next_Btn_Clicked goes on only once the OTP section is
 * showing, which PostRequest sets on success. It then validates the rest of the form, writes it
 * into the local row found by App.FormID and moves to SpecimenInfo. The handlers share page fields
 * and App state, mainly App.FormID, App.Patient_Master_List, IsRepeated, CheckCountOnServer,
 * OTPassword and State_Code.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TorroTo
{
    public partial class PersonDetails : ContentPage
    {
        /// <summary>
        /// OTP_Status is encrypted into the request and also stored in the local record. When it is
        /// "V" the text in Entry_OTP is sent. Any other non-empty value sends an empty OTP. Null or
        /// empty leaves OTPassword as it was. Everything after the connectivity check sits in one
        /// try, so a failure ends in an alert and does not propagate to the caller.
        /// </summary>
        public async Task PostRequest(string OTP_Status)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    if (string.IsNullOrEmpty(Entry_Mobile_Phone.Text.Trim()))
                    {
                        await DisplayAlert("RT-PCR", "Invalid Patient Mobile Number! Please try again", "OK");
                        return;
                    }
                    using HttpClient client = new HttpClient();

                    // Sets defaults so the encrypted fields never carry null. RepeatedFrom becomes
                    // "N" when it is unset.
                    if (string.IsNullOrEmpty(App.RepeatedFrom))
                    {
                        App.RepeatedFrom = "N";
                    }
                    string Patient_UniqueID;
                    // ElementAt(0) throws on an empty list, so a patient with no loaded record is
                    // sent with an empty patient ID instead.
                    try
                    {
                        Patient_UniqueID = App.Patient_Master_List.ElementAt(0).PatientID;
                    }
                    catch
                    {
                        Patient_UniqueID = "";
                    }
                    // Normalises IsRepeated to exactly "0" or "1". Any value other than "1", such
                    // as "2" or "yes", becomes "0".
                    if (string.IsNullOrEmpty(IsRepeated) || IsRepeated != "1")
                    {
                        IsRepeated = "0";
                    }
                    else { IsRepeated = "1"; }

                    if (string.IsNullOrEmpty(CheckCountOnServer))
                    {
                        CheckCountOnServer = "N";
                    }

                    // Only a non-empty OTP_Status touches OTPassword. A null status keeps whatever
                    // OTP the previous call left.
                    if (!string.IsNullOrEmpty(OTP_Status))
                    {
                        if (OTP_Status == "V")
                        {
                            OTPassword = Entry_OTP.Text;
                        }
                        else
                        {
                            OTPassword = "";
                        }
                    }
                    // When encrypting and then decrypting the mobile number gives back an empty
                    // string, App.GetPublicKey is awaited before any field of the payload is
                    // encrypted.
                    if (string.IsNullOrEmpty(App.Decrypt(App.Encrypt(Entry_Mobile_Phone.Text.Trim()))))
                    {
                        await App.GetPublicKey();
                    }

                    // Most fields go through App.Encrypt. The login phone and the stored TokenID
                    // go through App.Public_Encrypt instead, and PublicEncryptionID is sent
                    // exactly as stored. Extra13_Subscriber packs the repeat flags plus device and
                    // app details into one comma-separated string, for example
                    // "0,N,Pfrm=Android,Type=Physical,...".
                    var tobesaved = JsonConvert.SerializeObject(new
                    {
                        encPatientID = App.Encrypt(Patient_UniqueID),
                        encPatientFullName = App.Encrypt(Entry_Name.Text.Trim()),
                        encPatientFathersName = App.Encrypt(""),
                        encMobileNo = App.Encrypt(Entry_Mobile_Phone.Text.Trim()),
                        pubEncLoginPhoneNo = App.Public_Encrypt(App.LoginValues.ElementAt(0).LoginPhoneNo),
                        encCccID = App.Encrypt(App.LoginValues.ElementAt(0).CCID),
                        encLatitude = App.Encrypt(App.Latitude),
                        encLongitude = App.Encrypt(App.Longitude),
                        encIsRepeated = App.Encrypt(IsRepeated),
                        encOTP = App.Encrypt(OTPassword),
                        encOTPstatus = App.Encrypt(OTP_Status),
                        encMobileSelf = App.Encrypt(Mobile_Self),
                        encRepeatedFrom = App.Encrypt(App.RepeatedFrom),
                        encCheckCountOnServer = App.Encrypt(CheckCountOnServer),
                        pubEncryptKeyID = App.Public_Encrypt(Preferences.Get("TokenID", "")),
                        PublicEncryptionID = Preferences.Get("PublicEncryptionID", ""),
                        Extra13_Subscriber = App.Encrypt($"{IsRepeated},{App.RepeatedFrom},Pfrm={DeviceInfo.Platform},Type={DeviceInfo.DeviceType},Mfr={DeviceInfo.Manufacturer},Model={DeviceInfo.Model},V={DeviceInfo.VersionString},App_V={VersionTracking.CurrentVersion},Acr={App.Accuracy}")
                    });

                    string trimmedMobile = Entry_Mobile_Phone.Text.Trim();

                    // Repeats the round-trip check after GetPublicKey may have run. If it still
                    // yields nothing, the request is abandoned before sending and the user is told
                    // to log out and back in.
                    if (string.IsNullOrEmpty(App.Decrypt(App.Encrypt(trimmedMobile))))
                    {
                        await DisplayAlert("RT-PCR", "We are failed to process this request due to some technical error. Please try again after logout and re-login into the app.", "OK");
                        return;
                    }

                    var content = new StringContent(tobesaved, Encoding.UTF8, "application/json");
                    // The endpoint path is appended to App.SaveData. The response is disposed when
                    // the method returns.
                    using var responce = await client.PostAsync(App.SaveData + "/DORRETORSaveDataEncryptedJson", content);

                    // On a non-success HTTP status, the failure is first logged locally. Each log
                    // row whose SyncStatus is 'S' is then sent on by ID. The loading indicator is
                    // hidden before the alert.
                    if (!responce.IsSuccessStatusCode)
                    {
                        await App.SaveExceptionLogToLocal(App.SaveData + "/DORRETORSaveDataEncryptedJson OTP Status was " + OTP_Status, $"Http RequestMessage {responce.RequestMessage}", $"Responce Code {responce.StatusCode}");
                        exceptionLogsDatabase = new ExceptionLogsDatabase();
                        List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                        for (int i = 0; i < PendingSync.Count(); i++)
                        {
                            await App.SendExceptionToTORTERIO(PendingSync.ElementAt(i).ID);
                        }
                        Loading_activity.IsVisible = false;
                        await DisplayAlert("RT-PCR", $"[{responce.StatusCode}] Something went wrong\nPlease try again!", "OK");
                        return;
                    }
                    var result = await responce.Content.ReadAsStringAsync();

                    // A body containing "keyID" is handled as a plain key error, not as encrypted
                    // data. DeserializeObject followed by ToString unwraps a JSON string literal
                    // into the inner JSON text, so JObject.Parse receives the object itself.
                    if (result.Contains("keyID"))
                    {
                        result = JsonConvert.DeserializeObject(result).ToString();
                        JObject KeyError = JObject.Parse(result);
                        await Application.Current.MainPage.DisplayAlert("RT-PCR", KeyError["KeyMessage"].ToString(), "OK");
                        // keyID "000" or "202" sends the app back to the EULA page, replacing the
                        // whole navigation stack.
                        if ((KeyError["keyID"].ToString() == "000") || (KeyError["keyID"].ToString() == "202"))
                        {
                            Application.Current.MainPage = new NavigationPage(new EULAPage());
                        }
                        return;
                    }
                    // Any other body is decrypted as a whole and must parse into a JSON object
                    // with "status" and, depending on the status, "message", "patid" and "formid"
                    // fields. A body of any other shape throws into the general catch below.
                    JObject ResultJObj = JObject.Parse(App.Decrypt(result));

                    // Status "200" builds the local record from the trimmed form entries plus the
                    // server's patid and formid. The fill date is formatted as dd-MM-yyyy, for
                    // example "05-03-2021".
                    if (ResultJObj["status"].ToString() == "200")
                    {
                        PatientMasterNew Add_Patient_Record = new PatientMasterNew
                        {
                            PatientName = Entry_Name.Text.Trim(),
                            Mobile = Entry_Mobile_Phone.Text.Trim(),
                            Latitude = App.Latitude,
                            Longitude = App.Longitude,
                            StateCode = State_Code,
                            CurrentStatus = "I",
                            FormStatus = "I",
                            MobileSelf = Mobile_Self,
                            OTPConfirmStatus = OTP_Status,
                            PatientID = ResultJObj["patid"].ToString(),
                            FormID = ResultJObj["formid"].ToString(),
                            FormFilledDate = DateTime.Now.ToString("dd-MM-yyyy"),
                        };

                        // When the loaded patient has RepeatedSample set, the existing editRepeat
                        // and patientMasterNew rows are re-keyed from the old form ID to the
                        // server's new formid. In the editRepeat update the new ID is written into
                        // the SQL text with its quotes doubled, while the old ID is passed as a
                        // parameter. On an empty list, ElementAt throws and the empty catch skips
                        // the re-keying.
                        try
                        {
                            if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
                            {
                                editRepeatDatabase.UpdateFormID("update editRepeat set formid = '" + Add_Patient_Record.FormID.Replace("'", "''") + "' where formid = ?", App.FormID);
                                patientMasterNewDatabase.UpdateFormID("update patientMasterNew set FormFilledDate = ?, OTPConfirmStatus = ?,MobileSelf = ?, RepeatedSample = ?,CurrentStatus = ?,Latitude=?,Longitude=?,FormID = ? where FormID = ?", Add_Patient_Record.FormFilledDate, Add_Patient_Record.OTPConfirmStatus, Add_Patient_Record.MobileSelf, "1", "I", App.Latitude, App.Longitude, ResultJObj["formid"].ToString(), App.Patient_Master_List.ElementAt(0).FormID);
                            }

                        }
                        catch { }
                        // App.FormID is replaced only after the updates above, because they match
                        // rows on the old value.
                        App.FormID = Add_Patient_Record.FormID;
                        // A new row is inserted only when there is no repeat sample. If the list
                        // is empty, ElementAt throws and the catch inserts instead, so a
                        // first-time patient is still saved.
                        try
                        {
                            if (string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
                            {
                                patientMasterNewDatabase.AddPatientMasterNew(Add_Patient_Record);
                            }

                        }
                        catch
                        {
                            patientMasterNewDatabase.AddPatientMasterNew(Add_Patient_Record);
                        }

                        // Locks the mobile number and OTP controls and shows
                        // Stack_WhenConfiormOTP. Next_Btn_Clicked reads that stack's visibility to
                        // decide whether the OTP has been confirmed.
                        GetOTPBtn.IsEnabled = false;
                        Entry_Mobile_Phone.IsEnabled = false;
                        Entry_OTP.IsEnabled = false;
                        ConfirmOTPBtn.IsEnabled = false;
                        GetOTPBtn.IsVisible = false;
                        StackConfirmOTP.IsVisible = false;
                        Stack_WhenConfiormOTP.IsVisible = true;
                        try
                        {
                            // Reloads the list by the new FormID so that later ElementAt(0) reads
                            // see the row just saved or re-keyed.
                            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
                        }
                        catch { }
                    }
                    else if (ResultJObj["status"].ToString() == "300")
                    {
                        // For status "300", Continue resets CheckCountOnServer to "N" and shows
                        // popupI_am_authorized. Cancel reopens the name, mobile and Get OTP
                        // controls, clears the OTP and sets TimeInSecond back to 30.
                        if (await DisplayAlert("RT-PCR", ResultJObj["message"].ToString(), "Continue", "Cancel"))
                        {
                            CheckCountOnServer = "N";
                            Loading_activity.IsVisible = false;
                            popupI_am_authorized.IsVisible = true;
                        }
                        else
                        {
                            GetOTPBtn.IsEnabled = true;
                            Entry_Mobile_Phone.IsEnabled = true;
                            Entry_OTP.Text = "";
                            Entry_Name.IsEnabled = true;
                            GetOTPBtn.Text = "Get OTP";
                            TimeInSecond = 30;
                        }
                    }
                    else if (ResultJObj["status"].ToString() == "350")
                    {
                        // Status "350" applies the same reset as a cancelled "300", after an alert
                        // with only an OK button.
                        await DisplayAlert("RT-PCR", ResultJObj["message"].ToString(), "OK");
                        GetOTPBtn.IsEnabled = true;
                        Entry_Mobile_Phone.IsEnabled = true;
                        Entry_OTP.Text = "";
                        Entry_Name.IsEnabled = true;
                        GetOTPBtn.Text = "Get OTP";
                        TimeInSecond = 30;
                    }
                    else if (await DisplayAlert("RT-PCR", ResultJObj["message"].ToString(), "Retry", "Cancel"))
                    {
                        await PostRequest(OTP_Status);
                    }
                }
                catch (TimeoutException timeOutEx)
                {
                    // These three handlers only alert and hide the loading indicator, with nothing
                    // logged. HttpClient timeouts surface as TaskCanceledException, which derives
                    // from OperationCanceledException, so they land in the second handler.
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (OperationCanceledException ocEx)
                {
                    await DisplayAlert("Request Timeout", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (System.Net.Sockets.SocketException sockEx)
                {
                    await DisplayAlert("Socket Closed", "Could not connect to server. Please try again later", "OK");
                    Loading_activity.IsVisible = false;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are logged locally with their stack trace. The same 'S'
                    // log rows are then sent on one by one, as in the non-success branch, after
                    // the alert is dismissed.
                    await App.SaveExceptionLogToLocal(App.SaveData + "/DORRETORSaveDataEncryptedJson", ex.StackTrace, ex.Message);
                    exceptionLogsDatabase = new ExceptionLogsDatabase();
                    await DisplayAlert("Exception", "Something went wrong. Please try again!", "OK");

                    Loading_activity.IsVisible = false;
                    List<ExceptionLogs> PendingSync = exceptionLogsDatabase.GetLogs("Select ID from ExceptionLogs where SyncStatus = 'S'").ToList();
                    for (int i = 0; i < PendingSync.Count(); i++)
                    {
                        await App.SendExceptionToTORTERIO(PendingSync.ElementAt(i).ID);
                    }
                }
            }
            else
            {
                // Nothing is validated or sent while the device reports no internet access.
                await DisplayAlert("RT-PCR", "It seems that you are offline. Please check your internet connection.", "OK");
            }
        }

        /// <summary>
        /// Replaces the whole main page with a fresh TabViewPage, which discards the current
        /// navigation stack.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Reloads the saved row for App.FormID first. With no row, it only reports a missing name,
        /// a missing mobile number or an unconfirmed OTP, in that order. With a row, each
        /// validation failure alerts and returns before anything is written, so the local record
        /// changes only when every check passes.
        /// </summary>
        async void Next_Btn_Clicked(object sender, EventArgs e)
        {
            PatientMasterNew PersonDetail = new PatientMasterNew();
            App.Patient_Master_List = patientMasterNewDatabase.GetDataByFormID(App.FormID).ToList();
            if (App.Patient_Master_List.Any())
            {
                PersonDetail.PatientFatherName = Entry_F_Name.Text;

                if (!Stack_WhenConfiormOTP.IsVisible)
                {
                    await DisplayAlert("RT-PCR", "Please confirm OTP first!", "OK");
                    return;
                }
                else
                {
                    // The condition is true for any non-empty text, so whitespace-only input also
                    // goes to App.ValidateName. Null or empty text skips validation and keeps the
                    // value copied above.
                    if (!string.IsNullOrEmpty(Entry_F_Name.Text) || !string.IsNullOrWhiteSpace(Entry_F_Name.Text))
                    {
                        if (await App.ValidateName(Entry_F_Name.Text, "father name"))
                        {
                            PersonDetail.PatientFatherName = Entry_F_Name.Text;
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (string.IsNullOrEmpty(Entry_address.Text) || string.IsNullOrWhiteSpace(Entry_address.Text))
                    {
                        await DisplayAlert("RT-PCR", "Please provide Patient address!", "OK");
                        Entry_address.Focus();
                        return;
                    }
                    // The address must be at least 10 characters after trimming. For example, "
                    // Main St  " trims to 7 characters and is rejected.
                    if (Entry_address.Text.Trim().Length < 10)
                    {
                        await DisplayAlert("RT-PCR", "Please provide complete Patient address!", "OK");
                        Entry_address.Focus();
                        return;
                    }
                    if (!string.IsNullOrEmpty(Entry_address.Text))
                    {
                        // Stops at the first character from SpecialCharactes found anywhere in the
                        // address and names it in the alert.
                        foreach (string SpecialCharacter in SpecialCharactes)
                        {
                            if (Entry_address.Text.Contains(SpecialCharacter))
                            {
                                await DisplayAlert("RT-PCR", "Invalid Character '" + SpecialCharacter + "' found in Patient address!", "OK");
                                Entry_address.Focus();
                                return;
                            }
                        }
                        // \p{Cs} matches UTF-16 surrogate code units. Most emoji are stored as
                        // surrogate pairs in .NET strings, so they are rejected here, along with
                        // any other character outside the Basic Multilingual Plane.
                        Regex regex = new Regex(@"\p{Cs}");
                        if (regex.IsMatch(Entry_address.Text))
                        {
                            await DisplayAlert("RT-PCR", "Emoji symbols found in Patient address!", "OK");
                            return;
                        }
                        PersonDetail.PatientAddress = Entry_address.Text.Trim();
                    }
                    else
                    {
                        PersonDetail.PatientAddress = Entry_address.Text;
                    }

                    if (string.IsNullOrEmpty(Entry_Age.Text) || string.IsNullOrWhiteSpace(Entry_Age.Text))
                    {
                        await DisplayAlert("RT-PCR", "Please Enter Age!", "OK");
                        Entry_Age.Focus();
                        return;
                    }
                    if (Picker_Gender.SelectedIndex == -1)
                    {
                        await DisplayAlert("RT-PCR", "Please select gender!", "OK");
                        Picker_Gender.Focus();
                        return;
                    }
                    if (Picker_Country.SelectedIndex == -1)
                    {
                        await DisplayAlert("RT-PCR", "Please Select Country", "OK");
                        Picker_Country.Focus();
                        return;
                    }

                    // Picker_AgeIn index 0, 1 or 2 places the age text in years, months or days,
                    // and the other two fields get "0". For example, index 1 with "8" gives years
                    // "0", months "8", days "0". The age text itself is not checked as numeric.
                    if (Picker_AgeIn.SelectedIndex == 0)
                    {
                        PersonDetail.AgeYear = Entry_Age.Text;
                        PersonDetail.AgeMonths = "0";
                        PersonDetail.AgeDays = "0";
                    }
                    else if (Picker_AgeIn.SelectedIndex == 1)
                    {
                        PersonDetail.AgeYear = "0";
                        PersonDetail.AgeMonths = Entry_Age.Text;
                        PersonDetail.AgeDays = "0";
                    }
                    else if (Picker_AgeIn.SelectedIndex == 2)
                    {
                        PersonDetail.AgeYear = "0";
                        PersonDetail.AgeMonths = "0";
                        PersonDetail.AgeDays = Entry_Age.Text;
                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", "Please Provide Age", "OK");
                        return;
                    }
                    // Gender picker index 0, 1 or 2 maps to "M", "F" or "O".
                    if (Picker_Gender.SelectedIndex == 0)
                    {
                        PersonDetail.Gender = "M";
                    }
                    else if (Picker_Gender.SelectedIndex == 1)
                    {
                        PersonDetail.Gender = "F";
                    }
                    else if (Picker_Gender.SelectedIndex == 2)
                    {
                        PersonDetail.Gender = "O";
                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", "Please select gender!", "OK");
                        return;
                    }
                    if (Picker_District.SelectedIndex != -1)
                    {
                        // The district is looked up in App.District_List by picker index, so the
                        // picker items must be in the same order as that list.
                        PersonDetail.DistrictCode = App.District_List.ElementAt(Picker_District.SelectedIndex).DistrictCode.ToString();
                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", "Select select District!", "OK");
                        Picker_District.Focus();
                        return;
                    }

                    PersonDetail.IsSync = "N";

                    // The PIN must be present, contain no comma or dot, parse as a long and be at
                    // least 100000. "110001" passes, while "99999" and "12a456" fail. The check
                    // sets no upper bound.
                    if (!string.IsNullOrEmpty(Entry_PINCode.Text))
                    {
                        if (Entry_PINCode.Text.Contains(",") || Entry_PINCode.Text.Contains("."))
                        {
                            await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                            return;
                        }
                        int isPincodeNotInt = 0;
                        try
                        {
                            if (long.Parse(Entry_PINCode.Text) < 100000)
                            {
                                await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                                return;
                            }
                        }
                        catch
                        { isPincodeNotInt = 1; }
                        if (isPincodeNotInt == 1)
                        {
                            await DisplayAlert("RT-PCR", "Invalid PIN Code!", "OK");
                            return;
                        }
                    }
                    else
                    {
                        await DisplayAlert("RT-PCR", "Please Enter PIN Code!", "OK");
                        return;
                    }

                    // The mobile number must parse as a long and be at least 6000000000. For
                    // example, "9876543210" passes and "5999999999" fails.
                    int isNotMobile = 0;
                    try
                    {
                        long.Parse(Entry_Mobile_Phone.Text);
                    }
                    catch { isNotMobile = 1; }
                    if (isNotMobile == 1)
                    {
                        await DisplayAlert("RT-PCR", "Invalid Mobile Entered", "OK");
                        return;
                    }
                    if ((long.Parse(Entry_Mobile_Phone.Text) < 6000000000))
                    {
                        await DisplayAlert("RT-PCR", "Invalid Mobile Number", "OK");
                        return;
                    }
                    // Country and state are also taken from their App lists by picker index.
                    PersonDetail.NationalityCountryCode = App.Country_List.ElementAt(Picker_Country.SelectedIndex).code.ToString();

                    PersonDetail.PatientPinCode = Entry_PINCode.Text;
                    State_Code = App.State_List.ElementAt(Picker_State.SelectedIndex).StateCode;
                    // When the selected state entry has no code, the StateCode of the first
                    // DistrictMaster row for the chosen district is used instead.
                    if (string.IsNullOrEmpty(State_Code))
                    {
                        DistrictMasterDatabase = new DistrictMasterDatabase();
                        State_Code = DistrictMasterDatabase.GetDistrictMaster("select StateCode from DistrictMaster where DistrictCode = ?", PersonDetail.DistrictCode).ToList().ElementAt(0).StateCode;
                    }

                    // Writes every field to the row keyed by App.FormID. Members such as
                    // OccupationCode, Aadhaar, passport and the Extra fields are not assigned in
                    // this method, so they carry whatever the new PatientMasterNew instance holds.
                    patientMasterNewDatabase.UpdatePatientRecord(Mobile_Self, PersonDetail.PatientFatherName, PersonDetail.NationalityCountryCode, PersonDetail.OccupationCode, PersonDetail.Gender, PersonDetail.AgeYear, PersonDetail.AgeMonths, PersonDetail.AgeDays, PersonDetail.PatientAadhaarNo, PersonDetail.PatientPassportNo, PersonDetail.DistrictCode, PersonDetail.PatientPinCode, PersonDetail.Extra5, PersonDetail.PatientAddress, PersonDetail.SetuApp, State_Code, PersonDetail.Extra1, PersonDetail.Extra2, PersonDetail.Extra3, PersonDetail.Extra4, PersonDetail.Extra6, PersonDetail.Extra7, App.FormID);

                    await Navigation.PushAsync(new SpecimenInfo());
                    // ManuallyStateChange is cleared only after the push to SpecimenInfo
                    // completes.
                    ManuallyStateChange = 0;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(Entry_Name.Text) || string.IsNullOrEmpty(Entry_Name.Text))
                {
                    await DisplayAlert("RT-PCR", "Please provide name!", "OK");
                    Entry_Name.Focus();
                    return;
                }
                else if (string.IsNullOrWhiteSpace(Entry_Mobile_Phone.Text) || string.IsNullOrEmpty(Entry_Mobile_Phone.Text))
                {
                    await DisplayAlert("RT-PCR", "Please provide mobile number!", "OK");
                    Entry_Mobile_Phone.Focus();
                    return;
                }
                else
                {
                    await DisplayAlert("RT-PCR", "Please confirm OTP first!", "OK");
                }
            }
        }

        private void Btn_Sync_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Deletes the local rows for App.FormID before leaving for TabViewPage.
        /// </summary>
        private void PopupCloseBtn_Clicked(object sender, EventArgs e)
        {
            patientMasterNewDatabase.DeleteFormID(App.FormID);
            popupDetails.IsVisible = false;
            Application.Current.MainPage = new NavigationPage(new TabViewPage());
        }

        /// <summary>
        /// Hides the details popup. It navigates to SpecimenInfo only when the loaded patient has a
        /// repeat sample, and otherwise stays on this page.
        /// </summary>
        private async void PopupUpdateResultBtn_Clicked(object sender, EventArgs e)
        {
            popupDetails.IsVisible = false;

            if (!string.IsNullOrEmpty(App.Patient_Master_List.ElementAt(0).RepeatedSample))
            {
                await Navigation.PushAsync(new SpecimenInfo());
            }
        }

        /// <summary>
        /// Sets ManuallyStateChange to 1 before focusing Picker_State. On iOS and UWP the picker is
        /// enabled and focused again, with the UWP focus queued on the main thread. On other
        /// platforms only the first Focus call runs, without enabling the picker.
        /// </summary>
        private void Btn_ChangeState_Clicked(object sender, EventArgs e)
        {
            ManuallyStateChange = 1;
            Picker_State.Focus();
            if (Device.RuntimePlatform == Device.iOS)
            {
                Picker_State.IsEnabled = true;
                Picker_State.Focus();
            }
            else if (Device.RuntimePlatform == Device.UWP)
            {
                Picker_State.IsEnabled = true;
                Device.BeginInvokeOnMainThread(() =>
                   Picker_State.Focus()
                );
            }
        }
        /// <summary>
        /// Shows a fixed alert for taps on locked fields. Nothing on the page is changed.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await DisplayAlert("RT-PCR", "Only blank fields can be modified!", "OK");
        }
    }
}
