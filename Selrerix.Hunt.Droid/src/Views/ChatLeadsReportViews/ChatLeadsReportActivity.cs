/*
 * Shows the chat leads report screen. It inflates the report layout and attaches a scroll listener
 * to its recycler. It binds that listener's ScrollCommand to the view model's
 * ChatLeadsReportItems.ScrollItemsCommand, so scroll events from the list reach the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Selrerix.Hunt.ViewModels.ChatLeadsReportViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.ChatLeadsReportViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChatLeadsReportActivity : Activity<ChatLeadsReportViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_chat_leads_report;

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            // FindViewById returns null when the layout has no view with this id, and the `!` on
            // the next line lets that surface as a NullReferenceException.
            var recyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.articleFeedbacksRecycler);
            var scrollListener = new RecyclerViewScrollListener();
            recyclerView!.AddOnScrollListener(scrollListener);

            // Bindings
            this.CreateBinding(scrollListener).For(v => v.ScrollCommand).To((ChatLeadsReportViewModel vm) => vm.ChatLeadsReportItems.ScrollItemsCommand).Apply();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // The title is a fixed string set after the base toolbar setup, so it replaces
            // whatever title the base applied.
            SupportActionBar!.Title = "Chat leads report";
        }
    }
}
