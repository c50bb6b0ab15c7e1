// Stand-in for the external patient registry that RepeatSamplePage asks first
// (POST /api/patients/brarodex_repeat_patient.php): plain JSON {PatUniqueID?, Mobile?, Mobile1?,
// Mobile2?} with HTTP Basic auth, reply {total, records:[...]} from the registry patients of data.json.
using System.Text;

namespace TorroTo.Server;

internal static class RegistryService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/api/patients/brarodex_repeat_patient.php", Search);
    }

    static async Task<IResult> Search(HttpRequest request, Store store)
    {
        if (!Authorized(request, store))
            return Results.Json(new { error = "Unauthorized" }, statusCode: 401);
        var body = await Wire.ReadJsonObject(request);
        if (body == null) return Wire.BadRequest("JSON object expected");

        var id = Wire.Field(body, "PatUniqueID")?.Trim() ?? "";
        var mobiles = new[] { "Mobile", "Mobile1", "Mobile2" }
            .Select(k => Wire.Field(body, k)?.Trim() ?? "").Where(m => m != "").ToHashSet();
        if (id == "" && mobiles.Count == 0) return Wire.BadRequest("PatUniqueID or Mobile");

        List<RegistryPatient> records;
        lock (store.Sync)
        {
            records = store.RegistryPatients
                .Where(p => (id != "" && (string.Equals(p.PatientId, id, StringComparison.OrdinalIgnoreCase)
                                          || string.Equals(p.BrarodexId, id, StringComparison.OrdinalIgnoreCase)))
                         || mobiles.Contains(p.ContactNumber))
                .ToList();
        }
        return Results.Json(new { total = records.Count, records }, Wire.ReplyJson);
    }

    static bool Authorized(HttpRequest request, Store store)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
        try
        {
            var pair = Encoding.ASCII.GetString(Convert.FromBase64String(header[6..].Trim()));
            return pair == store.RegistryUser + ":" + store.RegistryPassword;
        }
        catch
        {
            return false;
        }
    }
}
