// Stand-in for the server's account side: sign-in (password, emailed code, social sign-in service accepted as is), tokens, registration, email/password changes, profiles, notifications, devices, app reviews and versions.
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Selrerix;
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.Api.Models.MobileApp;
using Selrerix.Hunt.Api.Models.Notifications;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.MobileApp;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Security;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Domain.Notifications;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Associations;
using Selrerix.Hunt.Dto.Destinations;
using Selrerix.Hunt.Dto.Notifications;
using HunterInfo = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;

namespace HuntServer;

public static class AccountsEndpoints
{
    public static int AccessTokenMinutes = 60;

    class LoginBody { public string Login, Password, SecretNumber; public bool UseRefreshToken; }
    class CreateHunterBody { public string Email, FirstName, LastName; }
    class HunterUpdateBody { public string FirstName, LastName, Phone, Country, TimezoneId; public DateTime? DateOfBirth; public ImageDto Photo; }

    static readonly Regex EmailRx = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    static string ValidEmail(string email, string field = "Email") =>
        EmailRx.IsMatch(email?.Trim() ?? "") ? email.Trim() : throw ApiError.Field(field, "Please enter a valid email address");
    static string ValidPassword(string password, string field = "Password") =>
        password?.Length >= 6 ? password : throw ApiError.Field(field, "The password must be at least 6 characters long");

