/*
 * Shows the hunt search list with a search panel, a title that shimmers while the panel reloads, a
 * map/list toggle button and a subscribe panel that slides out of the way on scroll. OnCreateView
 * finds the views and wires the scroll listeners. OnViewModelSet subscribes to view-model changes.
 * Either can run first, so the update helpers check for nulls and both paths try to give the map
 * fragment its view model. The map child fragment is looked up by tag and created only the first
 * time MapVisible turns true. Cleanup removes the handlers and listeners added here.
 */
using System;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.HuntMapViews;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using Com.Facebook.Shimmer;
using MvvmCross.DroidX.RecyclerView;

namespace Selrerix.Hunt.Droid.Views.HuntSearchViews
{
    public class SearchHuntsFragment : Fragment<SearchHuntsViewModel>
    {
        private ShimmerFrameLayout? _shimmerTitle;
        private MvxRecyclerView? _huntsRecyclerView;
        private LinearLayoutManager? _huntsLayoutManager;
        private RecyclerViewScrollListener? _huntsScrollListener;
        private RecyclerViewHidingListener? _subscribeHideListener;
        private DataPanelView? _huntsSearchPanel;
        private ImageView? _mapButtonIcon;
        private TextView? _mapButtonTitle;
        private HuntsMapFragment? _mapFragment;
        private LinearLayout? _subscribePanel;

        protected override int LayoutResource => Resource.Layout.fragment_search_hunts;

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container,
            Bundle? savedInstanceState)
        {
            // ViewModel must already be set at this point: the scroll listener below copies
            // ScrollCommand once, so a command replaced later is not picked up.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _shimmerTitle = view.FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_title);

            // Hunts recycler view setup
            _huntsScrollListener = new RecyclerViewScrollListener
            {
                ScrollCommand = ViewModel!.ScrollCommand,
            };
            // The listener's OnShow and OnHide events slide the subscribe panel in and out through
            // AnimateSubscribePanel.
            _subscribeHideListener = new RecyclerViewHidingListener(true);
            _subscribeHideListener.OnShow += SubscribeOnShow;
            _subscribeHideListener.OnHide += SubscribeOnHide;
            _huntsRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.fragment_recyclerview);
            _huntsRecyclerView.AddOnScrollListener(_huntsScrollListener);
            _huntsRecyclerView.AddOnScrollListener(_subscribeHideListener);
            // The Activity is the context; the list is laid out vertically by default.
            _huntsLayoutManager = new LinearLayoutManager(Activity);
            _huntsRecyclerView.SetLayoutManager(_huntsLayoutManager);
            _huntsSearchPanel = view.FindViewById<DataPanelView>(Resource.Id.huntsSearchPanel);
            _huntsSearchPanel.LoadingItemLayoutId = Resource.Layout.item_hunts_loading;

            // Map setup
            _mapButtonIcon = view.FindViewById<ImageView>(Resource.Id.mapButtonIcon);
            _mapButtonTitle = view.FindViewById<TextView>(Resource.Id.mapButtonTitle);
            _subscribePanel = view.FindViewById<LinearLayout>(Resource.Id.subscribePanel);

            // A map fragment restored by the child fragment manager, for example after recreation,
            // is found here by tag and given the view model if it has none.
            FindMapFragment();
            UpdateMapFragmentViewModel();

