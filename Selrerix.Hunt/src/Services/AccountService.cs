/*
 * Wraps the account endpoints of the web API and keeps the signed-in user cached in the settings
 * service. Login and logout events, delivered on the main thread, call ReloadCurrentUser. It
 * stores the account and its roles, points the logger's user context at that account, and
 * publishes UserUpdatedEvent. Profile updates and SetupPassword start the same reload without
 * awaiting it. Initialize only copies the already cached user into the logger. Signups publish
 * SignupEvent, while an email change or account deletion resets authentication once the server
 * call succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.Hunters.Hunter;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Associations;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;
using GetPersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoRequest;
using GetPersonalInfoResponse = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;
using UpdatePersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.UpdatePersonalInfoRequest;
using GetPersonalInfoV2Request = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Request;
using GetPersonalInfoV2Response = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Response;
using GetNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesRequest;
using GetNotificationPreferencesResponse = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesResponse;
using UpdateNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.UpdateNotificationPreferencesRequest;

namespace Selrerix.Hunt.Services;

/// <summary>
/// Wraps the account endpoints of the web API and keeps the cached current user, its roles and the
/// logger's user context in line with the authentication state.
/// </summary>
public class AccountService : IAccountService
{
    private readonly IAuthenticationService _authenticationService;
    private readonly ISettingsService _settingsService;
    private readonly IWebApiService _webApiService;
    private readonly IMvxMessenger _messenger;
    private readonly ILoggerConfigService _loggerConfigService;
    private readonly ILogger _logger;
    /// <summary>
    /// These tokens are never read after assignment. Keeping them in fields keeps the login and
    /// logout subscriptions alive for as long as the service lives.
    /// </summary>
    private readonly MvxSubscriptionToken _loggedInEventToken;
    private readonly MvxSubscriptionToken _loggedOutEventToken;

    public AccountService(IAuthenticationService authenticationService, ISettingsService settingsService,
        IWebApiService webApiService, IMvxMessenger messenger, ILoggerConfigService loggerConfigService, ILogger<AccountService> logger)
    {
        _authenticationService = authenticationService;
        _settingsService = settingsService;
        _webApiService = webApiService;
        _messenger = messenger;
        _loggerConfigService = loggerConfigService;
        _logger = logger;

        // Unlike the notifications service, reloads here start on the main thread after login and
        // logout.
        _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
        _loggedOutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
    }

    /// <summary>
    /// Reads straight through to the settings service with no local copy. The value is whatever
    /// ReloadCurrentUser last stored, or what an earlier session left cached.
    /// </summary>
    public GetAccountResponse CurrentUser => _settingsService.CurrentUser;
    /// <summary>
    /// A snapshot array made by ToArray during the last reload, so later changes to the account's
    /// Roles collection do not show here.
    /// </summary>
    public string[] CurrentUserRoles => _settingsService.CurrentUserRoles;

    public Task Initialize()
    {
        // Copies the user cached from a previous session into the logger before any reload has
        // run.
        UpdateLoggerUser();

        return Task.CompletedTask;
    }

    public async Task<GetAccountResponse> ReloadCurrentUser()
    {
        // Logged out means the cached user is set to null, and the roles then follow as null too.
        var account = _settingsService.CurrentUser = _authenticationService.IsLoggedIn
            ? await _webApiService.GetAccount()
            : null;
        // Worked cases: an account whose Roles holds "Hunter" gives the array ["Hunter"]. An
        // account with null Roles gives null, and so does a null account.
        _settingsService.CurrentUserRoles = account?.Roles?.ToArray();

        // Must come after the cache is assigned, because UpdateLoggerUser reads CurrentUser from
        // the settings service.
        UpdateLoggerUser();
        // Published for null as well, so listeners learn about logout.
        _messenger.Publish(new UserUpdatedEvent(this, account));

        return account;
    }

    public async Task<GetPersonalInfoResponse> GetHunterProfile()
    {
        var request = new GetPersonalInfoRequest();
        // The server response is returned unchanged, and any exception from the call reaches the
        // caller.
        var response = await _webApiService.GetHunterPersonalInfo(request);

        return response;
    }

    public async Task UpdateHunterProfile(GetPersonalInfoResponse updatedProfile)
    {
        // The hunter request takes the country as its name (CountryName), whereas the outfitter
        // update sends a country Id.
        var request = new UpdatePersonalInfoRequest
        {
            FirstName = updatedProfile.FirstName,
            LastName = updatedProfile.LastName,
            Phone = updatedProfile.Phone,
            Country = updatedProfile.CountryName,
            DateOfBirth = updatedProfile.DateOfBirth,
            TimezoneId = updatedProfile.TimezoneId,
            Photo = updatedProfile.Photo
        };

        await _webApiService.UpdateHunterPersonalInfo(request);

        // Runs without being awaited, so the returned task can finish before the cached user shows
        // the new profile.
        AfterProfileUpdated();
    }

    public async Task<UploadFileResponse> UploadHunterPhoto(string fileName, Stream fileStream)
    {
        var request = new UploadFileRequest
        {
            FileName = fileName,
            FileStream = fileStream
        };
        // This method does not dispose the stream; it passes it on inside the request as given.
        var response = await _webApiService.UploadHunterPhoto(request);

        return response;
    }

    public async Task<GetPersonalInfoV2Response> GetOutfitterProfile()
    {
        var request = new GetPersonalInfoV2Request();
        var response = await _webApiService.GetOutfitterPersonalInfo(request);

        return response;
    }

    public async Task UpdateOutfitterProfile(GetPersonalInfoV2Response updatedProfile)
    {
        // Country is dereferenced without a null check, so a profile with no Country throws before
        // any request is sent. A null FoundationYear is sent as 0. Associations with Ids 3 and 7
        // become [3, 7], and null Associations give null AssociationIds.
        var request = new UpdatePersonalInfoV2Request
        {
            CompanyName = updatedProfile.CompanyName,
            ContactName = updatedProfile.ContactName,
            CountryId = updatedProfile.Country.Id,
            TimezoneId = updatedProfile.TimezoneId,
            PhoneNumber = updatedProfile.PhoneNumber,
            WebSiteUrl = updatedProfile.WebSiteUrl,
            FoundationYear = updatedProfile.FoundationYear ?? 0,
            WhyHuntWithUsText = updatedProfile.WhyHuntWithUsText,
            StaffMemberDetails = updatedProfile.StaffMemberDetails,
            Photo = updatedProfile.Photo,
            Currency = updatedProfile.Currency,
            AssociationIds = updatedProfile.Associations?.Select(x => x.Id).ToList(),
            LocaleIso2Code = updatedProfile.LocaleIso2Code,
        };

        await _webApiService.UpdateOutfitterPersonalInfo(request);

        // Starts the same background reload as the hunter update, so the cached user can still
        // hold the old profile when this task completes.
        AfterProfileUpdated();
    }

    public async Task<UploadFileResponse> UploadOutfitterPhoto(string fileName, Stream fileStream)
    {
        var request = new UploadFileRequest
        {
            FileName = fileName,
            FileStream = fileStream
        };
        // Same shape as the hunter upload; only the endpoint differs.
        var response = await _webApiService.UploadOutfitterPhoto(request);

        return response;
    }

    public async Task<GetNotificationPreferencesResponse> GetOutfitterNotificationPreferences()
    {
        var request = new GetNotificationPreferencesRequest();

        var response = await _webApiService.GetOutfitterNotificationPreferences(request);

        return response;
    }

    /// <summary>
    /// The caller builds the request, and it is forwarded without changes. No reload or event
    /// follows.
    /// </summary>
    public async Task UpdateOutfitterNotificationPreferences(UpdateNotificationPreferencesRequest request)
    {
        await _webApiService.UpdateOutfitterNotificationPreferences(request);
    }

    public async Task<bool> RegisterHunter(HunterRegistrationInfo info)
    {
        // True tells the caller the user has to confirm their email before signing in.
        bool isConfirmEmailRequired;

        if (info.EmailRegistration)
        {
            // An email-only signup sends no password, and confirmation is always required.
            var request = new Commands.Hunters.CreateHunterRequest
            {
                Email = info.Email,
                FirstName = info.FirstName,
                LastName = info.LastName
            };

            await _webApiService.CreateHunter(request);

            isConfirmEmailRequired = true;
        }
        else
        {
            // TimezoneOffset is the device's current UTC offset in minutes. For example, UTC+02:00
            // gives 120 and UTC-05:30 gives -330.
            var request = new HunterRegistrationRequest
            {
                Email = info.Email,
                FirstName = info.FirstName,
                LastName = info.LastName,
                Password = info.Password,
                TimezoneOffset = (int) DateTimeOffset.Now.Offset.TotalMinutes
            };

            var response = await _webApiService.RegisterHunter(request);

            // With a password signup, the server's response decides whether email confirmation is
            // needed.
            isConfirmEmailRequired = response.ConfirmEmail;
        }

        // Reached only when the server call did not throw.
        _messenger.Publish(new SignupEvent(this, UserRole.Hunter));

        return isConfirmEmailRequired;
    }

    public async Task RegisterOutfitter(OutfitterRegistrationInfo info)
    {
        // Uses the same minute offset as hunter signup. Unlike RegisterHunter, no confirmation
        // flag comes back to the caller.
        var request = new NewOutfitterRequest
        {
            Email = info.Email,
            CompanyName = info.CompanyName,
            ContactPerson = info.ContactPerson,
            WebSite = info.WebSite,
            Comment = info.Comment,
            TimezoneOffset = (int) DateTimeOffset.Now.Offset.TotalMinutes
        };

        await _webApiService.RegisterOutfitter(request);

        // Published only after the server call returns without throwing.
        _messenger.Publish(new SignupEvent(this, UserRole.Outfitter));
    }

    public async Task ConfirmEmail(string email, string pin)
    {
        var request = new ConfirmEmailRequest
        {
            Email = email,
            Pin = pin
        };

        // No reload or event follows, so the cached user is not refreshed here.
        await _webApiService.ConfirmEmail(request);
    }

    public async Task InitChangeEmail(string newEmail)
    {
        var request = new SendChangeEmailTokenRequest
        {
            NewEmail = newEmail
        };

        await _webApiService.InitChangeEmail(request);
    }

    public async Task ConfirmChangeEmail(string newEmail, string pincode)
    {
        var request = new ChangeEmailRequest
        {
            NewEmail = newEmail,
            Token = pincode
        };

        // The pin the user entered is sent as the request's Token.
        await _webApiService.ConfirmChangeEmail(request);
        // Authentication is reset once the server has accepted the new email; if that call throws,
        // the email event is not published.
        await _authenticationService.ResetAuthentication();

        _messenger.Publish(new UserEmailUpdatedEvent(this, newEmail));
    }

    public async Task ChangePassword(string currentPassword, string newPassword)
    {
        var request = new ChangePasswordRequest {CurrentPassword = currentPassword, NewPassword = newPassword};

        // Neither the session nor the cached user is touched after a password change.
        await _webApiService.ChangePassword(request);
    }

    /// <summary>
    /// This is the first of three reset steps. Next comes ConfirmResetPassword with the same email
    /// and the received pin, which yields a token, and then ResetPassword.
    /// </summary>
    public async Task InitResetPassword(string email)
    {
        var request = new InitResetPasswordRequest {Email = email};

        await _webApiService.InitResetPassword(request);
    }

    public async Task<string> ConfirmResetPassword(string email, string pin)
    {
        var request = new ValidatePasswordResetPinRequest {Email = email, Pin = pin};

        var response = await _webApiService.ConfirmResetPassword(request);

        // The token returned here is what ResetPassword expects together with the same email.
        return response.Token;
    }

    public async Task ResetPassword(string email, string token, string newPassword)
    {
        var request = new ResetPasswordRequest {Email = email, Token = token, Password = newPassword};

        // The token from ConfirmResetPassword goes in unchanged with the new password. No reload
        // follows.
        await _webApiService.ResetPassword(request);
    }

    public async Task SetupPassword(string password)
    {
        var request = new SetPasswordRequest {Password = password};

        await _webApiService.SetPassword(request);

        // The user is reloaded after a password is set, unlike after ChangePassword or
        // ResetPassword.
        AfterPasswordUpdated();
    }

    public async Task<GetFriendInvitationDetailsResponse> GetFriendInvitation()
    {
        var request = new GetFriendInvitationDetailsRequest();

        var response = await _webApiService.GetFriendInvitation(request);

        return response;
    }

    public async Task<bool> DeleteAccount(string email)
    {
        // Returns false without calling the server when nobody is signed in.
        if (!_authenticationService.IsLoggedIn)
        {
            return false;
        }

        // The email sent is the caller's argument, not CurrentUser.Email.
        var request = new DeleteAccountRequest {Email = email};

        await _webApiService.DeleteAccount(request);
        // Only runs when the server-side deletion succeeded; any exception reaches the caller with
        // the session still active.
        await _authenticationService.ResetAuthentication();

        return true;
    }

    /// <summary>
    /// Reads CurrentUser through the settings service on every call, so it reflects the most
    /// recently stored account.
    /// </summary>
    private void UpdateLoggerUser()
    {
        // Covers both logout and a device where nobody has signed in yet.
        if (CurrentUser is null)
        {
            _loggerConfigService.ClearUser();
        }
        else
        {
            // The email doubles as the logger's user id.
            var id = CurrentUser.Email;
            // A missing first or last name still gives a string, since null concatenates as empty.
            var username = CurrentUser.FirstName + " " + CurrentUser.LastName;
            // Sent as the email and also used as the id above, so both fields carry the same
            // value.
            var email = CurrentUser.Email;
            // Either tag value can be null when the account lacks a company name or phone, because
            // the initializer stores null values as given.
            var tags = new Dictionary<string, string>
            {
                {"CompanyName", CurrentUser.CompanyName},
                {"Phone", CurrentUser.Phone}
            };

            _loggerConfigService.SetUser(id, username, email, tags);
        }
    }

    /// <summary>
    /// Does not await the reload. It differs from AfterPasswordUpdated only in the trace message.
    /// </summary>
    private void AfterProfileUpdated()
    {
        ReloadCurrentUser().HandleException( ex => _logger.LogTrace( ex, "Can't reload user after profile updated" ) );
    }

    private void AfterPasswordUpdated()
    {
        ReloadCurrentUser().HandleException( ex => _logger.LogTrace( ex, "Can't reload user after password updated" ) );
    }

    /// <summary>
    /// ReloadCurrentUser checks IsLoggedIn itself, so the login and logout handlers can share the
    /// same call.
    /// </summary>
    private void OnUserLoggedIn( LoggedInEvent e )
    {
        ReloadCurrentUser().HandleException( ex => _logger.LogTrace( ex, "Can't reload user from auth action" ) );
    }

    private void OnUserLoggedOut( LoggedOutEvent e )
    {
        // By the time this runs, IsLoggedIn is expected to be false, so the reload clears the
        // cached user, clears its roles and clears the logger user.
        ReloadCurrentUser().HandleException( ex => _logger.LogTrace( ex, "Can't reload user from auth action" ) );
    }
}
