/*
 * Portrait-only activity that lists a territory's hunts in an MvvmCross recycler view, with a
 * single header row above them that is bound to the activity's own view model. The nested adapter
 * reports one extra row and gives position 0 its own view type. It shifts every other position
 * down by one when looking up items, and it binds the header holder to the activity's DataContext
 * instead of a list item.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Selrerix.Hunt.ViewModels.HuntMapViewModels;
using Google.Android.Material.Tabs;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.AppCompat.Widget;

namespace Selrerix.Hunt.Droid.Views.HuntMapViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TerritoryDetailsActivity : Activity<TerritoryDetailsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_territory_details;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.huntTerritoryRecyclerView);
            // The adapter keeps a reference to this activity so the header row can bind to its
            // DataContext.
            recyclerView.Adapter = new HuntsTerritoryAdapter(this, (IMvxAndroidBindingContext)BindingContext);
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.hunts_territory_title);
        }

        public class HuntsTerritoryAdapter : MvxRecyclerAdapter
        {
            private readonly TerritoryDetailsActivity _owner;
            /// <summary>
            /// View type returned for position 0 only; OnCreateViewHolder checks for it to inflate
            /// the header layout.
            /// </summary>
            private const int _headerViewType = 1;
            
            public HuntsTerritoryAdapter(TerritoryDetailsActivity owner, IMvxAndroidBindingContext bindingContext) : base(bindingContext)
            {
                _owner = owner;
            }

            /// <summary>
            /// One row more than the bound items, for the header; for example, 5 hunts give 6 rows.
            /// </summary>
            public override int ItemCount => base.ItemCount + 1;

            public override int GetItemViewType(int position)
            {
                if (position is 0)
                {
                    return _headerViewType;
                }

                return base.GetItemViewType(position);
            }

            /// <summary>
            /// Maps a view position to an item index: position 3 returns item 2, and position 0,
            /// the header, returns null.
            /// </summary>
            public override object GetItem(int viewPosition)
            {
                var position = viewPosition - 1;
                
                if (position < 0)
                {
                    return null;
                }
                
                return base.GetItem(position);
            }

            public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                MvxRecyclerViewHolder viewHolder;
                
                if (viewType is _headerViewType)
                {
                    // The header is inflated from its own layout through the binding context and
                    // gets a fresh binding context, instead of using the item template.
                    viewHolder = new MvxRecyclerViewHolder(BindingContext.BindingInflate(
                            Resource.Layout.item_hunts_list_header, parent, false),
                        new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder));
                }
                else
                {
                    viewHolder = (MvxRecyclerViewHolder)base.OnCreateViewHolder(parent, viewType);
                }
                
                return viewHolder;
            }

            public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
            {
                var isHeader = position is 0;

                if (isHeader)
                {
                    ((IMvxRecyclerViewHolder)holder).DataContext = _owner.DataContext;
                    return;
                }
                
                base.OnBindViewHolder(holder, position);
            }
        }
    }
}
