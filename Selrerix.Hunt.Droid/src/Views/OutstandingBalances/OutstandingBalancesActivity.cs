/*
 * Outstanding balances screen, locked to portrait: it names its layout and, after the base toolbar
 * setup, puts a fixed English title on the action bar.
 */
using Android.App;
using Android.Content.PM;
using Selrerix.Hunt.ViewModels.OutstandingBalances;

namespace Selrerix.Hunt.Droid.Views.OutstandingBalances
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OutstandingBalancesActivity : Activity<OutstandingBalancesViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_outstanding_balances;

        #endregion
        
        #region Methods

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            SupportActionBar.Title = "Outstanding balances";
        }

        #endregion
    }
}
