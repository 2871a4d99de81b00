/*
 * Account contract covering the current user and roles, reading and updating profiles and
 * uploading photos for hunters and outfitters, outfitter notification preferences, registration,
 * email changes and password resets confirmed by pin, password change and setup, the friend
 * invitation, and account deletion. Type aliases in the using list choose between same-named
 * response and request types that exist in both the Hunters and Outfitters command namespaces.
 */
using Selrerix.Hunt.Models;
using System.IO;
using System.Threading.Tasks;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.Hunters.Hunter;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Security.User;
using GetPersonalInfoResponse = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;
using GetPersonalInfoV2Response = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Response;
using GetNotificationPreferencesResponse = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesResponse;
using UpdateNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.UpdateNotificationPreferencesRequest;

namespace Selrerix.Hunt.Services;

/// <summary>
/// The aliases above pick the Hunter namespace for GetPersonalInfoResponse and the Outfitter
/// namespace for GetPersonalInfoV2Response and the notification preference types.
/// </summary>
public interface IAccountService
{
    /// <summary>
    /// Read synchronously, whereas ReloadCurrentUser returns a GetAccountResponse through a Task.
    /// </summary>
    GetAccountResponse CurrentUser { get; }
    string[] CurrentUserRoles { get; }

    Task Initialize();
    
    Task<GetAccountResponse> ReloadCurrentUser();

    Task<GetPersonalInfoResponse> GetHunterProfile();
    
    Task UpdateHunterProfile(GetPersonalInfoResponse updatedProfile);
    
    Task<UploadFileResponse> UploadHunterPhoto(string fileName, Stream fileStream);
    
    Task<GetPersonalInfoV2Response> GetOutfitterProfile();
    
    Task UpdateOutfitterProfile(GetPersonalInfoV2Response updatedProfile);
    
    Task<UploadFileResponse> UploadOutfitterPhoto(string fileName, Stream fileStream);
    
    Task<GetNotificationPreferencesResponse> GetOutfitterNotificationPreferences();
    
    Task UpdateOutfitterNotificationPreferences(UpdateNotificationPreferencesRequest request);
    
    /// <summary>
    /// RegisterHunter reports a bool result, while RegisterOutfitter returns a plain Task.
    /// </summary>
    Task<bool> RegisterHunter(HunterRegistrationInfo info);
    
    Task RegisterOutfitter(OutfitterRegistrationInfo info);
    
    Task ConfirmEmail(string email, string pin);
    
    Task InitChangeEmail(string newEmail);

    /// <summary>
    /// newEmail has the same meaning as the parameter of InitChangeEmail; the pincode is added.
    /// </summary>
    Task ConfirmChangeEmail(string newEmail, string pincode);
    
    Task ChangePassword(string currentPassword, string newPassword);
    
    Task InitResetPassword(string email);
    
    /// <summary>
    /// The string result fits the token parameter of ResetPassword.
    /// </summary>
    Task<string> ConfirmResetPassword(string email, string pin);
    
    Task ResetPassword(string email, string token, string newPassword);
    
    Task SetupPassword(string password);
    
    Task<GetFriendInvitationDetailsResponse> GetFriendInvitation();

    Task<bool> DeleteAccount(string email);
}
