/*
 * Hosts the finance categories screen, bound to FinanceCategoriesViewModel, and gives it a fixed
 * action-bar title.
 */
using Android.App;
using Android.Content.PM;
using Selrerix.Hunt.ViewModels.FinanceViewModels;
using Selrerix.Mobile.Droid.Views;

namespace Selrerix.Hunt.Droid.Views.FinanceViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class FinanceCategoriesActivity : Activity<FinanceCategoriesViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_finance_categories_view;

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        // This sets the title on the support action bar, not on a toolbar looked up by id.
        SupportActionBar.Title = "Finance";
    }
}
