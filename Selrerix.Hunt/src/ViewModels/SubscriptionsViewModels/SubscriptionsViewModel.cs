/*
 * Subscriptions list screen. Initialize fills the list from the cache, every appearance then
 * refreshes it silently with actual data, and the error panel's retry reloads it in Fact mode. All
 * three paths end in UpdateSubscriptions, which rebuilds the row models and the count. A messenger
 * event for updated subscription data re-reads the cache on the main thread. Selecting a row opens
 * a hunt search. The options menu routes to editing, which like creation opens the search filter
 * screen, or to a confirmed delete.
 */
using System;
using System.Linq;
using MvvmCross.Commands;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using DataReadMode = Selrerix.Mobile.Services.DataReadMode;

namespace Selrerix.Hunt.ViewModels.SubscriptionsViewModels
{
    public class SubscriptionsViewModel : PageViewModel
    {
        public MvxObservableCollection<SubscriptionItemViewModel> Subscriptions { get; } = new();
        public DataStateViewModel SubscriptionsPanel { get; } = new();

        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IUrlService _urlService;
        private readonly MvxSubscriptionToken _subscriptionsUpdatedEventToken;

        /// <summary>
        /// These are the positions of the entries in the options list built in
        /// ShowSubscriptionOptions; reordering that list requires changing these.
        /// </summary>
        private const int EditSubscriptionIndex = 0;
        private const int DeleteSubscriptionIndex = 1;

        public SubscriptionsViewModel(ISubscriptionsService subscriptionsService, IUrlService urlService)
        {
            _subscriptionsService = subscriptionsService;
            _urlService = urlService;

            RefreshSubscriptionsCommand = CreateAsyncCommand("RefreshSubscriptionsCommand", RefreshSubscriptions);
            ReloadSubscriptionsCommand = CreateAsyncCommand("ReloadSubscriptionsCommand", ReloadSubscriptions);
            ShowSubscriptionsInfoCommand = CreateAsyncCommand("ShowSubscriptionsInfoCommand", ShowSubscriptionsInfo);
            SelectSubscriptionCommand = CreateLongOperationCommand<SubscriptionItemViewModel>("SelectSubscriptionCommand",
                SelectSubscription, "Please wait...");
            ShowSubscriptionOptionsCommand = CreateAsyncCommand<SubscriptionItemViewModel>("ShowSubscriptionOptionsCommand", ShowSubscriptionOptions);
            CreateSubscriptionCommand = CreateAsyncCommand("CreateSubscriptionCommand", CreateSubscription);
            EditSubscriptionCommand = CreateAsyncCommand<SubscriptionItemViewModel>("EditSubscriptionCommand", EditSubscription);
            DeleteSubscriptionCommand = CreateLongOperationCommand<SubscriptionItemViewModel>("DeleteSubscriptionCommand", DeleteSubscription, "Please wait...");

            // The error state's retry action reloads the data in Fact mode.
            SubscriptionsPanel.ErrorCommand = ReloadSubscriptionsCommand;
            // The token is kept in a field because MvvmCross messenger subscriptions are weak by
            // default and end once their token is collected. It is disposed in ViewDestroy.
            _subscriptionsUpdatedEventToken = Messenger.SubscribeOnMainThread<SubscriptionsDataUpdatedEvent>(OnSubscriptionsDataUpdated);
        }

        public int SubscriptionsCount
        {
	        get { return _subscriptionsCount; }
	        private set { SetProperty(ref _subscriptionsCount, value); }
        }
        private int _subscriptionsCount = 0;

		public override Task Initialize()
		{
			ExceptionGuardedCall(UpdateSubscriptionsFromCache);

			return base.Initialize();
		}

	    public override void ViewAppearing()
	    {
		    base.ViewAppearing();

		    // This refresh is silent: the refreshing indicator is not shown, so the cached rows
		    // stay on screen while actual data loads.
		    ExceptionGuardedCall(() => RefreshSubscriptions(true));
	    }

	    public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is destroyed without finishing, the event subscription is kept so
            // updates still reach this view model.
            if (!viewFinishing)
                return;

            _subscriptionsUpdatedEventToken?.Dispose();
        }

        public IMvxAsyncCommand RefreshSubscriptionsCommand { get; private set; }
        private async Task RefreshSubscriptions()
        {
        	await RefreshSubscriptions(false);
        }

	    public IMvxAsyncCommand ReloadSubscriptionsCommand { get; private set; }
        private async Task ReloadSubscriptions()
        {
            SubscriptionsPanel.SetReloadingState();

            try
            {
                var subscriptions = await _subscriptionsService.GetSubscriptions(DataReadMode.Fact);

                UpdateSubscriptions(subscriptions);
            }
            catch
            {
			    // Unlike RefreshSubscriptions, a failed reload shows the error state even when
			    // rows are already listed. The exception is rethrown to the caller.
			    SubscriptionsPanel.SetErrorState();
				throw;
		    }
            finally
            {
                // This runs on both success and failure, so the reloading indicator never stays
                // on.
                SubscriptionsPanel.ClearReloadingState();
            }
        }

        public IMvxAsyncCommand ShowSubscriptionsInfoCommand { get; private set; }
        private async Task ShowSubscriptionsInfo()
        {
	        await Browser.OpenAsync(_urlService.SubscriptionsInfoUrl);
        }

