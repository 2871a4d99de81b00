/*
 * Shows the finance menu with two fixed categories, outstanding balances and chat leads reports,
 * each with a badge count. Initialize fills the list and then reads the badges. After that, every
 * app badge change event reruns the badge step on the main thread, updating the existing items in
 * place rather than rebuilding the list. Choosing an item navigates to the page for its category.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ChatLeadsReportViewModels;
using Selrerix.Hunt.ViewModels.OutstandingBalances;
using Selrerix.Mobile.Extensions;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.FinanceViewModels
{
    public class FinanceCategoriesViewModel: PageViewModel
    {
        private readonly IAppBadgesService _appBadgesService;
        /// <summary>
        /// Keeps the badge-change subscription alive for the page's lifetime; disposing it ends
        /// delivery.
        /// </summary>
        private readonly MvxSubscriptionToken _appBadgesChangedEventToken;

        public MvxObservableCollection<FinanceCategoryItemViewModel> CategoryItems { get; }
            = new MvxObservableCollection<FinanceCategoryItemViewModel>();
    
        public FinanceCategoriesViewModel(IAppBadgesService appBadgesService)
        {
            _appBadgesService = appBadgesService;

            _appBadgesChangedEventToken
                = Messenger.SubscribeOnMainThread<AppBadgesChangedEvent>(OnAppBadgesChanged);

            SelectCategoryCommand = CreateAsyncCommand<FinanceCategoryItemViewModel>(SelectCategory);
        }
    
        public override Task Initialize()
        {
            // The items must exist before badges are read, since UpdateItemBadges only updates
            // items it finds in CategoryItems.
            UpdateCategoryItems();
            UpdateItemBadges();

            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // A view destroyed without finishing keeps the subscription, so badge events still
            // reach this page.
            if (!viewFinishing)
                return;
            _appBadgesChangedEventToken?.Dispose();
        }
    
        public IMvxAsyncCommand<FinanceCategoryItemViewModel> SelectCategoryCommand { get; }
    
        private async Task SelectCategory(FinanceCategoryItemViewModel item)
        {
            // Each category maps to its own page, and a category not matched here leads nowhere.
            if (item.Category == FinanceCategoryType.OutstandingBalances)
                await NavigationService.Navigate<OutstandingBalancesViewModel>();

            if (item.Category == FinanceCategoryType.ChatLeadsReport)
                await NavigationService.Navigate<ChatLeadsReportViewModel>();
        }
    
        private void UpdateCategoryItems()
        {
            CategoryItems.ReplaceWith(GetCategoryItems());
        }
    
        private IEnumerable<FinanceCategoryItemViewModel> GetCategoryItems()
        {
            // Both items start at zero with the Info style; their real counts come from
            // UpdateItemBadges.
            yield return new FinanceCategoryItemViewModel(FinanceCategoryType.OutstandingBalances, 0,
                MenuItemsCountType.Info);
            
            yield return new FinanceCategoryItemViewModel(FinanceCategoryType.ChatLeadsReport, 0,
                MenuItemsCountType.Info);
        }
    
        private void UpdateItemBadges()
        {
            var balancesItemViewModel = CategoryItems.FirstOrDefault(x => x.Category == FinanceCategoryType.OutstandingBalances);
        
            if (balancesItemViewModel != null)
            {
                var balancesBadge = GetProfileBadge(BadgeType.OutstandingBalances);
                UpdateItemBadge(balancesItemViewModel, balancesBadge);
            }

            var reportItemViewModel = CategoryItems.FirstOrDefault(x => x.Category == FinanceCategoryType.ChatLeadsReport);
        
            if (reportItemViewModel != null)
            {
                var reportsBadge = GetProfileBadge(BadgeType.ChatLeadReports);
                UpdateItemBadge(reportItemViewModel, reportsBadge);
            }
        }
    
        private void UpdateItemBadge(FinanceCategoryItemViewModel itemViewModel, Badge badge)
        {
            // A missing badge yields count 0 and Info; for example, a badge with Count 5 and
            // HighSeverity true gives 5 with the Warning style.
            itemViewModel.ItemsCount = badge?.Count ?? 0;
            itemViewModel.ItemsCountType = badge?.HighSeverity == true ? MenuItemsCountType.Warning : MenuItemsCountType.Info;
        }

        private Badge GetProfileBadge(BadgeType type)
        {
            // Walks the badges, then their groups, then the Profile group, then the badge of the
            // requested type; a null at any step, or no match, returns null.
            return _appBadgesService
                .Badges?
                .BadgeGroups?
                .FirstOrDefault(x => x.Type == BadgeGroupType.Profile)?
                .Badges?
                .FirstOrDefault(x => x.Type == type);
        }
    
        private void OnAppBadgesChanged(AppBadgesChangedEvent e)
        {
            UpdateItemBadges();
        }
    }
}
