// Stand-in for the app's SMS service (App.SMSService: /Login, /SendOTPPatient, /ValidateOTP,
// /Logout) and for the SMS gateway behind it: OTPs are random, kept with an expiry, and "sent" by
// printing `SMS to <mobile>: <otp>` on the console (and keeping them in Store.SentSms).
// Form-encoded requests, tempuri XML replies.
namespace TorroTo.Server;

internal static class SmsService
{
    public static void Map(WebApplication app)
    {
        app.MapPost("/SMSService/Login", Login);
        app.MapPost("/SMSService/SendOTPPatient", SendOtpPatient);
        app.MapPost("/SMSService/ValidateOTP", ValidateOtp);
        app.MapPost("/SMSService/Logout", Logout);
    }

    const string InvalidOtp = "Invalid OTP. Please try again.";
    const string AlreadyLoggedIn =
        "You are already logged in on another device.<Br>Press Continue to logout from there and login here.";

    static OtpRecord Send(Store store, string mobile, string category, string sender)
    {
        var now = store.Now;
        var otp = new OtpRecord
        {
            OtpId = Store.NewOtpId(),
            Mobile = mobile,
            Code = Store.NewOtpCode(),
            Category = category,
            SenderMobile = sender,
            SentAt = now,
            ExpiresAt = now + store.OtpLifetime,
        };
        var text = category == "P"
            ? $"{otp.Code} is the OTP to register your sample for COVID-19 testing. Valid for {(int)store.OtpLifetime.TotalMinutes} minutes."
            : $"{otp.Code} is your OTP to login to TorroTo. Valid for {(int)store.OtpLifetime.TotalMinutes} minutes.";
        lock (store.Sync)
        {
            store.Otps.Add(otp);
            store.SentSms.Add(new SmsMessage(mobile, otp.Code, otp.OtpId, category, now, text));
        }
        Console.WriteLine($"SMS to {mobile}: {otp.Code}");
        return otp;
    }

    // POST SMSService/Login  mobileNo=PE, AppType=PE, Category=PE, MessageCodeID=PE, AnyText=KID
    static async Task<IResult> Login(HttpRequest request, Store store)
    {
        var form = await Wire.ReadForm(request);
        if (form == null) return Wire.BadRequest("form body expected");
        var key = store.Keys.Find(Wire.FormField(form, "AnyText"));
        if (key == null) return Wire.XmlKeyErr("202");
        var mobile = key.TryOpen(Wire.FormField(form, "mobileNo"))?.Trim();
        if (mobile == null) return Wire.BadRequest("mobileNo");

        var collector = store.FindCollector(mobile);
        if (collector == null || collector.Active != "Y" || mobile == "")
        {
            return Wire.XmlSealed(key, new
            {
                PersonStatus = "", MessageStatus = "", OTPID = "", LabTestID = "", PersonName = "",
                CCID = "", CCName = "", CCType = "", StateCode = "", DistrictCode = "", PinCode = "",
            });
        }

        var otp = Send(store, mobile, "C", "");
        return Wire.XmlSealed(key, new
        {
            PersonStatus = "A",
            MessageStatus = "OTP sent OK",
            OTPID = otp.OtpId,
            collector.LabTestID,
            collector.PersonName,
            collector.CCID,
            collector.CCName,
            collector.CCType,
            collector.StateCode,
            collector.DistrictCode,
            collector.PinCode,
        });
    }

    // POST SMSService/SendOTPPatient  SenderMobile=PE, PatmobileNo=E, AppType=E, Category=E,
    // MessageCodeID=E, TokenID=PE, AnyText=KID
    static async Task<IResult> SendOtpPatient(HttpRequest request, Store store)
    {
        var form = await Wire.ReadForm(request);
        if (form == null) return Wire.BadRequest("form body expected");
        var key = store.Keys.Find(Wire.FormField(form, "AnyText"));
        if (key == null) return Wire.XmlKeyErr("202");
        var sender = key.TryOpen(Wire.FormField(form, "SenderMobile"));
        var token = key.TryOpen(Wire.FormField(form, "TokenID"));
        var patCipher = Wire.FormField(form, "PatmobileNo");
        if (sender == null || token == null || patCipher == null) return Wire.BadRequest("SenderMobile/TokenID/PatmobileNo");
        if (store.FindLiveSession(sender, token) == null) return Wire.XmlKeyErr("000");

        var patient = TorroCrypto.Decrypt(patCipher, store.SharedSecret).Trim();
        if (!Rules.IsMobile(patient))
            return Wire.XmlEncrypted(store, new { StatusCode = "400", StatusMessage = "Invalid patient mobile number. Please check and try again.", OTPID = "" });
        if (patient == sender)
            return Wire.XmlEncrypted(store, new { StatusCode = "400", StatusMessage = "The patient's mobile number cannot be your own login number.", OTPID = "" });

        var otp = Send(store, patient, "P", sender);
        return Wire.XmlEncrypted(store, new { StatusCode = "200", StatusMessage = "OTP sent to " + patient, OTPID = otp.OtpId });
    }

