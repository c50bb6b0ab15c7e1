// Stand-in for the app's PDF service (App.PDFService): /DE_GetRTPCRPDF (form post, the
// specimen referral form as application/pdf bytes) and /SpecimenFefForm.aspx?FormID=E(id) (the
// same form for a browser). The PDF is built from the stored form with PdfPig's writer and the
// standard Helvetica fonts.
using System.Globalization;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace TorroTo.Server;

internal static class PdfService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/PDFService/DE_GetRTPCRPDF", GetPdf);
        app.MapGet("/PDFService/SpecimenFefForm.aspx", GetPdfForBrowser);
    }

    // formid=E(FormID), token=PE(LabTestID), sendermobile=PE(login mobile), AnyText=KID
    static async Task<IResult> GetPdf(HttpRequest request, Store store)
    {
        var form = await Wire.ReadForm(request);
        if (form == null) return Wire.BadRequest("form body expected");
        var key = store.Keys.Find(Wire.FormField(form, "AnyText"));
        // The app saves any 2xx body as the PDF, so a key error goes out with HTTP 401.
        if (key == null) return Results.Text(Wire.KeyErrJson("202"), "application/json", Encoding.UTF8, 401);
        var mobile = key.TryOpen(Wire.FormField(form, "sendermobile"))?.Trim();
        var labTestId = key.TryOpen(Wire.FormField(form, "token"));
        var formId = TorroCrypto.Decrypt(Wire.FormField(form, "formid"), store.SharedSecret).Trim();
        if (mobile == null || labTestId == null || formId == "") return Wire.BadRequest("formid/token/sendermobile");

        var collector = store.FindCollector(mobile);
        if (collector == null || collector.LabTestID != labTestId)
            return Results.Text("Not allowed", "text/plain", Encoding.UTF8, 403);
        var stored = store.GetForm(formId);
        if (stored == null || stored.IsDeleted || stored.CollectorMobile != mobile)
            return Results.Text("Form " + formId + " not found", "text/plain", Encoding.UTF8, 404);
        return Results.File(BuildPdf(store, stored), "application/pdf", "Srform.pdf");
    }

    // GET SpecimenFefForm.aspx?FormID=E(FormID)
    static IResult GetPdfForBrowser(HttpRequest request, Store store)
    {
        var formId = TorroCrypto.Decrypt(request.Query["FormID"].ToString(), store.SharedSecret).Trim();
        if (formId == "") return Wire.BadRequest("FormID");
        var stored = store.GetForm(formId);
        if (stored == null || stored.IsDeleted)
            return Results.Content("<html><body><h3>Form " + System.Net.WebUtility.HtmlEncode(formId) + " was not found.</h3></body></html>", "text/html", Encoding.UTF8, 404);
        return Results.Bytes(BuildPdf(store, stored), "application/pdf");
    }

    static readonly (int Code, string Name, Func<FormRow, string?> Date, Func<FormRow, string?> Label)[] Specimens =
    {
        (1, "Throat Swab", f => f.TSDate, f => f.TSLabel),
        (2, "Nasal Swab", f => f.NSDate, f => f.NSLabel),
        (3, "Bronchoalveolar Lavage", f => f.BALDate, f => f.BALLabel),
        (4, "Endotracheal Aspirate", f => f.ETADate, f => f.ETALabel),
        (5, "Nasopharyngeal Swab", f => f.NPSDate, f => f.NPSLabel),
    };

    /// <summary>The specimen referral form of one stored form, as PDF bytes.</summary>
    public static byte[] BuildPdf(Store store, StoredForm f)
    {
        var collector = store.FindCollector(f.CollectorMobile);
        string NameAndCode(string master, string keyProp, string? key, string valueProp)
        {
            var name = store.Lookup(master, keyProp, key, valueProp);
            return string.IsNullOrEmpty(key) ? "" : name == "" ? key : $"{name} ({key})";
        }
        string Codes(string master, string keyProp, string? list, string valueProp) =>
            string.Join(", ", Rules.CodeList(list).Select(c => store.Lookup(master, keyProp, c, valueProp) is { Length: > 0 } n ? n : c));

        var gender = f.Gender switch { "M" => "Male", "F" => "Female", "O" => "Other", _ => f.Gender ?? "" };
        var age = string.Join(" ", new[] { (f.AgeYear, "years"), (f.AgeMonths, "months"), (f.AgeDays, "days") }
            .Where(a => !string.IsNullOrEmpty(a.Item1) && a.Item1 != "0").Select(a => $"{a.Item1} {a.Item2}"));
        var status = f.FormStatus switch { "F" => "Final", "D" => "Draft", "I" => "Incomplete", "R" => "Deleted", _ => f.FormStatus ?? "" };

        var sections = new List<(string Title, List<(string Label, string Value)> Lines)>
        {
            ("Form", new()
            {
                ("Form ID (Sample ID)", f.FormID ?? ""),
                ("Patient ID", f.PatientID ?? ""),
                ("Form status", status),
                ("Form date", Rules.FormDateText(f)),
                ("Submitted on", f.SubmittedAt?.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) ?? Rules.SubmissionDate(f)?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) ?? ""),
                ("Patient OTP", f.OTPConfirmStatus switch { "V" => "Verified", "S" => "Skipped", "G" => "Generated, skipped", _ => f.OTPConfirmStatus ?? "" }),
                ("Repeat sample", f.RepeatedSample == "1" ? "Yes" : "No"),
            }),
            ("Patient", new()
            {
                ("Patient name", f.PatientName ?? ""),
                ("Father's name", f.PatientFatherName ?? ""),
                ("Mobile", f.Mobile ?? ""),
                ("Mobile belongs to", f.MobileSelf switch { "1" => "Patient", "0" => "Relative", _ => "" }),
                ("Gender", gender),
                ("Age", age),
                ("Nationality", NameAndCode("Country", "code", f.NationalityCountryCode, "name")),
                ("Address", f.PatientAddress ?? ""),
                ("Pin code", f.PatientPinCode ?? ""),
                ("State", NameAndCode("State", "StateCode", f.StateCode, "StateName")),
                ("District", NameAndCode("District", "DistrictCode", f.DistrictCode, "DistrictName")),
                ("Aadhaar / Passport", string.Join(" / ", new[] { f.PatientAadhaarNo, f.PatientPassportNo }.Where(x => !string.IsNullOrEmpty(x)))),
                ("Occupation", NameAndCode("RTPCROccupationMaster", "OccupationCode", f.OccupationCode, "OccupationDesc")),
            }),
            ("Specimen", Specimens
                .Where(s => !string.IsNullOrEmpty(s.Date(f)) || Rules.CodeList(f.SpecimenCode).Contains(s.Code.ToString(CultureInfo.InvariantCulture)))
                .Select(s => (s.Name, $"collected {s.Date(f)}, label {s.Label(f)}"))
                .DefaultIfEmpty(("Specimen", "not entered")).ToList()),
            ("Clinical", new()
            {
                ("Patient category", NameAndCode("RTPCRPatientCategory", "PatCatCode", f.PatientCategory, "PatCatDesc")),
                ("Sample zone", NameAndCode("RTPCRSampleZoneMaster", "SampleZoneCode", f.PatientSampleZone, "SampleZoneDesc")),
                ("Collected from", NameAndCode("RTPCRSampleCollectedFrom", "CollectionPointCode", f.SampleCollectedFromCode, "CollectionPointDesc")),
                ("Symptomatic", f.PatientSignCode switch { "1" => "Yes", "0" => "No", _ => f.PatientSignCode ?? "" }),
                ("Symptoms", Codes("RTPCRClinicalSymptoms", "SymptomCode", f.ClinicalSymptoms, "SymptomDesc")),
                ("Onset date", f.ClinicalSymptoms_Onset_Date ?? ""),
                ("Underlying conditions", Codes("RTPCRMedicalConditions", "MedicalConditionCode", f.PreExistingConditions, "MedicalConditionDesc")),
                ("Contact with a positive patient", f.ContactLabPositivePatient switch { "1" => "Yes", "0" => "No", _ => f.ContactLabPositivePatient ?? "" }),
                ("Hospitalised on", f.Hosp_Date ?? ""),
                ("Hospital", f.Hosp_Name ?? ""),
            }),
            ("Test", new()
            {
                ("Test type", NameAndCode("TestTypes", "TestTypeId", f.TestTypeCode, "TestTypeName")),
                ("Lab", NameAndCode("LabList", "LabCode", f.LabCode, "LabName")),
                ("RAT kit", NameAndCode("RATKit", "KitId", f.RAT_KitCode, "KitDesc")),
                ("RAT result", NameAndCode("RATResult", "RATResultCode", f.RAT_Result, "RATResultDesc")),
                ("RAT date and time", f.RAT_Date_Time ?? ""),
            }),
            ("Collection centre", new()
            {
                ("Collected by", collector == null ? f.CollectorMobile ?? "" : $"{collector.PersonName} ({collector.Mobile})"),
                ("Centre", collector == null ? f.CccID ?? "" : $"{collector.CCName} ({collector.CCID})"),
                ("Centre state / district", collector == null ? "" : $"{store.Lookup("State", "StateCode", collector.StateCode, "StateName")} / {store.Lookup("District", "DistrictCode", collector.DistrictCode, "DistrictName")}"),
            }),
        };

        using var builder = new PdfDocumentBuilder();
        var regular = builder.AddStandard14Font(Standard14Font.Helvetica);
        var bold = builder.AddStandard14Font(Standard14Font.HelveticaBold);
        PdfPageBuilder page = builder.AddPage(PageSize.A4);
        const double left = 50, valueX = 210, top = 800, bottom = 50;
        var y = top;

        void NewPageIfNeeded(double need)
        {
            if (y - need >= bottom) return;
            page = builder.AddPage(PageSize.A4);
            y = top;
        }

        page.AddText("SPECIMEN REFERRAL FORM (SRF) - COVID-19 TESTING", 14, new PdfPoint(left, y), bold);
        y -= 18;
        page.AddText(Clean($"Form ID: {f.FormID}   Patient: {f.PatientName}   Mobile: {f.Mobile}"), 10, new PdfPoint(left, y), regular);
        y -= 10;
        page.DrawLine(new PdfPoint(left, y), new PdfPoint(545, y), 1);
        y -= 16;

        foreach (var (title, lines) in sections)
        {
            NewPageIfNeeded(30);
            page.AddText(Clean(title.ToUpperInvariant()), 11, new PdfPoint(left, y), bold);
            y -= 15;
            foreach (var (label, value) in lines)
            {
                var wrapped = Wrap(Clean(value), 62);
                NewPageIfNeeded(13 * wrapped.Count);
                page.AddText(Clean(label) + ":", 9, new PdfPoint(left, y), bold);
                foreach (var part in wrapped)
                {
                    if (part.Length > 0) page.AddText(part, 9, new PdfPoint(valueX, y), regular);
                    y -= 13;
                }
            }
            y -= 6;
        }
        NewPageIfNeeded(20);
        page.AddText(Clean("Generated " + store.Now.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) + " by the TorroTo stand-in PDF service."), 8, new PdfPoint(left, y), regular);
        return builder.Build();
    }

    /// <summary>Keeps what the standard fonts can show (printable ASCII).</summary>
    static string Clean(string? s)
    {
        var sb = new StringBuilder();
        foreach (var c in s ?? "")
            sb.Append(c is >= ' ' and <= '~' ? c : c is '\r' or '\n' or '\t' ? ' ' : '?');
        return sb.ToString();
    }

    static List<string> Wrap(string s, int width)
    {
        var lines = new List<string>();
        var line = new StringBuilder();
        foreach (var word in s.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (line.Length > 0 && line.Length + 1 + word.Length > width)
            {
                lines.Add(line.ToString());
                line.Clear();
            }
            if (line.Length > 0) line.Append(' ');
            line.Append(word);
        }
        lines.Add(line.ToString());
        return lines;
    }
}
