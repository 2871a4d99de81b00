/*
 * Fragment base that looks for a toolbar in the fragment's own view. When one exists, it becomes
 * the host activity's support action bar and the fragment turns on its options menu.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Selrerix.Mobile.Droid.Views;
using Selrerix.Mobile.ViewModels;

namespace Selrerix.Hunt.Droid.Views
{
    public abstract class Fragment<TViewModel> : BindableFragment<TViewModel>
        where TViewModel : PageViewModelBase
    {
        protected override void SetupToolbar(Android.Views.View view)
        {
            var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                // The cast requires the host to be an AppCompatActivity; any other host throws
                // InvalidCastException here.
                var activity = (AppCompatActivity)Activity;
                activity.SetSupportActionBar(toolbar);
                activity.SupportActionBar.SetHomeButtonEnabled(true);

                HasOptionsMenu = true;
            }
        }
    }
}
