// Stand-in for the wire conventions of the app's servers: tempuri-wrapped XML
// replies of the SMS service, raw encrypted JSON replies of the data and save services, and the
// plain {keyID, KeyMessage} key/session errors; plus reading the app's JSON and form requests.
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TorroTo.Server;

internal static class Wire
{
    public const string SessionEndedMessage =
        "Your session has expired or you logged in on another device. Please login again.";
    public const string UnknownKeyMessage =
        "Your security key is not valid any more. Please accept the terms again to get a new key.";

    public static readonly JsonSerializerOptions ReplyJson = new()
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        PropertyNamingPolicy = null,
    };

    public static string KeyErrJson(string code) => JsonSerializer.Serialize(
        new { keyID = code, KeyMessage = code == "000" ? SessionEndedMessage : UnknownKeyMessage }, ReplyJson);

    /// <summary>Plain JSON key error (HTTP 200), as the GetData/SaveData callers expect it.</summary>
    public static IResult KeyErr(string code) => Results.Text(KeyErrJson(code), "application/json", Encoding.UTF8);

    /// <summary>XML(x): the ASMX-style string reply the app cuts at "tempuri.org" + 14.</summary>
    public static IResult Xml(string payload) => Results.Text(
        "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://tempuri.org/\">" + payload + "</string>",
        "text/xml", Encoding.UTF8);

    public static IResult XmlKeyErr(string code) => Xml(KeyErrJson(code));

    /// <summary>E(json) as it must reach the app: bare Base64, never containing the text "keyID".</summary>
    public static string EncryptJson(Store store, object value)
    {
        var json = JsonSerializer.Serialize(value, ReplyJson);
        while (true)
        {
            var cipher = TorroCrypto.Encrypt(json, store.SharedSecret);
            // The app tells key errors from data by body.Contains("keyID"); pad the (JSON)
            // plaintext with a space in the astronomically rare case the Base64 holds that text.
            if (!cipher.Contains("keyID", StringComparison.Ordinal)) return cipher;
            json += " ";
        }
    }

    /// <summary>Raw E(json) reply (GetData / SaveData).</summary>
    public static IResult Encrypted(Store store, object value) =>
        Results.Text(EncryptJson(store, value), "text/plain", Encoding.UTF8);

    /// <summary>XML(E(json)) reply (SMSService).</summary>
    public static IResult XmlEncrypted(Store store, object value) => Xml(EncryptJson(store, value));

    /// <summary>XML(Seal(json)) reply (SMSService/Login).</summary>
    public static IResult XmlSealed(KeyPair key, object value)
    {
        var json = JsonSerializer.Serialize(value, ReplyJson);
        while (true)
        {
            var sealedText = TorroCrypto.Seal(json, key.PublicKeyXml);
            if (!sealedText.Contains("keyID", StringComparison.Ordinal)) return Xml(sealedText);
        }
    }

    public static IResult BadRequest(string why) => Results.Text("Bad request: " + why, "text/plain", Encoding.UTF8, 400);

    /// <summary>The request body as a JSON object, or null when it is not one.</summary>
    public static async Task<JsonObject?> ReadJsonObject(HttpRequest request)
    {
        try
        {
            using var reader = new StreamReader(request.Body, Encoding.UTF8);
            var text = await reader.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(text)) return null;
            var node = JsonNode.Parse(text, documentOptions: new JsonDocumentOptions { AllowTrailingCommas = true });
            // A JSON string holding the object (as some ASMX clients send) is unwrapped once.
            if (node is JsonValue v && v.GetValueKind() == JsonValueKind.String)
                node = JsonNode.Parse(v.GetValue<string>());
            return node as JsonObject;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>A field of a JSON object as text (numbers and booleans as written); null when missing or null.</summary>
    public static string? Field(JsonObject obj, string name)
    {
        if (!obj.TryGetPropertyValue(name, out var node))
        {
            // Field names are matched case-insensitively when there is no exact match.
            var hit = obj.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            node = hit.Value;
        }
        if (node == null) return null;
        return node.GetValueKind() switch
        {
            JsonValueKind.String => node.GetValue<string>(),
            JsonValueKind.Null => null,
            JsonValueKind.Object or JsonValueKind.Array => node.ToJsonString(),
            _ => node.ToJsonString(),
        };
    }

    /// <summary>The form fields, or null when the body is not form-encoded.</summary>
    public static async Task<IFormCollection?> ReadForm(HttpRequest request)
    {
        if (!request.HasFormContentType) return null;
        try
        {
            return await request.ReadFormAsync();
        }
        catch
        {
            return null;
        }
    }

    public static string? FormField(IFormCollection form, string name) =>
        form.TryGetValue(name, out var v) ? v.ToString() : null;
}
