/*
 * Holds one row of the finance menu: a readable title from Humanizer, the category it stands for,
 * and a badge count with its style. Title and category are fixed after construction. Count and
 * style have public setters so the owning page can update them in place, and each change raises a
 * property notification.
 */
using Selrerix.Hunt.Models;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.FinanceViewModels
{
    public class FinanceCategoryItemViewModel: ItemViewModel
    {
        private string _title;
        private FinanceCategoryType _category;
        private int _itemsCount;
        private MenuItemsCountType _itemsCountType;
    
        public FinanceCategoryItemViewModel(FinanceCategoryType financeCategory, int itemsCount,
            MenuItemsCountType itemsCountType)
        {
            Title = financeCategory.Humanize();
            Category = financeCategory;
            ItemsCount = itemsCount;
            ItemsCountType = itemsCountType;
        }
    
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public FinanceCategoryType Category
        {
            get => _category;
            private set => SetProperty(ref _category, value);
        }
    
        public int ItemsCount
        {
            get => _itemsCount;
            set => SetProperty(ref _itemsCount, value);
        }
    
        public MenuItemsCountType ItemsCountType
        {
            get => _itemsCountType;
            set => SetProperty(ref _itemsCountType, value);
        }
    }
}
