/*
 * Edits the signed-in user's profile, and the fields and save path depend on the role. Outfitters
 * edit company, contact, pitch and staff texts; hunters edit name, phone, country and birth date.
 * Initialize reads the role, then loads country suggestions and the matching profile into the
 * input models. Choosing an avatar only stages a local file and a preview path. Save copies the
 * inputs back into the loaded profile object, uploads any staged photo through UploadPhoto, sends
 * the update and closes the page. Outfitter is checked before hunter at every step, so a user
 * holding both roles is handled as an outfitter throughout.
 */
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Infrastructure;
using Selrerix.ExternalTypeExtensions;
using MvvmCross.ViewModels;
using System.IO;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.Hunters.Hunter;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using GetPersonalInfoResponse = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;
using GetPersonalInfoV2Response = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Response;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class EditProfileViewModel : PageViewModel
{
    /// <summary>
    /// Holds the hunter profile exactly as the service returned it; Save edits this object and
    /// sends it back.
    /// </summary>
    private GetPersonalInfoResponse _hunterProfile;
    private GetPersonalInfoV2Response _outfitterProfile;
    /// <summary>
    /// SelectAvatar sets this field. A non-null value is a picked image that Save still has to
    /// upload.
    /// </summary>
    private NamedFile _newAvatarFile;
    private readonly IAccountService _accountService;
    private readonly IAutoCompleteService _autoCompleteService;
    /// <summary>
    /// Holds either the server photo URL from the loaded profile or the local path of a newly
    /// picked file.
    /// </summary>
    private string _avatarUrl;
    private DateTime? _dateOfBirth;
    /// <summary>
    /// Set once in Initialize. It is true whenever the user holds the outfitter role, even if they
    /// also hold the hunter role.
    /// </summary>
    private bool _outfitterUserRole;
    /// <summary>
    /// Created lazily on the first read of FinishEditInteraction.
    /// </summary>
    private MvxInteraction _finishEditInteraction;

    public EditProfileViewModel(IAccountService accountService,
        IAutoCompleteService autoCompleteService)
    {
        _accountService = accountService;
        _autoCompleteService = autoCompleteService;

        FirstName = new InputViewModel();
        LastName = new InputViewModel();
        PhoneNumber = new InputViewModel();
        Country = new AutoCompleteViewModel<string>(false);
        CompanyName = new InputViewModel();
        ContactName = new InputViewModel();
        WhyHuntWithUs = new InputViewModel();
        StuffDetails = new InputViewModel();

        ShowImageViewerCommand = CreateAsyncCommand(nameof(ShowImageViewerCommand), ShowImageViewer);
        SelectAvatarCommand = CreateAsyncCommand(nameof(SelectAvatarCommand), SelectAvatar);
        SelectDateOfBirthCommand = CreateAsyncCommand(nameof(SelectDateOfBirthCommand), SelectDateOfBirth);
        SaveCommand = CreateLongOperationCommand(nameof(SaveCommand), Save, "Saving...");
        CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
    }

    public string AvatarUrl
    {
        get => _avatarUrl;
        private set => SetProperty(ref _avatarUrl, value);
    }

    public InputViewModel FirstName { get; private set; }

    public InputViewModel LastName { get; private set; }

    public InputViewModel PhoneNumber { get; private set; }

    public AutoCompleteViewModel<string> Country { get; private set; }

    public DateTime? DateOfBirth
    {
        get => _dateOfBirth;
        set => SetProperty(ref _dateOfBirth, value);
    }

    public InputViewModel CompanyName { get; private set; }

    public InputViewModel ContactName { get; private set; }

    public InputViewModel WhyHuntWithUs { get; private set; }

    public InputViewModel StuffDetails { get; private set; }

    public bool OutfitterUserRole
    {
        get => _outfitterUserRole;
        private set => SetProperty(ref _outfitterUserRole, value);
    }

    /// <summary>
    /// Every read returns the same instance, so a view that subscribes once receives each Raise
    /// from Save.
    /// </summary>
    public IMvxInteraction FinishEditInteraction => _finishEditInteraction ??= new MvxInteraction();

    public override Task Initialize()
    {
        // The role is read synchronously before the loads start, so SelectAvatar can rely on the
        // flag.
        UpdateUserRole();

        // Each load runs guarded, so a failed country list does not stop the profile fields from
        // loading.
        ExceptionGuardedCall(UpdateCountryAutocomplete);
        ExceptionGuardedCall(UpdateUserInfo);

        return base.Initialize();
    }

    public IMvxAsyncCommand ShowImageViewerCommand { get; private set; }
    private async Task ShowImageViewer()
    {
        if (_avatarUrl.IsEmpty())
            return;

        // Opens a gallery with a single item at index 0. After a new pick, the URL may be a local
        // file path.
        var mediaGalleryRequest = new MediaGalleryViewRequest(new List<string> { _avatarUrl }, 0);
        await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
    }

    public IMvxAsyncCommand SelectAvatarCommand { get; private set; }
    private async Task SelectAvatar()
    {
        // The bool in each tuple is set to true only for the removal entry.
        var selectItems = new List<Tuple<string, bool>>();
        selectItems.Add(new Tuple<string, bool>("Take photo", false));
        selectItems.Add(new Tuple<string, bool>("Open gallery", false));
        // Removing the photo is offered only to hunters with an existing avatar; that option is
        // the third entry, index 2.
        if (!_avatarUrl.IsEmpty() && !_outfitterUserRole)
            selectItems.Add(new Tuple<string, bool>("Remove photo", true));

        // The result is null when the user dismisses the list, which leaves the staged avatar
        // unchanged.
        var selectedIndex = await UserInteraction.ShowMultipleItems("Select image", null, selectItems);
        if (selectedIndex != null)
        {
            NamedFile photo = null;

            // Both pick branches return early on cancel, so a cancelled camera or gallery keeps
            // the previous choice.
            if (selectedIndex == 0)
            {
                photo = await UserInteraction.TakePhoto();
                if (photo == null)
                    return;
            }
            else if (selectedIndex == 1)
            {
                photo = await UserInteraction.SelectImage();
                if (photo == null)
                    return;
            }
            else if (selectedIndex == 3)
            {
                photo = null;
            }

            // A null file with a cleared AvatarUrl is how Save recognises that a hunter removed
            // the photo.
            _newAvatarFile = photo;
            // A picked file shows at once through its local path, before any upload.
            AvatarUrl = photo?.FilePath;
        }
    }

    public IMvxAsyncCommand SelectDateOfBirthCommand { get; private set; }
    private async Task SelectDateOfBirth()
    {
        // When no date is set, the picker opens on 1 January 1990; cancelling leaves the current
        // value unchanged.
        var newDate = await UserInteraction.SelectDate("Select date", _dateOfBirth ?? new DateTime(1990, 1, 1));
        if (newDate.HasValue)
            DateOfBirth = newDate;
    }

    public IMvxAsyncCommand SaveCommand { get; private set; }
    private async Task Save()
    {
        // Raised first so the view can finish any pending edit before the field texts are read.
        _finishEditInteraction.Raise();

        // Outfitter role takes precedence over hunter; the matching profile must have loaded or
        // the error branch runs.
        if (AccountService.CurrentUserRoles.ContainsOutfitterRole()
            && _outfitterProfile != null)
        {
            // This is the same object loaded earlier, so its fields change even if the update call
            // fails.
            var updatedProfile = _outfitterProfile;
            updatedProfile.CompanyName = CompanyName.Text;
            updatedProfile.ContactName = ContactName.Text;
            updatedProfile.WhyHuntWithUsText = WhyHuntWithUs.Text;
            updatedProfile.StaffMemberDetails = StuffDetails.Text;
            // Outfitters keep the uploaded image as is. With no staged file, the stored photo is
            // kept, because this branch has no removal path.
            updatedProfile.Photo = _newAvatarFile != null
                ? await UploadPhoto(_newAvatarFile)
                : _outfitterProfile.Photo;

            // If the update throws, Close is not reached and the page stays open with the edits.
            await _accountService.UpdateOutfitterProfile(updatedProfile);

            await Close();
        }
        else if (AccountService.CurrentUserRoles.ContainsHunterRole()
            && _hunterProfile != null)
        {
            var updatedProfile = _hunterProfile;
            updatedProfile.FirstName = FirstName.Text;
            updatedProfile.LastName = LastName.Text;
            updatedProfile.Phone = PhoneNumber.Text;
            updatedProfile.CountryName = Country.Text;
            updatedProfile.DateOfBirth = DateOfBirth;
            // A new file is uploaded and converted; otherwise a previously present photo URL with
            // an empty avatar means the user removed it, so the photo is cleared, and anything
            // else keeps the stored photo.
            updatedProfile.Photo = _newAvatarFile != null
                ? (await UploadPhoto(_newAvatarFile))?.ConvertToV1()
                : !_hunterProfile.PhotoUrl.IsEmpty() && _avatarUrl.IsEmpty()
                    ? null
                    : _hunterProfile.Photo;

            // Worked case: a hunter whose profile has a photo picks "Remove photo". Index 2
            // matches no branch in SelectAvatar, so the initial null photo is staged and AvatarUrl
            // clears, and Photo is sent as null.
            await _accountService.UpdateHunterProfile(updatedProfile);

            await Close();
        }
        else
        {
            // Also reached when the user holds neither role.
            UserInteraction.ShowError("Something went wrong. Try reopen the page and save your changes again.");
        }
    }

    public IMvxAsyncCommand CloseCommand { get; private set; }
    private async Task Close()
    {
        await NavigationService.Close(this);
    }

    private void UpdateUserRole()
    {
        OutfitterUserRole = AccountService.CurrentUserRoles.ContainsOutfitterRole();
    }

    private async Task UpdateCountryAutocomplete()
    {
        // Cached data is tried first, and a null result triggers one reload. If the reload is also
        // null, the country list receives null.
        var autoCompleteData = await _autoCompleteService.GetAutoCompleteData();
        if (autoCompleteData == null)
            autoCompleteData = await _autoCompleteService.ReloadAutoCompleteData();

        Country.UpdateAutoCompleteItems(autoCompleteData?.Destinations);
    }

    private async Task UpdateUserInfo()
    {
        // Uses the same role order as Save, so Save edits the same profile that was loaded here.
        if (AccountService.CurrentUserRoles.ContainsOutfitterRole())
        {
            _outfitterProfile = await _accountService.GetOutfitterProfile();

            // A failed profile request leaves the profile null, so Save will show the error
            // message instead of saving.
            AvatarUrl = _outfitterProfile.Photo?.ImageUrl;
            CompanyName.Text = _outfitterProfile.CompanyName;
            ContactName.Text = _outfitterProfile.ContactName;
            WhyHuntWithUs.Text = _outfitterProfile.WhyHuntWithUsText;
            StuffDetails.Text = _outfitterProfile.StaffMemberDetails;
        }
        else if (AccountService.CurrentUserRoles.ContainsHunterRole())
        {
            _hunterProfile = await _accountService.GetHunterProfile();

            // Hunters keep a separate PhotoUrl, which Save compares with AvatarUrl to detect a
            // removed photo.
            AvatarUrl = _hunterProfile.PhotoUrl;
            FirstName.Text = _hunterProfile.FirstName;
            LastName.Text = _hunterProfile.LastName;
            PhoneNumber.Text = _hunterProfile.Phone;
            Country.Text = _hunterProfile.CountryName;
            DateOfBirth = _hunterProfile.DateOfBirth;
        }
    }

    /// <summary>
    /// The stream stays open until the upload call completes and is disposed when the method
    /// returns.
    /// </summary>
    private async Task<ImageV2Dto> UploadPhoto(NamedFile pickedFile)
    {
        using Stream fileStream = await pickedFile.OpenRead();

        // Outfitter and hunter photos are uploaded through separate service calls, chosen with the
        // same role order used elsewhere.
        var uploadedPhoto = AccountService.CurrentUserRoles.ContainsOutfitterRole()
            ? await _accountService.UploadOutfitterPhoto(pickedFile.Name, fileStream)
            : await _accountService.UploadHunterPhoto(pickedFile.Name, fileStream);

        // Copies the four URLs into a new ImageV2Dto so both Save branches start from one shape;
        // the hunter branch then converts it with ConvertToV1.
        return new ImageV2Dto
        {
            OriginalUrl = uploadedPhoto.OriginalUrl,
            ImageUrl = uploadedPhoto.ImageUrl,
            ThumbnailUrl = uploadedPhoto.ThumbnailUrl,
            BannerUrl = uploadedPhoto.BannerUrl
        };
    }
}