    // POST SMSService/ValidateOTP  OTPID=E, MobileNo=PE, OTP=E, Category=E, Mode=E,
    // SenderMobile=PE, TokenID=PE, AnyText=KID
    static async Task<IResult> ValidateOtp(HttpRequest request, Store store)
    {
        var form = await Wire.ReadForm(request);
        if (form == null) return Wire.BadRequest("form body expected");
        var key = store.Keys.Find(Wire.FormField(form, "AnyText"));
        if (key == null) return Wire.XmlKeyErr("202");

        var mobile = key.TryOpen(Wire.FormField(form, "MobileNo"))?.Trim();
        string? D(string name) => Wire.FormField(form, name) is { } cipher ? TorroCrypto.Decrypt(cipher, store.SharedSecret) : null;
        var otpId = D("OTPID");
        var code = D("OTP")?.Trim();
        var category = D("Category");
        var mode = D("Mode");
        if (mobile == null || otpId == null || code == null) return Wire.BadRequest("OTPID/MobileNo/OTP");
        if (category != "C" && category != "P") return Wire.BadRequest("Category must be E(\"C\") or E(\"P\")");
        var now = store.Now;

        if (category == "P")
        {
            var sender = key.TryOpen(Wire.FormField(form, "SenderMobile") ?? "");
            var token = key.TryOpen(Wire.FormField(form, "TokenID") ?? "");
            if (store.FindLiveSession(sender, token) == null) return Wire.XmlKeyErr("000");
            lock (store.Sync)
            {
                var otp = store.Otps.LastOrDefault(o => o.Category == "P" && o.OtpId == otpId && o.Mobile == mobile && o.SenderMobile == sender);
                if (otp == null || otp.Used || otp.ExpiresAt < now || otp.Code != code)
                    return Wire.XmlEncrypted(store, new { StatusCode = "400", StatusMessage = InvalidOtp, LabTestID = "", TokenID = "" });
                otp.Verified = true;
                otp.VerifiedAt = now;
            }
            return Wire.XmlEncrypted(store, new { StatusCode = "200", StatusMessage = "OTP verified", LabTestID = "", TokenID = "" });
        }

        // Category "C": collector login.
        if (mode != "C" && mode != "N") return Wire.BadRequest("Mode must be E(\"C\") or E(\"N\")");
        lock (store.Sync)
        {
            var otp = store.Otps.LastOrDefault(o => o.Category == "C" && o.OtpId == otpId && o.Mobile == mobile);
            var collector = store.FindCollector(mobile);
            if (otp == null || otp.Used || otp.ExpiresAt < now || otp.Code != code || collector == null || collector.Active != "Y")
                return Wire.XmlEncrypted(store, new { StatusCode = "400", StatusMessage = InvalidOtp, LabTestID = "", TokenID = "" });

            if (mode == "C" && store.LiveSessionFor(mobile) != null)
                return Wire.XmlEncrypted(store, new { StatusCode = "300", StatusMessage = AlreadyLoggedIn, collector.LabTestID, TokenID = "" });

            store.EndSessions(mobile, "replaced");
            var session = new Session { Mobile = mobile, TokenID = Store.NewToken(), StartedAt = now };
            store.Sessions.Add(session);
            otp.Used = true;
            return Wire.XmlEncrypted(store, new { StatusCode = "200", StatusMessage = "OK", collector.LabTestID, session.TokenID });
        }
    }

    // POST SMSService/Logout  mobileNo=PE, TokenID=PE, AnyText=KID
    static async Task<IResult> Logout(HttpRequest request, Store store)
    {
        var form = await Wire.ReadForm(request);
        if (form == null) return Wire.BadRequest("form body expected");
        var key = store.Keys.Find(Wire.FormField(form, "AnyText"));
        if (key == null) return Wire.XmlKeyErr("202");
        var mobile = key.TryOpen(Wire.FormField(form, "mobileNo"));
        var token = key.TryOpen(Wire.FormField(form, "TokenID"));
        if (mobile == null || token == null) return Wire.BadRequest("mobileNo/TokenID");
        lock (store.Sync)
        {
            var session = store.FindLiveSession(mobile, token);
            if (session == null) return Wire.XmlKeyErr("000");
            session.EndedAt = store.Now;
            session.EndReason = "logout";
        }
        return Wire.XmlEncrypted(store, new { StatusCode = "200", StatusMessage = "Logged out" });
    }
}
