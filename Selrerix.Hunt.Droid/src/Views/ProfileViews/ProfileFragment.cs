/*
 * Profile fragment that inflates the profile layout, re-applies the mode-dependent UI through
 * HuntViewHelper each time it resumes, and titles the host activity's action bar from a string
 * resource.
 */
using Android.Views;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Hunt.Droid.Views.ProfileViews
{
    public class ProfileFragment : Fragment<ProfileViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.fragment_profile;

        #endregion

        #region Methods

        public override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, not only on creation, so returning to this fragment applies
            // the current mode again.
            HuntViewHelper.UpdateUiByMode(Activity);
        }

        protected override void SetupToolbar(View view)
        {
            base.SetupToolbar(view);

            // The title is set on the host activity's action bar, because the fragment has none of
            // its own. It comes from a string resource, not a literal.
            BindableActivity.SupportActionBar.Title = ResourceHelper.GetResourceString(Resource.String.profile);
        }

        #endregion
    }
}
