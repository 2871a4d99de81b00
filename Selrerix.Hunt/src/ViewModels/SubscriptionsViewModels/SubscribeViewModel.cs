/*
 * Screen for subscribing to a hunt search filter handed in through the view request. Prepare
 * stores the filter. Initialize then rejects a null or empty filter, records whether the user is
 * logged in and loads the filter's display tags. Subscribe sends the filter together with the
 * user's email and name, local time zone, currency code and language code, then shows a
 * confirmation message and closes the screen.
 */
using System;
using System.Linq;
using MvvmCross.Commands;
using System.Threading.Tasks;
using System.Globalization;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.ViewModels.SubscriptionsViewModels
{
	public class SubscribeViewModel : PageViewModel<SubscribeViewRequest>
	{
		private HuntSearchFilter _filter;
		private readonly ISubscriptionsService _subscriptionsService;
		private readonly IAuthenticationService _authenticationService;
		private readonly IAccountService _accountService;
		private readonly ISettingsService _settingsService;

		public SubscribeViewModel(ISubscriptionsService subscriptionsService, IAuthenticationService authenticationService,
			IAccountService accountService, ISettingsService settingsService)
		{
			_subscriptionsService = subscriptionsService;
			_authenticationService = authenticationService;
			_accountService = accountService;
			_settingsService = settingsService;

			SubscribeCommand = CreateLongOperationCommand("SubscribeCommand", Subscribe, "Subscribing...");
			CloseCommand = CreateAsyncCommand("CloseCommand", Close);
		}

        public bool UserLoggedIn
        {
        	get { return _userLoggedIn; }
        	set { SetProperty(ref _userLoggedIn, value); }
        }
        private bool _userLoggedIn;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        private string _name;

        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }
        private string _email;

		public string[] FilterTags
        {
            get { return _filterTags; }
            private set { SetProperty(ref _filterTags, value); }
        }
        private string[] _filterTags;

        public override void Prepare(SubscribeViewRequest parameter)
		{
			base.Prepare(parameter);

			// MvvmCross calls Prepare before Initialize, so the filter is in place when Initialize
			// validates it.
			_filter = parameter.Filter;
		}

		public override Task Initialize()
		{
			// This runs first, so a missing or empty filter throws before the login state or tags
			// are touched.
			EnsureFilterNotEmpty();
			UpdateLoginState();

			ExceptionGuardedCall(UpdateFilterTags);

			return base.Initialize();
		}

		private void EnsureFilterNotEmpty()
		{
			if (_filter == null || _filter.IsEmpty())
				throw new ArgumentException("Filter can't be null or empty");
		}

		private void UpdateLoginState()
		{
			UserLoggedIn = _authenticationService.IsLoggedIn;
		}

		private async Task UpdateFilterTags()
		{
			if (_filter == null)
				return;

			var tagsRespose = await _subscriptionsService.GetSearchFilterDetails(_filter);

			// A response with null Tags leaves FilterTags null rather than an empty array.
			FilterTags = tagsRespose.Tags?.ToArray();
		}

		public IMvxAsyncCommand SubscribeCommand { get; private set; }
		private async Task Subscribe()
		{
			if(_filter == null)
				return;

			var filter = _filter;
			// This reads IsLoggedIn again instead of UserLoggedIn, so a login after Initialize
			// still uses the account's email and name. Otherwise the Email and Name typed on this
			// screen are sent.
			var email = _authenticationService.IsLoggedIn ? _accountService.CurrentUser.Email : Email;
			var name = _authenticationService.IsLoggedIn ? _accountService.CurrentUser.GetUserFullName() : Name;
			var timezoneId = TimeZoneInfo.Local.Id;
			var currencyIso3Code = CurrencyService.CurrentCurrency.GetIso4217Alpha3Code();
			// This is the two-letter language code of the current culture, for example en for
			// en-US.
			var localeIso2Code = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

			await _subscriptionsService.CreateSubscription(filter, email, name, timezoneId, currencyIso3Code, localeIso2Code);
			
			// This is reached only after CreateSubscription completes; if it throws, no message is
			// shown and the screen stays open.
			await UserInteraction.ShowMessageAsync("Success", "You are subscribed, all your subscriptions can be found on Subscriptions page.");

			await Close();
		}

		public IMvxAsyncCommand CloseCommand { get; private set; }
		private async Task Close()
		{
			await NavigationService.Close(this);
		}
	}
}
