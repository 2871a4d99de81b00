/*
 * Drives the coupons and gift cards page. It loads the hunter's vouchers through the vouchers
 * service, turns them into item view models and keeps the VouchersPanel state in step with
 * reloading, refreshing, empty and error states. Data arrives by three paths: a cache-only read on
 * Initialize, a revalidating refresh on view appearing, app activation or the refresh command, and
 * a server load from the reload command. Messenger events about reload state and updated data
 * re-read the cache. The page also offers gift card merging, hunt search navigation and referral
 * link sharing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.Vouchers;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.CouponsViewModels;

public class CouponsViewModel : PageViewModel
{
    /// <summary>
    /// Stays null until the first successful fetch in ShareReferralLink, after which later shares
    /// reuse it without another service call.
    /// </summary>
    private GetFriendInvitationDetailsResponse _invitation;
    private readonly IVouchersService _vouchersService;
    /// <summary>
    /// Holding the tokens keeps the messenger subscriptions alive, and it lets ViewDestroy dispose
    /// them.
    /// </summary>
    private readonly MvxSubscriptionToken _vouchersReloadEventToken;
    private readonly MvxSubscriptionToken _vouchersUpdatedEventToken;
    private int _vouchersCount;
    private bool _combineGiftCardsVisible;
    
    public MvxObservableCollection<VoucherItemViewModel> Vouchers { get; } = new();
    
    public DataStateViewModel VouchersPanel { get; } = new();

    public CouponsViewModel(IVouchersService vouchersService)
    {
        _vouchersService = vouchersService;
        ShowSearchHuntsCommand = CreateAsyncCommand(nameof(ShowSearchHuntsCommand), ShowSearchHunts);
        CombineGiftCardsCommand = CreateLongOperationCommand(nameof(CombineGiftCardsCommand), CombineGiftCards, "Please wait...");
        ShareReferralLinkCommand = CreateAsyncCommand(nameof(ShareReferralLinkCommand), ShareReferralLink);
        RefreshVouchersCommand = CreateAsyncCommand(nameof(RefreshVouchersCommand), RefreshVouchers);
        ReloadVouchersCommand = CreateAsyncCommand(nameof(ReloadVouchersCommand), ReloadVouchers);
        VouchersPanel.EmptyMessage = "You have no coupons or gift cards";
        // When the panel shows its error state, its action runs a full reload.
        VouchersPanel.ErrorCommand = ReloadVouchersCommand;
        // The handlers run on the main thread because they change the bound collection and the
        // panel state.
        _vouchersReloadEventToken = Messenger.SubscribeOnMainThread<VouchersReloadEvent>(OnVouchersReloadStateChanged);
        _vouchersUpdatedEventToken = Messenger.SubscribeOnMainThread<VouchersDataUpdatedEvent>(OnVouchersDataUpdated);
    }

    public int VouchersCount
    {
        get => _vouchersCount;
        private set => SetProperty(ref _vouchersCount, value);
    }

    public override Task Initialize()
    {
        // The reloading state is taken from the service first, so a reload already running
        // elsewhere shows before the cached list arrives.
        UpdateReloadingState();
        ExceptionGuardedCall(UpdateVouchersFromCache);
        return base.Initialize();
    }

    public override void ViewAppearing()
    {
        base.ViewAppearing();
        // A silent refresh shows no refreshing indicator. A failure can still switch an empty list
        // to the error state.
        ExceptionGuardedCall(() => RefreshVouchers(true));
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // When the view is destroyed but not finishing, the subscriptions are kept, so this
        // instance keeps receiving voucher events.
        if (!viewFinishing)
            return;
        _vouchersReloadEventToken?.Dispose();
        _vouchersUpdatedEventToken?.Dispose();
    }

    protected override void AppActivated()
    {
        base.AppActivated();
        // A page that is not presented skips this refresh. ViewAppearing refreshes it when it is
        // shown again.
        if (IsPresented) ExceptionGuardedCall(() => RefreshVouchers(true));
    }

    public bool CombineGiftCardsVisible
    {
        get => _combineGiftCardsVisible;
        private set => SetProperty(ref _combineGiftCardsVisible, value);
    }

    /// <summary>
    /// Command that shows the hunt search screen
    /// </summary>
    public IMvxAsyncCommand ShowSearchHuntsCommand { get; private set; }

    async Task ShowSearchHunts()
    {
        await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(SearchHuntsViewRequest.Default, PresentationHelper.ChildPresentaion);
    }
    
    /// <summary>
    /// Command that merges gift cards into one
    /// </summary>
    public IMvxAsyncCommand CombineGiftCardsCommand { get; private set; }

    async Task CombineGiftCards()
    {
        await _vouchersService.CombineGiftCards();
    }

    /// <summary>
    /// Command that shares the hunter's referral link
    /// </summary>
    public IMvxAsyncCommand ShareReferralLinkCommand { get; private set; }

    async Task ShareReferralLink()
    {
        // The invitation is fetched at most once per success. If the fetch throws, the finally
        // block still stops the progress indicator and _invitation stays null, so the next tap
        // tries again.
        if (_invitation is null)
        {
            UserInteraction.StartProgress("Please wait...");
            try
            {
                _invitation = await AccountService.GetFriendInvitation();
            }
            finally
            {
                UserInteraction.StopProgress();
            }
        }
        var link = _invitation?.InvitationUrl;
        // An invitation with an empty or missing URL ends the command without sharing anything.
        if (link.IsEmpty()) return;
        await UserInteraction.ShareUri(link, "Share your link");
    }
    
    /// <summary>
    /// Command that start a refreshing of vouchers
    /// </summary>
    public IMvxAsyncCommand RefreshVouchersCommand { get; private set; }

    async Task RefreshVouchers()
    {
        await RefreshVouchers(false);
    }

    /// <summary>
    /// Command that start a reloading of vouchers
    /// </summary>
    public IMvxAsyncCommand ReloadVouchersCommand { get; private set; }

    async Task ReloadVouchers()
    {
        VouchersPanel.SetReloadingState();
        try
        {
            // Unlike the refresh path, this mode also loads from the server. Any failure sets the
            // error state and is rethrown, and the reloading indicator is cleared either way.
            var vouchers = await _vouchersService.GetHunterVouchers(DataReadMode.ReadFromCacheIgnoreExpirationAndLoadFromServer);
            UpdateVouchers(vouchers);
        }
        catch
        {
            VouchersPanel.SetErrorState();
            throw;
        }
        finally
        {
            VouchersPanel.ClearReloadingState();
        }
    }

    #region Private methods

    void UpdateReloadingState()
    {
        if (_vouchersService.HunterVouchersReloading) VouchersPanel.SetReloadingState();
        else VouchersPanel.ClearReloadingState();
    }

    async Task UpdateVouchersFromCache()
    {
        var vouchers = await _vouchersService.GetHunterVouchers(DataReadMode.ReadFromCacheIgnoreExpiration);
        UpdateVouchers(vouchers);
    }

    async Task RefreshVouchers(bool silent)
    {
        // The silent flag only controls the refreshing indicator; the data path is the same.
        if (!silent) VouchersPanel.SetRefreshingState();
        try
        {
            var vouchers = await _vouchersService.GetHunterVouchers(DataReadMode.ReadFromCacheIgnoreExpirationAndRevalidate);
            UpdateVouchers(vouchers);
        }
        catch
        {
            // If vouchers are already shown, a failed refresh keeps the old list rather than
            // replacing it with the error state.
            if (Vouchers.IsEmpty()) VouchersPanel.SetErrorState();
            throw;
        }
        finally
        {
            if (!silent) VouchersPanel.ClearRefreshingState();
        }
    }
    
    void UpdateVouchers(GetVouchersResponse vouchers)
    {
        // When the response is empty, the list is cleared and merging is hidden. The empty message
        // is held back while the service is still reloading, because that reload may still bring
        // items.
        if (vouchers.Items.IsEmpty())
        {
            VouchersCount = 0;
            Vouchers.Clear();
            CombineGiftCardsVisible = false;
            if (!_vouchersService.HunterVouchersReloading) VouchersPanel.SetEmptyState();
        }
        else
        {
            // Sorting by VoucherType groups the rows by type, in the order of the enum's values.
            var loadedVouchers = vouchers.Items
                .OrderBy(x => x.VoucherType)
                .Select(voucher => {
                    VoucherItemViewModel model;
                    if (voucher.VoucherType == VoucherType.GiftCard)
                    {
                        // OrderBy is stable, so the first gift card in the response is also the
                        // first gift card in the sorted list. Only that row gets the group title.
                        var firstGiftCard = vouchers.Items.FirstOrDefault(x => x.VoucherType == VoucherType.GiftCard);
                        model = new GiftCardItemViewModel(voucher, ReferenceEquals(voucher, firstGiftCard));
                    }
                    else
                    {
                        model = new CouponItemViewModel(voucher);
                    }
                    return model;
                }).ToList();
            VouchersCount = loadedVouchers.Count;
            Vouchers.ReplaceWith(loadedVouchers);
            // Merging needs at least two gift cards. For example, one coupon and two gift cards
            // show the button, but one coupon and one gift card do not.
            CombineGiftCardsVisible = loadedVouchers.Count(x => x is GiftCardItemViewModel) > 1;
            VouchersPanel.ClearEmptyState();
            // Items have arrived, so any reloading indicator set by a running reload is cleared.
            if (_vouchersService.HunterVouchersReloading) VouchersPanel.ClearReloadingState();
        }
    }
    
    #endregion
    
    #region Event handlers
    
    void OnVouchersReloadStateChanged(VouchersReloadEvent e)
    {
        UpdateReloadingState();
        // When a reload finishes, the list is re-read from the cache that the reload filled.
        if (!_vouchersService.HunterVouchersReloading) ExceptionGuardedCall(UpdateVouchersFromCache);
    }
        
    void OnVouchersDataUpdated(VouchersDataUpdatedEvent e)
    {
        ExceptionGuardedCall(UpdateVouchersFromCache);
    }
    
    #endregion
}
