/*
 * Lists the hunter's bookings in a recycler view. When the view model has a next hunt and is not
 * in single-hunt mode, the adapter inserts two header rows: "My next hunt" above the first booking
 * and "All bookings" above the rest. List scrolling is bound to the bookings' ScrollItemsCommand,
 * and the loading panel uses a shimmer card layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace Selrerix.Hunt.Droid.Views.BookingsHunterViews
{
    public class HunterBookingsFragment : Fragment<HunterBookingsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_hunter_bookings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var result = base.OnCreateView(inflater, container, savedInstanceState);

            var recycler = result.FindViewById<MvxRecyclerView>(Resource.Id.list);
            var bookingsAdapter = new BookingsAdapter(result, ViewModel, BindingContext);
            recycler.Adapter = bookingsAdapter;
            var panel = result.FindViewById<DataPanelView>(Resource.Id.data_panel);
            panel.LoadingItemLayoutId = Resource.Layout.item_booking_card_shimmer;
            // The listener is attached to the list and then bound, so its ScrollCommand forwards
            // scroll events to the bookings collection's ScrollItemsCommand.
            var recyclerViewScrollListener = new RecyclerViewScrollListener();
            recycler.AddOnScrollListener(recyclerViewScrollListener);
            this.CreateBinding(recyclerViewScrollListener)
                .For(v => v.ScrollCommand)
                .To<HunterBookingsViewModel>(vm => vm.Bookings.ScrollItemsCommand)
                .Apply();

            return result;
        }

        public override void OnResume()
        {
            base.OnResume();

            HuntViewHelper.UpdateUiByMode(Activity);
        }

        protected override void SetupToolbar(View view)
        {
            base.SetupToolbar(view);

            BindableActivity.SupportActionBar!.Title = "Bookings";
        }

        public class BookingsAdapter : MvxRecyclerAdapter
        {
            #region Fields
            private readonly View _parentView;
            private readonly HunterBookingsViewModel _viewModel;
            /// <summary>
            /// The two header rows use this view type, so OnCreateViewHolder builds them from the
            /// header layout and not from the item template.
            /// </summary>
            private const int _headerType = 1;
            #endregion
            #region Constructor
            public BookingsAdapter(View parentView, HunterBookingsViewModel viewModel, IMvxAndroidBindingContext bindingContext) : base(bindingContext)
            {
                this._parentView = parentView;
                this._viewModel = viewModel;
            }
            #endregion

            #region Properties
            /// <summary>
            /// With headers shown, the list has two extra rows, so 3 bookings give 5 rows. An empty
            /// list gives 0 rows, which hides the headers as well.
            /// </summary>
            public override int ItemCount
            {
                get
                {
                    if (_viewModel.Bookings.Items.IsEmpty())
                    {
                        return 0;
                    }

                    if (_viewModel.NextHuntExist && !_viewModel.SingleHunt)
                    {
                        return base.ItemCount + 2;
                    }

                    return base.ItemCount;
                }
            }
            #endregion

            #region Overrides
            public override int GetItemViewType(int position)
            {
                // Headers sit at view positions 0 and 2, with the next hunt's booking between them
                // at position 1.
                if ((position == 0 || position == 2) && _viewModel.NextHuntExist && !_viewModel.SingleHunt)
                {
                    return _headerType;
                }

                return base.GetItemViewType(position);
            }

            /// <summary>
            /// Maps a view row to a booking index. With headers, row 1 is booking 0 and any row
            /// from 3 up is booking n-2 (row 4 is booking 2). Without a next hunt the mapping is
            /// one to one. With a next hunt in single-hunt mode, the base mapping applies.
            /// </summary>
            protected override int GetItemsSourcePosition(int viewPosition)
            {
                if (_viewModel.NextHuntExist && !_viewModel.SingleHunt && viewPosition == 1)
                {
                    return 0;
                }

                if (_viewModel.NextHuntExist && !_viewModel.SingleHunt && viewPosition >= 3)
                {
                    return viewPosition - 2;
                }

                if (!_viewModel.NextHuntExist)
                {
                    return viewPosition;
                }

                return base.GetItemsSourcePosition(viewPosition);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                if (viewType == _headerType)
                {
                    var headerView = LayoutInflater.From(_parentView.Context).Inflate(Resource.Layout.item_booking_card_header, parent, false);

                    // Header holders get their own binding context and no item data; their text is
                    // set directly in OnBindViewHolder.
                    return new MvxRecyclerViewHolder(headerView, new MvxAndroidBindingContext(parent!.Context, BindingContext.LayoutInflaterHolder));
                }

                return (MvxRecyclerViewHolder)base.OnCreateViewHolder(parent, viewType);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if ((position == 0 || position == 2) && _viewModel.NextHuntExist && !_viewModel.SingleHunt)
                {
                    var textView = holder.ItemView.FindViewById<TextView>(Resource.Id.title_textview);
                    // Row 0 gets the next-hunt title and row 2 gets the all-bookings title.
                    textView.Text = position == 0 && _viewModel.NextHuntExist ? "My next hunt" : "All bookings";
                }
                else
                {
                    // Booking rows use the base binding, which selects the booking through the
                    // position mapping above.
                    base.OnBindViewHolder(holder, position);
                }
            }
            #endregion
        }
    }
}
