/*
 * Holds display data for an account: name, email, a role label and photo URL. These are filled
 * from an account response or set later through public setters.
 */
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Mobile.Extensions;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.Security.Principal;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class UserViewModel : MvxViewModel
{
    private string? _name;
    private string? _email;
    private string? _role;
    private string? _photoUrl;

    /// <summary>
    /// Leaves every property null until it is assigned.
    /// </summary>
    public UserViewModel() { }

    public UserViewModel(GetAccountResponse user)
    {
        Name = user.GetUserFullName();
        Email = user.Email;
        // Roles are humanized and joined with " / ", so two roles read as one line such as "A /
        // B"; an empty role list gives an empty string.
        Role = string.Join(" / ", user.Roles.Select(x => x.Humanize()));
        PhotoUrl = user.PhotoUrl;
    }

    public string? Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public string? Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public string? Role
    {
        get => _role;
        set => SetProperty(ref _role, value);
    }

    public string? PhotoUrl
    {
        get => _photoUrl;
        set => SetProperty(ref _photoUrl, value);
    }
}
