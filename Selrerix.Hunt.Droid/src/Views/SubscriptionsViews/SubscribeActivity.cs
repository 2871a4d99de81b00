/*
 * Subscription screen with a blank toolbar, a back icon and a tags view whose tags are inflated
 * from a filter-tag layout. SingleTop launch mode reuses this instance when it is started while
 * already on top of the task, instead of stacking a copy.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.SubscriptionsViewModels;

namespace Selrerix.Hunt.Droid.Views.SubscriptionsViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SubscribeActivity : Activity<SubscribeViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_subscribe;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var filtersTags = FindViewById<TagsView>(Resource.Id.tagsView);
            filtersTags.BindTag = CreateFilterTag;
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            SupportActionBar.Title = string.Empty;
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(
                this,
                StatusBarState,
                Resource.Color.progressViewBackground);
        }

        /// <summary>
        /// Factory for the tags view. Each item is cast to string, so any non-string item throws
        /// InvalidCastException. The view is inflated without a parent, and the tags view places
        /// it.
        /// </summary>
        private View CreateFilterTag(object arg)
        {
            var view = LayoutInflater.Inflate(Resource.Layout.adapter_tagsView_filterTag, null);

            var tagText = view.FindViewById<TextView>(Resource.Id.filterText);
            tagText.Text = (string)arg;

            return view;
        }
    }
}
