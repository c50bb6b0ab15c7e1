// Stand-in for the crypto of the app's servers (key service, SMS, data, save and PDF services),
// with System.Security.Cryptography only:
//   E/D   = AES-256-CBC/PKCS7, key SHA256(secret), IV MD5(secret), Base64; D gives "" on bad input.
//   PE    = RSA-OAEP-SHA256 with the public key of one GetPublicKey call (opened here by its KID).
//   Seal  = Base64(IV || AES-256-CBC(x, key SHA256(public key XML as sent), IV)), the reply of
//           SMSService/Login that the app opens with PublicDecrypt.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace TorroTo.Server;

public static class TorroCrypto
{
    /// <summary>The ciphertext RepeatSamplePage sends for an empty field; compared, never decrypted.</summary>
    public const string EmptyPlaceholder = "kSlKSntB0Oc7DH3CiSvoHA==";

    static byte[] Key(string secret) => SHA256.HashData(Encoding.UTF8.GetBytes(secret));
    static byte[] Iv(string secret) => MD5.HashData(Encoding.UTF8.GetBytes(secret));

    /// <summary>E(x): deterministic; E(null) = E("").</summary>
    public static string Encrypt(string? plain, string secret)
    {
        using var aes = Aes.Create();
        aes.Key = Key(secret);
        var bytes = Encoding.UTF8.GetBytes(plain ?? "");
        return Convert.ToBase64String(aes.EncryptCbc(bytes, Iv(secret), PaddingMode.PKCS7));
    }

    /// <summary>D(x): the inverse of E; "" on any bad input, never throws.</summary>
    public static string Decrypt(string? cipher, string secret)
    {
        if (string.IsNullOrEmpty(cipher)) return "";
        try
        {
            using var aes = Aes.Create();
            aes.Key = Key(secret);
            var plain = aes.DecryptCbc(Convert.FromBase64String(cipher), Iv(secret), PaddingMode.PKCS7);
            return new UTF8Encoding(false, true).GetString(plain);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>Seal(x) for holders of the public key (random IV in front).</summary>
    public static string Seal(string plain, string publicKeyXml)
    {
        using var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(publicKeyXml));
        var iv = RandomNumberGenerator.GetBytes(16);
        var body = aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), iv, PaddingMode.PKCS7);
        var all = new byte[iv.Length + body.Length];
        iv.CopyTo(all, 0);
        body.CopyTo(all, iv.Length);
        return Convert.ToBase64String(all);
    }

    /// <summary>Opens a Seal(x) (what the app's PublicDecrypt does); "" on bad input. For tests.</summary>
    public static string OpenSealed(string? sealedText, string publicKeyXml)
    {
        if (string.IsNullOrEmpty(sealedText)) return "";
        try
        {
            var all = Convert.FromBase64String(sealedText);
            if (all.Length < 32) return "";
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(publicKeyXml));
            var plain = aes.DecryptCbc(all.AsSpan(16), all.AsSpan(0, 16), PaddingMode.PKCS7);
            return Encoding.UTF8.GetString(plain);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>PE(x) with a public key XML string (what the app's Public_Encrypt does). For tests.</summary>
    public static string PublicEncrypt(string? plain, string publicKeyXml)
    {
        using var rsa = RSA.Create();
        rsa.FromXmlString(publicKeyXml);
        return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(plain ?? ""), RSAEncryptionPadding.OaepSHA256));
    }
}

/// <summary>One RSA-2048 pair made by one GetPublicKey call.</summary>
public sealed class KeyPair
{
    internal KeyPair(string kid, RSA rsa, DateTime createdAt)
    {
        Kid = kid;
        Rsa = rsa;
        PublicKeyXml = rsa.ToXmlString(false);
        CreatedAt = createdAt;
    }

    /// <summary>The PublicEncryptionID the app sends back in plain.</summary>
    public string Kid { get; }
    /// <summary>The public key exactly as sent (the `&lt;RSAKeyValue&gt;` XML string).</summary>
    public string PublicKeyXml { get; }
    public DateTime CreatedAt { get; }
    internal RSA Rsa { get; }

    /// <summary>Opens PE(x) sent by the app; null when it is not a valid ciphertext for this key.</summary>
    public string? TryOpen(string? cipher)
    {
        if (cipher == null) return null;
        try
        {
            var plain = Rsa.Decrypt(Convert.FromBase64String(cipher), RSAEncryptionPadding.OaepSHA256);
            return new UTF8Encoding(false, true).GetString(plain);
        }
        catch
        {
            return null;
        }
    }
}

/// <summary>All key pairs handed out, by KID (kept in memory for the server's life).</summary>
public sealed class KeyRing
{
    readonly ConcurrentDictionary<string, KeyPair> _pairs = new(StringComparer.Ordinal);

    public KeyPair Create(DateTime now)
    {
        var pair = new KeyPair(Guid.NewGuid().ToString("N"), RSA.Create(2048), now);
        _pairs[pair.Kid] = pair;
        return pair;
    }

    public KeyPair? Find(string? kid) =>
        !string.IsNullOrEmpty(kid) && _pairs.TryGetValue(kid, out var p) ? p : null;

    /// <summary>Forgets a KID (a test can make the app's key "unknown" this way).</summary>
    public bool Forget(string kid) => _pairs.TryRemove(kid, out _);

    public int Count => _pairs.Count;
    public IReadOnlyCollection<string> Kids => _pairs.Keys.ToArray();
}
