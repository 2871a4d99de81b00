/*
 * Drives a confirmation page whose texts depend on which operation just succeeded. Prepare stores
 * the type through its property and picks the icon key, title, description and close-button label
 * from a switch on that type. The registration cases insert the person's name from the request
 * into the description. CloseCommand closes the page through the navigation service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Selrerix.Hunt.Models;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class SuccessViewModel : PageViewModel<SuccessViewRequest>
{
    private string? _icon;
    private string? _title;
    private string? _description;
    private string? _actionTitle;
    private bool _actionVisible;
    private string? _closeTitle;
    private SuccessViewType _type;

    public SuccessViewModel()
    {
        ActionCommand = CreateAsyncCommand(nameof(ActionCommand), Action);
        CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
    }

    public string? Icon
    {
        get => _icon;
        private set => SetProperty(ref _icon, value);
    }

    public string? Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public string? Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }

    public string? ActionTitle
    {
        get => _actionTitle;
        private set => SetProperty(ref _actionTitle, value);
    }

    public bool ActionVisible
    {
        get => _actionVisible;
        private set => SetProperty(ref _actionVisible, value);
    }

    public string? CloseTitle
    {
        get => _closeTitle;
        private set => SetProperty(ref _closeTitle, value);
    }

    public SuccessViewType Type
    {
        get => _type;
        private set => SetProperty(ref _type, value);
    }

    internal string? BookingId { get; private set; }

    public override void Prepare(SuccessViewRequest parameter)
    {
        base.Prepare(parameter);
        // Type goes through its setter and raises change notification; the texts below are written
        // to backing fields directly, so they raise none.
        Type = parameter.Type;

        // A type with no case here leaves the icon, title, description and close label at their
        // previous values, which are null on a fresh instance.
        switch (parameter.Type)
        {
            // Both registration cases interpolate RegistrationPersonName; a null name becomes an
            // empty string, leaving a gap after "Dear".
            case SuccessViewType.HunterRegistration:
                _icon = "SuccessIcon";
                _title = $"Registration completed!";
                _description = $"Dear {parameter.RegistrationPersonName}, welcome to TorroTix! Log into your account to chat with outfitters and find your next dream hunt.";
                _closeTitle = "Go back to login";
                break;
            case SuccessViewType.OutfitterRegistration:
                _icon = "SuccessIcon";
                _title = $"Your application is received!";
                _description = $"Dear {parameter.RegistrationPersonName}, thank you for your registration request, we are looking forward partnering with you! Our support team will get in touch soon to finalize the registration.";
                _closeTitle = "Ok, thanks";
                break;

            // ResetPassword and ChangePassword share the same title and description and differ
            // only in the close label naming where the user goes back to.
            case SuccessViewType.ResetPassword:
                _icon = "SuccessIcon";
                _title = $"Success!";
                _description = $"You have successfully changed your password.";
                _closeTitle = "Go back to login";
                break;

            case SuccessViewType.ChangePassword:
                _icon = "SuccessIcon";
                _title = $"Success!";
                _description = $"You have successfully changed your password.";
                _closeTitle = "Go back to settings";
                break;

            // The description tells the user a new login with the new email is needed; this page
            // itself does not sign anyone out.
            case SuccessViewType.ChangeEmail:
                _icon = "SuccessIcon";
                _title = $"Success!";
                _description = $"You have successfully changed your email. You have to log in again with your new email to get access to your profile.";
                _closeTitle = "Go back to settings";
                break;
        }
    }

    public IMvxCommand ActionCommand { get; private set; }
    private Task Action()
    {
        return Task.CompletedTask;
    }

    public IMvxCommand CloseCommand { get; private set; }
    /// <summary>
    /// Only closes this page; where the user lands afterwards depends on the navigation stack, not
    /// on the close label.
    /// </summary>
    private async Task Close()
    {
        await NavigationService.Close(this);
    }
}