    public static void Map(Api api)
    {
        // #1 password or one-time code
        api.Post("/api/Auth/Login", c =>
        {
            var b = c.Body<LoginBody>();
            var u = c.S.UserByEmail(b.Login);
            if (!string.IsNullOrEmpty(b.SecretNumber))
            {
                if (u == null || !c.S.UsePin(u.Email, b.SecretNumber, "Login", "ConfirmEmail"))
                    throw ApiError.Field("SecretNumber", "The code is wrong or has expired");
                u.Confirmed = true;
            }
            else if (u == null || u.Password == null || u.Password != b.Password)
                throw ApiError.Bad("The user name or password is incorrect.");
            else if (!u.Confirmed)
                throw ApiError.Bad("Please confirm your email address first.");
            return SignIn(c, u);
        });

        // #2 the sign-in service's token is accepted as is (nothing can be verified offline)
        api.Post("/api/Auth/ExternalLogin", c =>
        {
            var b = c.Body<Selrerix.Hunt.Api.Models.Authentication.ExternalLoginRequest>();
            if (b.Provider is not ("Google" or "Facebook" or "Apple") || string.IsNullOrWhiteSpace(b.Token))
                throw ApiError.Bad("Unknown external login provider or empty token");
            var claims = TokenClaims(b.Token);
            var hash = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(b.Token))).ToLowerInvariant();
            // Without readable token claims, the email is the token itself if it contains an @,
            // else an address made up from the provider and the token's hash, so the same token
            // always signs in the same user.
            var email = claims?["email"]?.ToString() ?? (b.Token.Contains('@') ? b.Token.Trim() : $"{b.Provider.ToLowerInvariant()}-{hash[..10]}@social.example");
            var u = c.S.UserByEmail(email) ?? NewHunter(c.S, email, b.FirstName ?? claims?["given_name"]?.ToString() ?? b.Provider, b.LastName ?? claims?["family_name"]?.ToString(), null, true);
            return SignIn(c, u);
        });

        // #3 emails a login code (a hunter is created on first use)
        api.Post("/Session/Secret", c =>
        {
            var b = c.Body<SendLoginSecretRequest>();
            var email = ValidEmail(b.Email);
            var u = c.S.UserByEmail(email) ?? NewHunter(c.S, email, null, null, null, false);
            if (b.TimezoneId != null) u.TimezoneId = b.TimezoneId;
            c.S.NewPin(u.Email, "Login");
            return null;
        });

        // #4 refresh: the access token may be stale, the refresh token decides; the pair rotates
        api.Post("/Token", c =>
        {
            var b = c.Body<RefreshTokensRequest>();
            if (b.RefreshToken == null || !c.S.RefreshTokens.Remove(b.RefreshToken, out var rt) || rt.Expires < DateTime.UtcNow || c.S.UserById(rt.UserId) is not { } u)
                throw new ApiError(400, "invalid_grant", "The refresh token is invalid or has expired.");
            if (b.AccessToken != null) c.S.AccessTokens.Remove(b.AccessToken);
            return Issue(c.S, u);
        });

        // #5 #6
        api.Delete("/Token", c => { c.S.RefreshTokens.Remove(c.Q("RefreshToken") ?? ""); return null; });
        api.Post("/api/Auth/Logout", c =>
        {
            if (c.Http.Request.Cookies.TryGetValue(".AspNet.ApplicationCookie", out var cookie)) c.S.Cookies.Remove(cookie);
            c.Http.Response.Cookies.Delete(".AspNet.ApplicationCookie", new CookieOptions { Path = "/" });
            return null;
        });

        // #7 #8
        api.Get("/Account", c => Account(c, c.Need()));
        api.Delete("/Account", c =>
        {
            var u = c.Need();
            if (!u.Email.Equals(c.Q("Email")?.Trim(), StringComparison.OrdinalIgnoreCase))
                throw ApiError.Field("Email", "The email does not match your account");
            c.S.Users.Remove(u);
            foreach (var t in c.S.AccessTokens.Where(t => t.Value.UserId == u.Id).ToList()) c.S.AccessTokens.Remove(t.Key);
            foreach (var t in c.S.RefreshTokens.Where(t => t.Value.UserId == u.Id).ToList()) c.S.RefreshTokens.Remove(t.Key);
            c.S.Subscriptions.RemoveAll(s => s.UserId == u.Id);
            foreach (var b in c.S.Bookings.Where(b => b.HunterUserId == u.Id)) b.HunterUserId = null;
            return null;
        });

        // #9 #10 #11 #12 registration
        api.Post("/api/Auth/Register", c =>
        {
            var b = c.Body<HunterRegistrationRequest>();
            if (string.IsNullOrWhiteSpace(b.FirstName)) throw ApiError.Field("FirstName", "The first name is required");
            var u = Register(c.S, ValidEmail(b.Email), b.FirstName, b.LastName, ValidPassword(b.Password));
            c.S.NewPin(u.Email, "ConfirmEmail");
            return new HunterRegistrationResponse { ConfirmEmail = true };
        });
        api.Post("/Hunter", c =>
        {
            var b = c.Body<CreateHunterBody>();
            var u = Register(c.S, ValidEmail(b.Email), b.FirstName, b.LastName, null);
            c.S.NewPin(u.Email, "Login");
            return null;
        });
        api.Post("/api/Auth/NewOutfitter", c =>
        {
            var b = c.Body<NewOutfitterRequest>();
            if (string.IsNullOrWhiteSpace(b.CompanyName)) throw ApiError.Field("CompanyName", "The company name is required");
            if (string.IsNullOrWhiteSpace(b.ContactPerson)) throw ApiError.Field("ContactPerson", "The contact person is required");
            ValidEmail(b.Email);
            c.S.OutfitterApplications.Add(b);
            // The application is only stored and announced on the console here; no mail is sent.
            Console.WriteLine($"[mail] to {b.Email}: outfitter application of {b.CompanyName} received");
            return null;
        });
        api.Post("/api/Auth/ConfirmEmail", c =>
        {
            var b = c.Body<ConfirmEmailRequest>();
            if (!c.S.UsePin(b.Email, b.Pin, "ConfirmEmail", "Login")) throw ApiError.Field("Pin", "The code is wrong or has expired");
            c.S.UserByEmail(b.Email).Confirmed = true;
            return null;
        });

        // #13 #14 email change
        api.Put("/Account/Email", c =>
        {
            c.Need();
            var email = ValidEmail(c.Body<SendChangeEmailTokenRequest>().NewEmail, "NewEmail");
            if (c.S.UserByEmail(email) != null) throw ApiError.Field("NewEmail", "This email is already taken");
            c.S.NewPin(email, "ChangeEmail");
            return null;
        });
        api.Post("/Account/Email", c =>
        {
            var u = c.Need();
            var b = c.Body<ChangeEmailRequest>();
            if (b.NewEmail == null || !c.S.UsePin(b.NewEmail, b.Token, "ChangeEmail")) throw ApiError.Field("Token", "The code is wrong or has expired");
            if (c.S.UserByEmail(b.NewEmail) != null) throw ApiError.Field("NewEmail", "This email is already taken");
            u.Email = b.NewEmail.Trim();
            return null;
        });

        // #15 #16 #17 password reset
        api.Post("/api/Auth/ResetPassword", c =>
        {
            var u = c.S.UserByEmail(c.Body<InitResetPasswordRequest>().Email) ?? throw ApiError.Field("Email", "No account uses this email");
            c.S.NewPin(u.Email, "ResetPassword");
            return null;
        });
        api.Put("/api/Auth/ResetPassword", c =>
        {
            var b = c.Body<ValidatePasswordResetPinRequest>();
            if (!c.S.UsePin(b.Email, b.Pin, "ResetPassword")) throw ApiError.Field("Pin", "The code is wrong or has expired");
            var token = Store.Secret();
            c.S.Pins.Add(new Pin { Email = b.Email, Purpose = "ResetToken", Code = token, Expires = DateTime.UtcNow.AddHours(1) });
            return new ValidatePasswordResetPinResponse { Token = token };
        });
        api.Patch("/api/Auth/ResetPassword", c =>
        {
            var b = c.Body<Selrerix.Hunt.Api.Models.Authentication.ResetPasswordRequest>();
            ValidPassword(b.Password);
            if (!c.S.UsePin(b.Email, b.Token, "ResetToken")) throw ApiError.Bad("The reset token is invalid or has expired");
            var u = c.S.UserByEmail(b.Email);
            u.Password = b.Password;
            u.Confirmed = true;
            return null;
        });

        // #18 #19
        api.Put("/Account/Password", c =>
        {
            var u = c.Need();
            var b = c.Body<ChangePasswordRequest>();
            if (u.Password == null || u.Password != b.CurrentPassword) throw ApiError.Field("CurrentPassword", "Incorrect password");
            u.Password = ValidPassword(b.NewPassword, "NewPassword");
            return null;
        });
        api.Post("/Account/Password", c =>
        {
            var u = c.Need();
            if (u.Password != null) throw ApiError.Bad("The password is already set");
            u.Password = ValidPassword(c.Body<SetPasswordRequest>().Password);
            return null;
        });

        // #20 #21 #22 hunter profile
        api.Get("/Hunter", c =>
        {
            var u = c.Need(Roles.Hunter);
            return new HunterInfo { FirstName = u.FirstName, LastName = u.LastName, Phone = u.Phone, CountryName = u.Country, DateOfBirth = u.DateOfBirth, PhotoUrl = c.Url(u.PhotoUrl), Photo = c.Img(u.PhotoUrl), TimezoneId = u.TimezoneId };
        });
        api.Put("/Hunter", c =>
        {
            var u = c.Need(Roles.Hunter);
            var b = c.Body<HunterUpdateBody>();
            if (string.IsNullOrWhiteSpace(b.FirstName)) throw ApiError.Field("FirstName", "The first name is required");
            (u.FirstName, u.LastName, u.Phone, u.Country, u.DateOfBirth) = (b.FirstName, b.LastName, b.Phone, b.Country, b.DateOfBirth?.Date);
            u.TimezoneId = b.TimezoneId ?? u.TimezoneId;
            u.PhotoUrl = b.Photo?.ImageUrl ?? b.Photo?.OriginalUrl ?? b.Photo?.ImageUri;
            return null;
        });
        api.Post("/Hunter/Images", c => { c.Need(Roles.Hunter); return Upload(c); });

        // #23 #24 #25 outfitter profile
        api.Get("/Outfitter", c =>
        {
            var o = c.NeedOutfitter();
            return new GetPersonalInfoV2Response
            {
                Id = o.Id, CompanyName = o.CompanyName, ContactName = o.ContactName, Country = new DestinationItemDto { Id = o.CountryId, Name = o.Country },
                TimezoneId = o.TimezoneId, PhoneNumber = o.Phone, WebSiteUrl = o.WebSite, FoundationYear = o.FoundationYear, WhyHuntWithUsText = o.Why,
                StaffMemberDetails = o.StaffDetails, Photo = c.ImgV2(o.PhotoUrl), LandingImage = c.ImgV2(o.LandingImageUrl), Currency = o.Currency,
                Associations = o.AssociationIds.Where(i => i > 0 && i <= c.S.Associations.Count).Select(i => new AssociationItemDto { Id = i, Name = c.S.Associations[i - 1] }).ToList(),
                LocaleIso2Code = o.Locale, AgreementHasBeenSigned = o.Agreement,
            };
        });
        api.Put("/Outfitter", c =>
        {
            var o = c.NeedOutfitter();
            var b = c.Body<UpdatePersonalInfoV2Request>();
            if (string.IsNullOrWhiteSpace(b.CompanyName)) throw ApiError.Field("CompanyName", "The company name is required");
            (o.CompanyName, o.ContactName, o.Phone, o.WebSite, o.FoundationYear, o.Why, o.StaffDetails) =
                (b.CompanyName, b.ContactName, b.PhoneNumber ?? o.Phone, b.WebSiteUrl, b.FoundationYear, b.WhyHuntWithUsText, b.StaffMemberDetails);
            if (b.CountryId > 0) o.CountryId = b.CountryId;
            o.TimezoneId = b.TimezoneId ?? o.TimezoneId;
            o.Locale = b.LocaleIso2Code ?? o.Locale;
            if (b.Currency != 0) o.Currency = b.Currency;
            if (b.AssociationIds != null) o.AssociationIds = b.AssociationIds;
            if (b.Photo != null) o.PhotoUrl = b.Photo.ImageUrl ?? b.Photo.OriginalUrl;
            if (b.LandingImage != null) o.LandingImageUrl = b.LandingImage.ImageUrl ?? b.LandingImage.OriginalUrl;
            return null;
        });
        api.Post("/Outfitter/Images", c => { c.NeedOutfitter(); return Upload(c); });

        // #26 #27 (booking emails can't be switched off)
        api.Get("/Outfitter/Notification-Preferences", c =>
        {
            var o = c.NeedOutfitter();
            return new GetNotificationPreferencesResponse
            {
                BookingEmails = o.BookingEmails, BookingEmailsPermanent = true, BookingPushNotifications = o.BookingPush,
                CalendarEmails = o.CalendarEmails, CalendarPushNotifications = o.CalendarPush,
            };
        });
        api.Put("/Outfitter/Notification-Preferences", c =>
        {
            var o = c.NeedOutfitter();
            var b = c.Body<UpdateNotificationPreferencesRequest>();
            (o.BookingPush, o.CalendarEmails, o.CalendarPush) = (b.BookingPushNotifications, b.CalendarEmails, b.CalendarPushNotifications);
            return null;
        });

        // #28 notifications computed from what is stored
        api.Get("/Notifications", c =>
        {
            var u = c.Need();
            var list = new List<NotificationDto>();
            if (c.S.Outfitter(u.OutfitterId) is { } o && u.Roles.Contains(Roles.Outfitter))
            {
                if (!o.LeadsReported && c.S.Chats.Any(ch => ch.OutfitterId == o.Id))
                    list.Add(new NotificationDto { Text = "Please tell us which of your chats led to bookings", Type = NotificationType.ChatLeadReport, Severity = NotificationSeverity.Medium, DetailsUrl = $"{c.Origin}/Outfitter/Chats/Leads/{o.LeadsReportId}" });
                var due = BookingsEndpoints.OutfitterDebts(c.S, o).Count(p => p.EstDate <= Store.Today);
                if (due > 0)
                    list.Add(new NotificationDto { Text = $"You have {due} unpaid commission payment(s)", Type = NotificationType.UnpaidCommission, Severity = NotificationSeverity.High, DetailsUrl = $"{c.Origin}/Outfitter/Outstanding-Balance" });
                var fresh = c.S.Bookings.Count(b => b.State == BookingState.New && c.S.OutfitterOf(c.S.Hunt(b.HuntId)).Id == o.Id);
                if (fresh > 0)
                    list.Add(new NotificationDto { Text = $"{fresh} booking request(s) wait for your answer", Type = NotificationType.BookingStateUpdate, Severity = NotificationSeverity.Medium });
            }
            foreach (var b in c.S.Bookings.Where(b => b.HunterUserId == u.Id && b.Move is { State: Selrerix.Hunt.Domain.Booking.BookingMoveDatesRequestState.Pending, Author: BookingMoveDatesRequestAuthor.Outfitter }))
                list.Add(new NotificationDto { Text = $"The outfitter asks to move booking {b.Id}", Type = NotificationType.BookingStateUpdate, Severity = NotificationSeverity.Medium });
            return new GetNotificationsResponse { Notifications = list, UnreadChatMessages = BookingsEndpoints.MyChats(c, u).Sum(ch => BookingsEndpoints.Unread(ch, BookingsEndpoints.Me(c, u, ch))) };
        });

        // #29 #30 devices
        api.Post("/api/Notifications", c =>
        {
            var b = c.Body<RegistrationRequest>();
            if (string.IsNullOrWhiteSpace(b.DeviceHandle)) throw ApiError.Field("DeviceHandle", "The device handle is required");
            var id = c.S.Devices.FirstOrDefault(d => d.Value.Handle == b.DeviceHandle).Key ?? c.S.PublicId("reg-");
            c.S.Devices[id] = (c.User?.Id, b.DeviceHandle, b.Platform);
            return id;
        });
        api.Delete("/api/Notifications/{id}", c => { c.S.Devices.Remove(c.R("id")); return null; });

        // #105 #106 #107
        api.Get("/api/AppReviews/{type}/{device}", c =>
            c.S.AppReviews.TryGetValue($"{c.R("type")}/{c.R("device")}".ToLowerInvariant(), out var r) ? new GetMobileAppReviewResponse { RequestDate = r.RequestDate, Decision = r.Decision } : null);
        api.Post("/api/AppReviews/{type}/{device}", c =>
        {
            c.S.AppReviews[$"{c.R("type")}/{c.R("device")}".ToLowerInvariant()] = (DateTime.UtcNow, c.Body<SaveMobileAppReviewRequest>().Decision);
            return null;
        });
        api.Get("/Mobile-App/Versions", c =>
        {
            var v = Version.TryParse(c.Header("SELRERIX-MobileAppVersion") ?? "", out var x) ? x : null;
            return new CheckMobileAppVersionResponse
            {
                IsUnsupported = v != null && v < Version.Parse(c.S.AppVersions.Minimum),
                IsOutdated = v != null && v < Version.Parse(c.S.AppVersions.Latest),
            };
        });

        // #61
        api.Get("/Hunter/Friend-Invitation", c =>
        {
            var u = c.Need(Roles.Hunter);
            var friend = c.S.UserById(u.InvitedBy);
            return new GetFriendInvitationDetailsResponse { InvitationId = u.InvitationId, InvitationUrl = $"{c.Origin}/invite/{u.InvitationId}", Friend = friend == null ? null : c.UserDto(friend) };
        });

        // Served files and images (no auth: the app downloads them with a plain client)
        api.Get("/files/{id}/{name}", c => c.S.Files.TryGetValue(c.R("id"), out var f) ? new FileBody(f.Data, f.ContentType) : throw ApiError.NotFound("File"));
        // The name in the path is ignored: every image address answers with the same fixed PNG.
        api.Get("/images/{name}", _ => new FileBody(Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkaPhfDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="), "image/png"));
    }

    static User Register(Store s, string email, string first, string last, string password)
    {
        var u = s.UserByEmail(email);
        if (u != null && u.Confirmed) throw ApiError.Field("Email", "This email is already taken");
        u ??= NewHunter(s, email, first, last, password, false);
        (u.FirstName, u.LastName, u.Password) = (first, last, password);
        return u;
    }

    static User NewHunter(Store s, string email, string first, string last, string password, bool confirmed)
    {
        var u = new User { Id = s.NextId(), Email = email, FirstName = first, LastName = last, Password = password, Confirmed = confirmed, Roles = [Roles.Hunter] };
        s.Users.Add(u);
        return u;
    }

    static JObject TokenClaims(string token)
    {
        var parts = token.Split('.');
        if (parts.Length != 3) return null;
        try
        {
            var p = parts[1].Replace('-', '+').Replace('_', '/');
            return JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(p.PadRight(p.Length + (4 - p.Length % 4) % 4, '='))));
        }
        catch { return null; }
    }

    public static RefreshTokensResponse Issue(Store s, User u)
    {
        var r = new RefreshTokensResponse
        {
            AccessToken = "at." + Store.Secret(), RefreshToken = "rt." + Store.Secret(),
            AccessTokenExpiresOn = DateTime.UtcNow.AddMinutes(AccessTokenMinutes), RefreshTokenExpiresOn = DateTime.UtcNow.AddDays(30),
        };
        s.AccessTokens[r.AccessToken] = new AccessToken { UserId = u.Id, Expires = r.AccessTokenExpiresOn };
        s.RefreshTokens[r.RefreshToken] = (u.Id, r.RefreshTokenExpiresOn);
        return r;
    }

    static LoginResponse SignIn(Ctx c, User u)
    {
        var t = Issue(c.S, u);
        var cookie = Store.Secret();
        c.S.Cookies[cookie] = u.Id;
        c.Http.Response.Cookies.Append(".AspNet.ApplicationCookie", cookie, new CookieOptions { Path = "/", HttpOnly = true });
        return new LoginResponse { Token = t.AccessToken, RefreshToken = t.RefreshToken, AccessTokenExpiresOn = t.AccessTokenExpiresOn, RefreshTokenExpiresOn = t.RefreshTokenExpiresOn, Email = u.Email, Roles = u.Roles.ToList() };
    }

    static GetAccountResponse Account(Ctx c, User u)
    {
        var o = u.Roles.Contains(Roles.Outfitter) ? c.S.Outfitter(u.OutfitterId) : null;
        return new GetAccountResponse
        {
            Email = u.Email, HasPassword = u.Password != null, Roles = u.Roles.ToList(), ShopifyId = Guid.Empty,
            Hunter = u.Roles.Contains(Roles.Hunter) ? new GetAccountResponse.HunterDto { Id = u.Id, FirstName = u.FirstName, LastName = u.LastName, PhotoThumbnailUrl = c.Url(u.PhotoUrl), PhoneNumber = u.Phone } : null,
            Outfitter = o == null ? null : new GetAccountResponse.OutfitterDto { Id = o.Id, CompanyName = o.CompanyName, PhotoThumbnailUrl = c.Url(o.PhotoUrl), PhoneNumber = o.Phone, ChatLeadsNotificationId = o.LeadsReportId },
#pragma warning disable CS0618
            HunterId = u.Roles.Contains(Roles.Hunter) ? u.Id : null, OutfitterId = o?.Id, CompanyName = o?.CompanyName,
            PhotoUrl = c.Url(o?.PhotoUrl ?? u.PhotoUrl), FirstName = u.FirstName, LastName = u.LastName, Phone = u.Phone ?? o?.Phone,
            ChatLeadsNotificationId = o?.LeadsReportId,
#pragma warning restore CS0618
        };
    }

    static UploadFileResponse Upload(Ctx c)
    {
        var file = c.Form?.Files.GetFile("file") ?? c.Form?.Files.FirstOrDefault() ?? throw ApiError.Field("file", "No file was sent");
        using var ms = new MemoryStream();
        file.CopyTo(ms);
        var f = c.S.SaveFile(file.FileName, ms.ToArray());
        var url = $"{c.Origin}/files/{f.Id}/{Uri.EscapeDataString(f.Name)}";
#pragma warning disable CS0618
        return new UploadFileResponse { Name = f.Name, Url = url, OriginalUrl = url, ImageUrl = url, ThumbnailUrl = url, BannerUrl = url, OriginalUri = url, ImageUri = url, ThumbnailUri = url, BannerUri = url };
#pragma warning restore CS0618
    }

    // Absolute URLs and image sets for stored (possibly server-relative) addresses
    public static string Url(this Ctx c, string url) => url != null && url.StartsWith('/') ? c.Origin + url : url;
    public static ImageDto Img(this Ctx c, string url) => url == null ? null : new ImageDto
    {
        OriginalUrl = c.Url(url), ImageUrl = c.Url(url), ThumbnailUrl = c.Url(url), BannerUrl = c.Url(url),
        OriginalUri = c.Url(url), ImageUri = c.Url(url), ThumbnailUri = c.Url(url), BannerUri = c.Url(url),
    };
    public static ImageV2Dto ImgV2(this Ctx c, string url) => url == null ? null : new ImageV2Dto { OriginalUrl = c.Url(url), ImageUrl = c.Url(url), ThumbnailUrl = c.Url(url), BannerUrl = c.Url(url) };
    public static UserDto UserDto(this Ctx c, User u) => new() { Name = u.Name, FirstName = u.FirstName, LastName = u.LastName, PhotoUrl = c.Url(u.PhotoUrl) };
}