            return view;
        }

        /// <summary>
        /// Refreshes the shimmer and the map button once the views exist, which covers the case
        /// where OnViewModelSet ran before the views were found.
        /// </summary>
        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            UpdateShimmerTitle();
            UpdateMapButton();
        }

        /// <summary>
        /// These subscriptions are removed in Cleanup. Each update call is followed by its handler
        /// so the current state shows right away.
        /// </summary>
        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel!.PropertyChanged += ViewModelPropertyChanged;
            UpdateMapButton();

            ViewModel.HuntsSearchPanel.PropertyChanged += HuntsSearchPanelPropertyChanged;
            UpdateShimmerTitle();

            UpdateMapFragmentViewModel();
        }

        public override void OnResume()
        {
            base.OnResume();
            HuntViewHelper.UpdateUiByMode(Activity!);
        }

        /// <summary>
        /// The `!` uses assume OnCreateView ran and assigned these fields. Stopping the shimmer
        /// keeps the animation from running after the view is torn down.
        /// </summary>
        protected override void Cleanup()
        {
            base.Cleanup();
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModelPropertyChanged;
                ViewModel.HuntsSearchPanel.PropertyChanged -= HuntsSearchPanelPropertyChanged;
            }

            _subscribeHideListener!.OnShow -= SubscribeOnShow;
            _subscribeHideListener.OnHide -= SubscribeOnHide;
            _huntsRecyclerView!.RemoveOnScrollListener(_huntsScrollListener!);
            _huntsRecyclerView!.RemoveOnScrollListener(_subscribeHideListener!);
            _shimmerTitle!.StopShimmerAnimation();
        }

        protected override void SetupToolbar(View view)
        {
            base.SetupToolbar(view);
            // The back arrow is enabled only when the host is a SearchHuntsActivity; other hosts
            // keep the base toolbar.
            if (Activity is SearchHuntsActivity searchHuntsActivity)
            {
                searchHuntsActivity.SupportActionBar!.SetDisplayHomeAsUpEnabled(true);
                searchHuntsActivity.SupportActionBar.SetHomeButtonEnabled(true);
                searchHuntsActivity.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_mtrl_am_alpha);
            }
        }

        public override bool OnMenuItemSelected(IMenuItem menuItem)
        {
            // The up arrow behaves like the system back press.
            if (menuItem.ItemId == Android.Resource.Id.Home)
            {
                Activity!.OnBackPressed();
                return true;
            }

            return base.OnMenuItemSelected(menuItem);
        }

        private void ViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.MapVisible))
            {
                UpdateMapButton();
                // The map fragment is inserted only when MapVisible first turns true. Setting it
                // back to false updates the button but leaves the fragment in place.
                if (_mapFragment == null && ViewModel.MapVisible)
                {
                    InsertMapFragment();
                }
            }
        }

        private void HuntsSearchPanelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.HuntsSearchPanel.Reloading))
            {
                UpdateShimmerTitle();
            }
        }

        /// <summary>
        /// The method may run before the views are found or before the view model is set, so it
        /// returns quietly in either case.
        /// </summary>
        private void UpdateShimmerTitle()
        {
            if (ViewModel == null || _shimmerTitle == null)
            {
                return;
            }

            if (ViewModel.HuntsSearchPanel.Reloading)
            {
                _shimmerTitle.StartShimmerAnimation();
            }
            else
            {
                _shimmerTitle.StopShimmerAnimation();
            }
        }

        private void UpdateMapButton()
        {
            if (ViewModel == null)
            {
                return;
            }

            // The button offers the opposite view. When MapVisible is true it shows the ic_list
            // icon and the label "List"; when false it shows ic_map and "Map".
            _mapButtonIcon?.SetImageResource(ViewModel.MapVisible
                ? Resource.Drawable.ic_list
                : Resource.Drawable.ic_map);
            if (_mapButtonTitle != null)
            {
                _mapButtonTitle.Text = ViewModel.MapVisible ? "List" : "Map";
            }
        }

        private bool FindMapFragment()
        {
            // The tag is the type name "HuntsMapFragment", the same tag InsertMapFragment uses
            // when it adds the fragment.
            _mapFragment = ChildFragmentManager.FindFragmentByTag(
                typeof(HuntsMapFragment).Name) as HuntsMapFragment;
            return _mapFragment != null;
        }

        private void InsertMapFragment()
        {
            // A fragment already present under the tag is reused instead of being created again.
            if (!FindMapFragment())
            {
                _mapFragment = new HuntsMapFragment();
            }

            UpdateMapFragmentViewModel();

            // Replace removes whatever sits in mapFragmentContainer. Commit schedules the
            // transaction and does not run it immediately.
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.mapFragmentContainer, _mapFragment!, typeof(HuntsMapFragment).Name)
                .Commit();
        }

        private void UpdateMapFragmentViewModel()
        {
            // The view model is assigned only when the map fragment has none, so a fragment that
            // already holds one keeps it.
            if (ViewModel != null && _mapFragment != null && _mapFragment.ViewModel == null)
            {
                _mapFragment.ViewModel = ViewModel.HuntsMap.Value;
            }
        }

        private void SubscribeOnShow()
        {
            AnimateSubscribePanel(false);
        }

        private void SubscribeOnHide()
        {
            AnimateSubscribePanel(true);
        }

        /// <summary>
        /// A hidden (Gone) panel is left alone. Otherwise hide=true moves it down by
        /// ViewHelper.DpToPx(60) and hide=false returns it to 0, each over 300 ms.
        /// </summary>
        private void AnimateSubscribePanel(bool hide)
        {
            if (_subscribePanel!.Visibility == ViewStates.Gone)
            {
                return;
            }

            _subscribePanel.Animate()
                .TranslationY(ViewHelper.DpToPx(hide ? 60 : 0))
                .SetDuration(300)
                .Start();
        }
    }
}
