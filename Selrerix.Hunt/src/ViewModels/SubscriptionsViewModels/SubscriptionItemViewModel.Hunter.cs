/*
 * Row model for one subscription in the list. It copies the image URL, shows the first tag as the
 * main filter and joins the remaining tags with " / ". For tags Cars, Red, Used that gives Cars
 * and Red / Used; with no tags, MainFilter is null and OtherFilters is empty. Its options command
 * hands this row to the command passed in by the owning list.
 */
using System.Linq;
using MvvmCross.Commands;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;

namespace Selrerix.Hunt.ViewModels.SubscriptionsViewModels
{
    public class SubscriptionItemViewModel : ItemViewModel
    {
        public string ImageUrl
        {
            get { return _imageUrl; }
            private set { SetProperty(ref _imageUrl, value); }
        }
        private string _imageUrl;

        public string MainFilter
        {
            get { return _mainFilter; }
            private set { SetProperty(ref _mainFilter, value); }
        }
        private string _mainFilter;

        public string OtherFilters
        {
            get { return _otherFilters; }
            private set { SetProperty(ref _otherFilters, value); }
        }
        private string _otherFilters;

        public SubscriptionItemViewModel(GetSubscriptionsResponse.SubscriptionDto subscription, IMvxAsyncCommand<SubscriptionItemViewModel> optionsCommand)
        {
            ImageUrl = subscription.ImageUrl;
            MainFilter = subscription.Tags.FirstOrDefault();
            OtherFilters = string.Join(" / ", subscription.Tags.Skip(1));

            ShowOptionsCommand = new MvxAsyncCommand(() => optionsCommand.ExecuteAsync(this));

			Subscription = subscription;
        }

        /// <summary>
        /// This is kept so the owning list can read the subscription Id when the row is selected,
        /// edited or deleted.
        /// </summary>
        internal GetSubscriptionsResponse.SubscriptionDto Subscription { get; private set; }

		public IMvxAsyncCommand ShowOptionsCommand { get; private set; }
    }
}
