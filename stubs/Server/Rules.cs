// Stand-in for the business rules of the app's servers that several services share: what a
// mobile number is and how dates are read and compared.
using System.Globalization;

namespace TorroTo.Server;

internal static class Rules
{
    /// <summary>A 10-digit Indian mobile number (first digit 6-9).</summary>
    public static bool IsMobile(string? s) =>
        s != null && s.Length == 10 && s.All(char.IsAsciiDigit) && s[0] >= '6';

    static readonly string[] DateFormats =
    {
        "dd/MM/yyyy", "dd-MM-yyyy", "yyyy-MM-dd", "d/M/yyyy", "d-M-yyyy",
        "dd/MM/yyyy HH:mm:ss", "dd-MM-yyyy HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss",
    };

    /// <summary>Reads a date as the app writes them (dd/MM/yyyy, dd-MM-yyyy, yyyy-MM-dd, optionally with a time).</summary>
    public static DateTime? ParseDate(string? s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        return DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
            ? d.Date
            : null;
    }

    /// <summary>
    /// The day a final form was submitted: when its final upload arrived, else its stored
    /// FormDate, else FormFilledDate.
    /// </summary>
    public static DateTime? SubmissionDate(StoredForm f) =>
        f.SubmittedAt?.Date ?? ParseDate(f.FormDate) ?? ParseDate(f.FormFilledDate);

    /// <summary>The date a form is shown under (FormDate, else FormFilledDate, else the day it was made), dd-MM-yyyy.</summary>
    public static string FormDateText(StoredForm f)
    {
        if (!string.IsNullOrEmpty(f.FormDate)) return f.FormDate;
        if (!string.IsNullOrEmpty(f.FormFilledDate)) return f.FormFilledDate;
        return (f.CreatedAt ?? DateTime.Now).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>Codes in a comma list such as "1,6".</summary>
    public static HashSet<string> CodeList(string? s) =>
        new((s ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), StringComparer.Ordinal);
}