        public IMvxAsyncCommand<SubscriptionItemViewModel> SelectSubscriptionCommand { get; private set; }
        private async Task SelectSubscription(SubscriptionItemViewModel item)
        {
            // This fetches the subscription by id to get its search filter, which is converted
            // into a hunt search filter for the results screen, sorted newest first.
            GetSubscriptionResponse subscription = await _subscriptionsService.GetSubscription(item.Subscription.Id);

            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = subscription.SearchFilter.ConvertToHuntsSearchFilter(),
                Currency = CurrencyService.CurrentCurrency,
                SortCategory = Domain.Hunts.SortCategory.NewestFirst
            };

            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        public IMvxAsyncCommand<SubscriptionItemViewModel> ShowSubscriptionOptionsCommand { get; private set; }
        private async Task ShowSubscriptionOptions(SubscriptionItemViewModel item)
        {
			var actions = new[]
            {
                new Tuple<string, bool>("Edit subscription", false),
                new Tuple<string, bool>("Delete subscription", true)
            }.ToList();

            // Any index other than the two constants does nothing.
            var actionIndex = await UserInteraction.ShowMultipleItems("Choose action", null, actions);

            if (actionIndex == EditSubscriptionIndex)
            {
                // Execute starts the command without awaiting it, so this method returns while
                // editing is still loading.
                EditSubscriptionCommand.Execute(item);
            }
            else if (actionIndex == DeleteSubscriptionIndex)
            {
                var delete = await UserInteraction.ShowContinue("Delete subscription", "Do you really want to proceed?", "Yes, delete", "Cancel", destructive: true);

                // Deletion runs only after the user confirms in the destructive prompt.
                if (delete)
                    DeleteSubscriptionCommand.Execute(item);
            }
        }

        public IMvxAsyncCommand CreateSubscriptionCommand { get; private set; }
        private async Task CreateSubscription()
        {
            await ShowEditFilter(null, null);
        }

        public IMvxAsyncCommand<SubscriptionItemViewModel> EditSubscriptionCommand { get; private set; }
        private async Task EditSubscription(SubscriptionItemViewModel item)
        {
            var subscription = await _subscriptionsService.GetSubscription(item.Subscription.Id);
            var subscriptionId = subscription.Id;
            var subscriptionFilter = subscription.SearchFilter.ConvertToHuntsSearchFilter();

            await ShowEditFilter(subscriptionFilter, subscriptionId);
        }

        public IMvxAsyncCommand<SubscriptionItemViewModel> DeleteSubscriptionCommand { get; private set; }
        private async Task DeleteSubscription(SubscriptionItemViewModel item)
        {
            // Only the service call happens here; the listed rows change when one of the update
            // paths runs again.
            await _subscriptionsService.DeleteSubscription(item.Subscription.Id);
        }

        private async Task ShowEditFilter(HuntSearchFilter subscriptionFilter, int? subscriptionId)
        {
            // A null filter and null id mean a new subscription starting from the default filter;
            // editing passes the stored filter and its id. Either way, the current currency is set
            // before the filter screen opens.
            HuntSearchFilter filter = subscriptionFilter ?? HuntSearchFilter.Default;
            filter.Currency = CurrencyService.CurrentCurrency;

            var request = new SearchFilterViewRequest(filter, subscriptionId);
            await NavigationService.Navigate<SearchFilterViewModel, SearchFilterViewRequest>(request);
        }

        private async Task UpdateSubscriptionsFromCache()
        {
	        var subscriptions = await _subscriptionsService.GetSubscriptions(DataReadMode.Cache);

	        UpdateSubscriptions(subscriptions);
        }

        private async Task RefreshSubscriptions(bool silent)
        {
	        // Non-silent refreshes come from the refresh command, and they show and clear the
	        // refreshing indicator around the load.
	        if(!silent)
		        SubscriptionsPanel.SetRefreshingState();

	        try
	        {
		        var subscriptions = await _subscriptionsService.GetSubscriptions(DataReadMode.Actual);

		        UpdateSubscriptions(subscriptions);
			}
			catch
			{
		        // If rows are already listed, they stay and no error state is shown; the exception
		        // is still rethrown.
		        if(Subscriptions.IsEmpty())
					SubscriptionsPanel.SetErrorState();

				throw;
			}
	        finally
	        {
		        if(!silent)
			        SubscriptionsPanel.ClearRefreshingState();
	        }
        }

        private void UpdateSubscriptions(GetSubscriptionsResponse subscriptions)
        {
            // An empty response clears the rows, sets the count to 0 and flags the panel as empty.
            if (subscriptions.Items.IsEmpty())
            {
                SubscriptionsCount = 0;

				Subscriptions.Clear();
                SubscriptionsPanel.Empty = true;
            }
            else
            {
				// Each row gets ShowSubscriptionOptionsCommand, so its options button comes back
				// to this view model. For example, three items give SubscriptionsCount 3 and
				// replace the collection's contents.
				var viewModels = subscriptions.Items.Select(x => new SubscriptionItemViewModel(x, ShowSubscriptionOptionsCommand)).ToList();

                SubscriptionsCount = viewModels.Count;

				Subscriptions.ReplaceWith(viewModels);
                SubscriptionsPanel.Empty = false;
            }
        }

        private void OnSubscriptionsDataUpdated(SubscriptionsDataUpdatedEvent e)
        {
            // This re-reads the cache rather than the network, on the main thread where the
            // subscription delivers it.
            ExceptionGuardedCall(UpdateSubscriptionsFromCache);
        }
    }
}
