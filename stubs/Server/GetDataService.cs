// Stand-in for the app's data service (App.GetData): the collector's unfinished forms at login
// (/GetDataBySenderMobilejson), submitted forms by date (/GetDataBySenderMobileDate), the
// repeat-sample search over stored forms (/GetDataByNameStateDistrictjson), the session check
// (/CheckValidUser), the masters (/GetMasterData) and the version check (/GetVersionNo).
// JSON requests; replies are raw E(json) or a plain key error.
using System.Globalization;
using System.Text.Json.Nodes;

namespace TorroTo.Server;

internal static class GetDataService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/GetData/GetDataBySenderMobilejson", BySenderMobile);
        app.MapPost("/GetData/GetDataBySenderMobileDate", BySenderMobileDate);
        app.MapPost("/GetData/GetDataByNameStateDistrictjson", ByNameStateDistrict);
        app.MapPost("/GetData/CheckValidUser", CheckValidUser);
        app.MapPost("/GetData/GetMasterData", GetMasterData);
        app.MapPost("/GetData/GetVersionNo", GetVersionNo);
    }

    /// <summary>
    /// Opens a request carrying PE(mobile) + PE(token) + KID: the key error or bad request to send
    /// back, else the live session's collector mobile.
    /// </summary>
    internal static (IResult? error, string mobile) OpenSession(Store store, JsonObject? body, string mobileField, string tokenField, string kidField)
    {
        if (body == null) return (Wire.BadRequest("JSON object expected"), "");
        var key = store.Keys.Find(Wire.Field(body, kidField));
        if (key == null) return (Wire.KeyErr("202"), "");
        var mobile = key.TryOpen(Wire.Field(body, mobileField));
        var token = key.TryOpen(Wire.Field(body, tokenField));
        if (mobile == null || token == null) return (Wire.BadRequest($"{mobileField}/{tokenField}"), "");
        if (store.FindLiveSession(mobile.Trim(), token) == null) return (Wire.KeyErr("000"), "");
        return (null, mobile.Trim());
    }

    // {SenderMobile: PE, TokenID: PE, keyID: KID} -> the collector's unfinished forms.
    static async Task<IResult> BySenderMobile(HttpRequest request, Store store)
    {
        var (error, mobile) = OpenSession(store, await Wire.ReadJsonObject(request), "SenderMobile", "TokenID", "keyID");
        if (error != null) return error;
        var forms = store.FormsOf(mobile).Where(f => !f.IsFinal && !f.IsDeleted).ToList();
        if (forms.Count == 0)
            return Wire.Encrypted(store, new[] { new Dictionary<string, string> { ["statusCode"] = "400", ["statusMessage"] = "No record found" } });
        return Wire.Encrypted(store, forms.Select(f => RecoveryElement(f, mobile)).ToList());
    }

    /// <summary>
    /// One element of the login recovery reply: every key LoginPage.xaml.cs reads, from the
    /// stored PatientMasterNew columns. Symptom and condition flags are non-empty ("Y") only for
    /// the codes in ClinicalSymptoms / PreExistingConditions, since the app turns each non-empty
    /// flag into its 1-based position.
    /// </summary>
    internal static Dictionary<string, string> RecoveryElement(StoredForm f, string collectorMobile)
    {
        string S(string? v) => v ?? "";
        var symptoms = Rules.CodeList(f.ClinicalSymptoms);
        var conditions = Rules.CodeList(f.PreExistingConditions);
        string Sym(int code) => symptoms.Contains(code.ToString(CultureInfo.InvariantCulture)) ? "Y" : "";
        string Cond(int code) => conditions.Contains(code.ToString(CultureInfo.InvariantCulture)) ? "Y" : "";
        return new Dictionary<string, string>
        {
            ["statusCode"] = "200",
            ["statusMessage"] = "OK",
            ["FormID"] = S(f.FormID),
            ["PatUniqueID"] = S(f.PatientID),
            ["PatientName"] = S(f.PatientName),
            ["FatherName"] = S(f.PatientFatherName),
            ["Mobile"] = S(f.Mobile),
            ["MobileSelf"] = S(f.MobileSelf),
            ["SenderMobile"] = collectorMobile,
            ["FormDate"] = Rules.FormDateText(f),
            ["StateCode"] = S(f.StateCode),
            ["Latitude"] = S(f.Latitude),
            ["Longitude"] = S(f.Longitude),
            ["OTPUseStatus"] = S(f.OTPConfirmStatus),
            ["OTP"] = S(f.OTPUsed),
            ["RepeatedSample"] = S(f.RepeatedSample),
            ["ICMRPatientID_N"] = S(f.ICMRPatientID),
            ["ICMRID_N"] = S(f.ICMRID),
            ["DistrictCode_N"] = S(f.DistrictCode),
            ["PatientAddress_N"] = S(f.PatientAddress),
            ["PatientPinCode_N"] = S(f.PatientPinCode),
            ["AgeYear_N"] = S(f.AgeYear),
            ["AgeMonths_N"] = S(f.AgeMonths),
            ["AgeDays"] = S(f.AgeDays),
            ["Gender_N"] = S(f.Gender),
            ["NationalityCountryCode_N"] = S(f.NationalityCountryCode),
            ["SetuApp_N"] = S(f.SetuApp),
            ["PatientAadhaarNo_N"] = S(f.PatientAadhaarNo),
            ["PatientPassportNo_N"] = S(f.PatientPassportNo),
            ["TSDate_N"] = S(f.TSDate),
            ["TSLabelNo_N"] = S(f.TSLabel),
            ["BALDate_N"] = S(f.BALDate),
            ["BALLabelNo_N"] = S(f.BALLabel),
            ["NSDate"] = S(f.NSDate),
            ["NSLabelNo"] = S(f.NSLabel),
            ["ETADate"] = S(f.ETADate),
            ["ETALabelNo"] = S(f.ETALabel),
            ["NPSDate"] = S(f.NPSDate),
            ["NPSLabelNo"] = S(f.NPSLabel),
            ["SampleZone"] = S(f.PatientSampleZone),
            ["PatientCategory_N"] = S(f.PatientCategory),
            ["SymptomDate_N"] = S(f.ClinicalSymptoms_Onset_Date),
            ["Cough_N"] = Sym(1),
            ["Breathless_N"] = Sym(2),
            ["SoreThroat_N"] = Sym(3),
            ["Diarrhea_N"] = Sym(4),
            ["FeverEval_N"] = Sym(5),
            ["TasteLost"] = Sym(6),
            ["SmellLost"] = Sym(7),
            ["OtherSymptom"] = S(f.ClinicalSymptoms_Others),
            ["ChronicLung_N"] = Cond(1),
            ["ChronicRenal_N"] = Cond(2),
            ["Diabetes_N"] = Cond(3),
            ["HeartDisease_N"] = Cond(4),
            ["Hypertension_N"] = Cond(5),
            ["obesity"] = Cond(6),
            ["Malignancy_N"] = Cond(7),
            ["OtherCondition_N"] = S(f.PreExistingConditions_Others),
            ["HospDate_N"] = S(f.Hosp_Date),
            ["HospitalStateCode_N"] = S(f.Hosp_StateCode),
            ["HospitalDistrictCode_N"] = S(f.Hosp_DistrictCode),
            ["HospitalNameAddress_N"] = S(f.Hosp_Name),
            ["labcode_N"] = S(f.LabCode),
            ["FormStatus_N"] = S(f.FormStatus),
            ["TestType"] = S(f.TestTypeCode),
            ["RATKitId"] = S(f.RAT_KitCode),
            ["RATResutDtTime"] = S(f.RAT_Date_Time),
            ["RATResultCode"] = S(f.RAT_Result),
            ["OccupationCode"] = S(f.OccupationCode),
            ["TravelCategory"] = S(f.ModeOfTravelCode),
            ["TravelMode"] = S(f.SelectedModeOfTravelCode),
            ["IsSymptomatic"] = S(f.PatientSignCode),
            ["CollectionPointCode"] = S(f.SampleCollectedFromCode),
            ["ContactPositivePatient_N"] = S(f.ContactLabPositivePatient),
            ["receivedvaccine"] = S(f.Extra1),
            ["typeofvaccine"] = S(f.Extra2),
            ["dateofdose1"] = S(f.Extra3),
            ["dateofdose2"] = S(f.Extra4),
            ["AreaType"] = S(f.Extra5),
            ["VaccBenefID"] = S(f.Extra7),
        };
    }

    // {input: PE(mobile), inputtoken: PE(token), input2: KID, input3: E(dd/MM/yyyy)} -> final forms of that day.
    static async Task<IResult> BySenderMobileDate(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        var (error, mobile) = OpenSession(store, body, "input", "inputtoken", "input2");
        if (error != null) return error;
        var dateText = TorroCrypto.Decrypt(Wire.Field(body!, "input3"), store.SharedSecret);
        var day = Rules.ParseDate(dateText);
        if (day == null)
            return Wire.Encrypted(store, new[] { new Dictionary<string, string> { ["statusCode"] = "400", ["statusMessage"] = "Please select a valid date" } });

        var forms = store.FormsOf(mobile)
            .Where(f => f.IsFinal && !f.IsDeleted && Rules.SubmissionDate(f) == day)
            .ToList();
        if (forms.Count == 0)
            return Wire.Encrypted(store, new[] { new Dictionary<string, string> { ["statusCode"] = "400", ["statusMessage"] = "No record found" } });
        return Wire.Encrypted(store, forms.Select(f => new Dictionary<string, string>
        {
            ["statusCode"] = "200",
            ["statusMessage"] = "OK",
            ["FormID"] = f.FormID ?? "",
            ["PatientName"] = f.PatientName ?? "",
            ["Mobile"] = f.Mobile ?? "",
            ["PatUniqueID"] = f.PatientID ?? "",
            ["FormDate"] = day.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
        }).ToList());
    }

    // {PatUniqueID_N, PatientName_N, FormID_N, Mobile_N, Mobile_N1, Mobile_N2 (E or the placeholder),
    //  AuthorizedUserMobile: PE, deviceToken: PE, PublicEncryptionID: KID} -> stored patients.
    static async Task<IResult> ByNameStateDistrict(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        var (error, _) = OpenSession(store, body, "AuthorizedUserMobile", "deviceToken", "PublicEncryptionID");
        if (error != null) return error;

        string Value(string name)
        {
            var cipher = Wire.Field(body!, name);
            if (cipher == null || cipher == TorroCrypto.EmptyPlaceholder) return "";
            return TorroCrypto.Decrypt(cipher, store.SharedSecret).Trim();
        }
        var patientId = Value("PatUniqueID_N");
        var formId = Value("FormID_N");
        var name = Value("PatientName_N");
        var mobiles = new[] { Value("Mobile_N"), Value("Mobile_N1"), Value("Mobile_N2") }.Where(m => m != "").ToHashSet();
        if (patientId == "" && formId == "" && mobiles.Count == 0)
            return Wire.Encrypted(store, new[] { new Dictionary<string, string> { ["statusCode"] = "400", ["statusMessage"] = "Please enter the Patient ID or a mobile number" } });

        List<StoredForm> hits;
        lock (store.Sync)
        {
            hits = store.Forms.Values
                .Where(f => !f.IsDeleted)
                .Where(f => (patientId != "" && string.Equals(f.PatientID, patientId, StringComparison.OrdinalIgnoreCase))
                         || (formId != "" && f.FormID == formId)
                         || (f.Mobile != null && mobiles.Contains(f.Mobile)))
                .Where(f => name == "" || (f.PatientName ?? "").Contains(name, StringComparison.OrdinalIgnoreCase))
                // One row per patient: the latest form.
                .GroupBy(f => string.IsNullOrEmpty(f.PatientID) ? f.FormID : f.PatientID)
                .Select(g => g.OrderByDescending(f => f.FormID, StringComparer.Ordinal).First())
                .OrderBy(f => f.FormID, StringComparer.Ordinal)
                .ToList();
        }
        if (hits.Count == 0)
            return Wire.Encrypted(store, new[] { new Dictionary<string, string> { ["statusCode"] = "400", ["statusMessage"] = "No records found, may contact concerned lab for the repeat case.!" } });

        return Wire.Encrypted(store, hits.Select(f => new Dictionary<string, string>
        {
            ["statusCode"] = "200",
            ["statusMessage"] = "OK",
            ["FormID"] = f.FormID ?? "",
            ["DALRIVEXPatientID_N"] = "",
            ["ICMRID_N"] = f.ICMRID ?? "",
            ["PatUniqueID"] = f.PatientID ?? "",
            ["PatientName"] = f.PatientName ?? "",
            ["Mobile"] = f.Mobile ?? "",
            ["MobileSelf"] = f.MobileSelf ?? "",
            ["DistrictCode_N"] = f.DistrictCode ?? "",
            ["StateCode"] = f.StateCode ?? "",
            ["AgeYear_N"] = f.AgeYear ?? "",
            ["AgeMonths_N"] = f.AgeMonths ?? "",
            ["AgeDays_N"] = f.AgeDays ?? "",
            ["NationalityCountryCode_N"] = f.NationalityCountryCode ?? "",
            ["PatientAddress_N"] = f.PatientAddress ?? "",
            ["Gender_N"] = f.Gender ?? "",
            ["PatientAadhaarNo_N"] = f.PatientAadhaarNo ?? "",
            ["PatientPinCode_N"] = f.PatientPinCode ?? "",
            ["SetuApp_N"] = f.SetuApp ?? "",
            ["PatientPassportNo_N"] = f.PatientPassportNo ?? "",
            ["receivedvaccine"] = f.Extra1 ?? "",
            ["typeofvaccine"] = f.Extra2 ?? "",
            ["dateofdose1"] = f.Extra3 ?? "",
            ["dateofdose2"] = f.Extra4 ?? "",
            ["AreaType"] = f.Extra5 ?? "",
            ["VaccBenefID"] = f.Extra7 ?? "",
        }).ToList());
    }

    // {input: PE(mobile), inputtoken: PE(token), input2: KID} -> session check + what the app keeps.
    static async Task<IResult> CheckValidUser(HttpRequest request, Store store)
    {
        var (error, mobile) = OpenSession(store, await Wire.ReadJsonObject(request), "input", "inputtoken", "input2");
        if (error != null) return error;
        lock (store.Sync)
        {
            var collector = store.FindCollector(mobile);
            var allowed = collector != null && collector.Active == "Y";
            return Wire.Encrypted(store, new
            {
                TokenResult = "200",
                TokenMsg = "",
                Result = allowed ? "200" : "400",
                msg = allowed ? "" : "Your account has been deactivated. Please contact your district administrator.",
                AllowSkipOTP = collector?.AllowSkipOTP == "Y" ? "Y" : "N",
                OptionalLogics = store.OptionalLogics.Select(o => new { o.AssignedIncompleteCount, o.AssignedIncompleteColor }).ToList(),
                RequiredUpdate = Store.MasterNames.Select(n => new
                {
                    MasterName = n,
                    UpdateY_N = "Y",
                    LastUpdDtTm = store.Master(n)?.LastUpdDtTm ?? "",
                }).ToList(),
            });
        }
    }

    // {MasterName, StateCode, input2: KID} -> the master's rows.
    static async Task<IResult> GetMasterData(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        if (body == null) return Wire.BadRequest("JSON object expected");
        if (store.Keys.Find(Wire.Field(body, "input2")) == null) return Wire.KeyErr("202");
        var name = Wire.Field(body, "MasterName");
        if (name == null) return Wire.BadRequest("MasterName");
        var state = Wire.Field(body, "StateCode");
        lock (store.Sync)
        {
            var master = store.Master(name);
            if (master == null) return Wire.Encrypted(store, Array.Empty<object>());
            IEnumerable<JsonObject> rows = master.Rows;
            if (name == "LabList")
            {
                var off = store.DeactivatedLabCodes();
                rows = rows.Where(r => !off.Contains(Store.Str(r, "LabCode")));
                if (!string.IsNullOrEmpty(state) && state != "00")
                    rows = rows.Where(r => Store.Str(r, "StateCode") == state);
            }
            return Wire.Encrypted(store, rows.ToList());
        }
    }

    /// <summary>"1.0" and "1.0.0" compare equal: missing parts count as 0.</summary>
    static Version? Full(string? v) =>
        Version.TryParse(v?.Trim(), out var x) ? new Version(x.Major, x.Minor, Math.Max(x.Build, 0), Math.Max(x.Revision, 0)) : null;

    // plain {AppVersion} -> plain {AppVersion, AppFeature, AppURL, AppUpdateHits}
    static async Task<IResult> GetVersionNo(HttpRequest request, Store store)
    {
        var body = await Wire.ReadJsonObject(request);
        if (body == null) return Wire.BadRequest("JSON object expected");
        var theirs = Wire.Field(body, "AppVersion");
        lock (store.Sync)
        {
            var current = store.Version;
            var theirVersion = Full(theirs);
            var currentVersion = Full(current.AppVersion);
            var older = theirVersion != null && currentVersion != null && theirVersion < currentVersion;
            return Results.Json(new
            {
                current.AppVersion,
                current.AppFeature,
                current.AppURL,
                AppUpdateHits = older ? 1 : 0,
            }, Wire.ReplyJson);
        }
    }
}
