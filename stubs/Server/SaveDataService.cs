// Stand-in for the app's save service (App.SaveData): a new patient + form ID
// (/DORRETORSaveDataEncryptedJson), the upload of a whole form row
// (/DORRETORSaveFormDataEncryptedJson) and the two exception-log uploads
// (/SaveExceptionLogNIC, /SaveExceptionLogTORTERIO). Replies are raw E(json), a plain key error,
// or (logs) plain JSON.
using System.Globalization;
using System.Text.Json.Nodes;

namespace TorroTo.Server;

internal static class SaveDataService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/SaveData/DORRETORSaveDataEncryptedJson", SaveNewForm);
        app.MapPost("/SaveData/DORRETORSaveFormDataEncryptedJson", UploadForm);
        app.MapPost("/SaveData/SaveExceptionLogNIC", (HttpRequest r, Store s) => SaveLog(r, s, "SaveExceptionLogNIC"));
        app.MapPost("/SaveData/SaveExceptionLogTORTERIO", (HttpRequest r, Store s) => SaveLog(r, s, "SaveExceptionLogTORTERIO"));
    }

    static IResult Status(Store store, string status, string message, string patid = "", string formid = "") =>
        Wire.Encrypted(store, new { status, patid, formid, message });

    // {encPatientID, encPatientFullName, encPatientFathersName, encMobileNo, encCccID, encLatitude,
    //  encLongitude, encIsRepeated, encOTP, encOTPstatus, encMobileSelf, encRepeatedFrom,
    //  encCheckCountOnServer, Extra13_Subscriber (all E), pubEncLoginPhoneNo, pubEncryptKeyID (PE),
    //  PublicEncryptionID (KID)} -> {status, patid, formid, message}
    static async Task<IResult> SaveNewForm(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        var (error, login) = GetDataService.OpenSession(store, body, "pubEncLoginPhoneNo", "pubEncryptKeyID", "PublicEncryptionID");
        if (error != null) return error;
        if (Wire.Field(body!, "encPatientFullName") == null || Wire.Field(body!, "encMobileNo") == null || Wire.Field(body!, "encOTPstatus") == null)
            return Wire.BadRequest("encPatientFullName/encMobileNo/encOTPstatus");

        string D(string name) => TorroCrypto.Decrypt(Wire.Field(body!, name), store.SharedSecret).Trim();
        var name = D("encPatientFullName");
        var mobile = D("encMobileNo");
        var patientId = D("encPatientID");
        var otpCode = D("encOTP");
        var otpStatus = D("encOTPstatus");
        var checkCount = D("encCheckCountOnServer");

        lock (store.Sync)
        {
            var collector = store.FindCollector(login);
            if (collector == null || collector.Active != "Y")
                return Status(store, "350", "You are not authorized to register samples. Please contact your district administrator.");
            if (name == "")
                return Status(store, "400", "Please enter the patient's name.");
            if (!Rules.IsMobile(mobile))
                return Status(store, "400", "Invalid patient mobile number " + mobile + ". Please check it.");

            // OTP status: "V" verified (a patient OTP confirmed for this mobile), "S"/"G" skipped.
            OtpRecord? otp = null;
            switch (otpStatus)
            {
                case "V":
                    otp = store.Otps.LastOrDefault(o => o.Category == "P" && o.Mobile == mobile && o.SenderMobile == login
                                                        && o.Verified && !o.Used && (otpCode == "" || o.Code == otpCode));
                    if (otp == null)
                        return Status(store, "350", $"The OTP for mobile number {mobile} has not been verified. Please get an OTP and confirm it again.");
                    break;
                case "S":
                case "G":
                    if (collector.AllowSkipOTP != "Y")
                        return Status(store, "350", "You are not allowed to skip the OTP. Please verify the patient's mobile number with an OTP.");
                    break;
                default:
                    return Status(store, "350", "The OTP status of this request is not valid. Please verify the patient's mobile number again.");
            }

            if (checkCount == "Y")
            {
                var count = store.Forms.Values.Count(f => !f.IsDeleted && f.Mobile == mobile);
                if (count > 0)
                    return Status(store, "300",
                        $"{count} sample(s) are already registered with mobile number {mobile}.\nPress Continue to register one more sample with this number.");
            }

            var known = patientId != "" && store.Forms.Values.Any(f => string.Equals(f.PatientID, patientId, StringComparison.OrdinalIgnoreCase));
            var isRepeated = D("encIsRepeated");
            var form = new StoredForm
            {
                FormID = store.NewFormId(collector.StateCode, collector.DistrictCode),
                PatientID = known ? patientId : store.NewPatientId(collector.StateCode, collector.DistrictCode),
                PatientName = name,
                PatientFatherName = D("encPatientFathersName"),
                Mobile = mobile,
                MobileSelf = D("encMobileSelf"),
                Latitude = D("encLatitude"),
                Longitude = D("encLongitude"),
                StateCode = collector.StateCode,
                OTPConfirmStatus = otpStatus,
                OTPUsed = otpStatus == "V" ? otp!.Code : "",
                RepeatedSample = isRepeated == "1" ? "1" : null,
                FormStatus = "I",
                CurrentStatus = "I",
                SenderMobile = login,
                CollectorMobile = login,
                FormFilledDate = store.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture),
                CreatedAt = store.Now,
                CccID = D("encCccID"),
                IsRepeated = isRepeated,
                RepeatedFrom = D("encRepeatedFrom"),
                Subscriber = D("Extra13_Subscriber"),
            };
            store.AddForm(form);
            if (otp != null) otp.Used = true;
            return Status(store, "200", "Patient registered. Sample ID " + form.FormID, form.PatientID!, form.FormID!);
        }
    }

    static readonly (string Column, string Label)[] RequiredWhenFinal =
    {
        ("PatientName", "Patient name"), ("Mobile", "Mobile number"), ("Gender", "Gender"), ("AgeYear", "Age"),
        ("StateCode", "State"), ("DistrictCode", "District"), ("LabCode", "Lab"), ("TestTypeCode", "Test type"),
    };

    // {input: PE(mobile), inputtoken: PE(token), input2: KID, input3: E(PatientMasterNew row JSON)} -> {status "200"|"M", message}
    static async Task<IResult> UploadForm(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        var (error, login) = GetDataService.OpenSession(store, body, "input", "inputtoken", "input2");
        if (error != null) return error;
        JsonObject? row;
        try
        {
            row = JsonNode.Parse(TorroCrypto.Decrypt(Wire.Field(body!, "input3"), store.SharedSecret)) as JsonObject;
        }
        catch
        {
            row = null;
        }
        if (row == null) return Wire.BadRequest("input3 must be E(JSON of one PatientMasterNew row)");

        var formId = Wire.Field(row, "FormID")?.Trim() ?? "";
        var formStatus = Wire.Field(row, "FormStatus") ?? "";
        lock (store.Sync)
        {
            var stored = formId == "" ? null : store.GetForm(formId);
            if (stored == null || stored.CollectorMobile != login)
                return Wire.Encrypted(store, new { status = "M", message = $"Form {formId} is not registered for your login. Please re-check it." });

            if (formStatus == "F")
            {
                var missing = RequiredWhenFinal.Where(r => string.IsNullOrWhiteSpace(Wire.Field(row, r.Column))).Select(r => r.Label).ToList();
                if (missing.Count > 0)
                    return Wire.Encrypted(store, new { status = "M", message = $"Please re-check form {formId}: {string.Join(", ", missing)} missing." });
            }

            var keepIfEmpty = new HashSet<string> { "PatientID", "SenderMobile", "FormDate", "FormFilledDate" };
            foreach (var p in FormRow.StringColumns)
            {
                if (p.Name == "FormID") continue;
                var v = Wire.Field(row, p.Name);
                if (string.IsNullOrEmpty(v) && keepIfEmpty.Contains(p.Name)) continue;
                p.SetValue(stored, v);
            }
            stored.SenderMobile = stored.CollectorMobile;
            var now = store.Now;
            stored.LastUploadAt = now;
            stored.UploadCount++;
            if (formStatus == "F" && stored.SubmittedAt == null) stored.SubmittedAt = now;
            if (formStatus == "R") stored.DeletedAt ??= now;
            var what = formStatus switch { "F" => "submitted", "R" => "deleted", _ => "saved" };
            return Wire.Encrypted(store, new { status = "200", message = $"Form {formId} {what}." });
        }
    }

    // plain {ID, ExceptionFrom, StackTrace, Message, LoginPhoneNo, LogDate, AppVersion} -> {"status":"200"}
    static async Task<IResult> SaveLog(HttpRequest request, Store store, string endpoint)
    {
        var body = await Wire.ReadJsonObject(request);
        if (body == null) return Wire.BadRequest("JSON object expected");
        var log = new ReceivedExceptionLog
        {
            Endpoint = endpoint,
            ReceivedAt = store.Now,
            ID = Wire.Field(body, "ID"),
            ExceptionFrom = Wire.Field(body, "ExceptionFrom"),
            StackTrace = Wire.Field(body, "StackTrace"),
            Message = Wire.Field(body, "Message"),
            LoginPhoneNo = Wire.Field(body, "LoginPhoneNo"),
            LogDate = Wire.Field(body, "LogDate"),
            AppVersion = Wire.Field(body, "AppVersion"),
        };
        lock (store.Sync) store.ExceptionLogs.Add(log);
        return Results.Json(new { status = "200" }, Wire.ReplyJson);
    }
}
