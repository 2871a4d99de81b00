/*
 * Non-scrolling RecyclerView that shows placeholder copies of one item layout and toggles their
 * shimmer animation. Initialize wires up three helpers: a LinearLayoutManager subclass that
 * refuses scrolling, an adapter that reads ItemLayoutId and Shimmering back from this view, and a
 * decoration that adds left gaps in horizontal mode. Setting Shimmering updates holders that are
 * already laid out, while OnBindViewHolder applies the current flag to holders bound later.
 * Changing Orientation or ItemLayoutId forces a full rebind. An item animates only when its layout
 * root is a ShimmerFrameLayout.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Droid.Infrastructure;
using Com.Facebook.Shimmer;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

public class ShimmerRecyclerView : RecyclerView
{
    private bool _shimmering;
    private ShimmerRecyclerAdapter _adapter;
    private ShimmerLayoutManager _layoutManager;
    /// <summary>
    /// Null means no item layout, and the adapter then reports zero items.
    /// </summary>
    private int? _itemLayoutId;

    public ShimmerRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    public bool Shimmering
    {
        get
        {
            return _shimmering;
        }
        set
        {
            // The flag is stored first, so OnBindViewHolder reads the new value for holders bound
            // after this point.
            _shimmering = value;

            if (_shimmering)
            {
                StartShimmering();
            }
            else
            {
                StopShimmering();
            }
        }
    }

    public int Orientation
    {
        get
        {
            return _layoutManager.Orientation;
        }
        set
        {
            _layoutManager.Orientation = value;
            // Orientation decides both the layout and the decoration's offsets, so every item is
            // rebound.
            GetAdapter().NotifyDataSetChanged();
        }
    }

    public int? ItemLayoutId
    {
        get
        {
            return _itemLayoutId;
        }
        set
        {
            _itemLayoutId = value;
            // Moving from null to a value takes ItemCount from 0 to 30, and this notify makes the
            // list build those items.
            GetAdapter().NotifyDataSetChanged();
        }
    }

    public override bool CanScrollVertically(int direction)
    {
        // Together with the layout manager overrides, this keeps the placeholders fixed in place.
        return false;
    }

    public override bool CanScrollHorizontally(int direction)
    {
        return false;
    }

    private void Initialize()
    {
        _layoutManager = new ShimmerLayoutManager(Context);
        SetLayoutManager(_layoutManager);
        _adapter = new ShimmerRecyclerAdapter(Context, this);
        SetAdapter(_adapter);
        AddItemDecoration(new ShimmerCarouselItemDecorator(this));
    }

    private void StartShimmering()
    {
        // FindLastVisibleItemPosition gives -1 when nothing is laid out, and the early return
        // covers that as well as 0. Otherwise the loop visits positions 0 to position-1; for
        // example, a last visible position of 5 updates holders 0 through 4.
        var position = _layoutManager.FindLastVisibleItemPosition();
        if (position <= 0)
        {
            return;
        }

        for (var i = 0; i < position; i++)
        {
            // Positions that are not laid out give null, and the conditional call skips them.
            var viewHolder = FindViewHolderForAdapterPosition(i);
            (viewHolder as ShimmerViewHolder)?.StartShimmering();
        }
    }

    private void StopShimmering()
    {
        // Same walk as StartShimmering, with the same early return and bounds.
        var position = _layoutManager.FindLastVisibleItemPosition();
        if (position <= 0)
        {
            return;
        }

        for (var i = 0; i < position; i++)
        {
            var viewHolder = FindViewHolderForAdapterPosition(i);
            (viewHolder as ShimmerViewHolder)?.StopShimmering();
        }
    }

    /// <summary>
    /// Linear layout that reports no scrolling on either axis.
    /// </summary>
    public class ShimmerLayoutManager : LinearLayoutManager
    {
        public ShimmerLayoutManager(Context context) : base(context)
        {
        }

        public override bool CanScrollVertically()
        {
            return false;
        }

        public override bool CanScrollHorizontally()
        {
            return false;
        }
    }

    /// <summary>
    /// Items carry no data: every position inflates the same layout, and binding only syncs the
    /// shimmer state.
    /// </summary>
    public class ShimmerRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly ShimmerRecyclerView _view;
        private readonly LayoutInflater _inflater;

        public ShimmerRecyclerAdapter(Context context, ShimmerRecyclerView view)
        {
            _view = view;
            _inflater = LayoutInflater.From(context);
        }

        public override int ItemCount
        {
            get
            {
                if (!_view.ItemLayoutId.HasValue)
                {
                    return 0;
                }

                // A fixed count of 30 placeholders whenever a layout id is set.
                return 30;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Holders are only created while ItemCount is non-zero, which needs ItemLayoutId to
            // have a value.
            var view = _inflater.Inflate(_view.ItemLayoutId.Value, parent, false);
            return new ShimmerViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A recycled holder may keep its previous animation state, so each bind sets it again
            // from the owner's flag.
            if (_view.Shimmering)
            {
                (holder as ShimmerViewHolder).StartShimmering();
            }
            else
            {
                (holder as ShimmerViewHolder).StopShimmering();
            }
        }
    }

    public class ShimmerViewHolder : RecyclerView.ViewHolder
    {
        public ShimmerViewHolder(View itemView) : base(itemView)
        {
        }

        public void StartShimmering()
        {
            // Roots that are not a ShimmerFrameLayout are left as they are, so any layout can be
            // shown, but only shimmer layouts animate.
            var shimmerLayout = ItemView as ShimmerFrameLayout;
            if (shimmerLayout != null)
            {
                shimmerLayout.StartShimmerAnimation();
            }
        }

        public void StopShimmering()
        {
            var shimmerLayout = ItemView as ShimmerFrameLayout;
            if (shimmerLayout != null)
            {
                shimmerLayout.StopShimmerAnimation();
            }
        }
    }

    public class ShimmerCarouselItemDecorator : RecyclerView.ItemDecoration
    {
        private readonly ShimmerRecyclerView _shimmerRecyclerView;

        public ShimmerCarouselItemDecorator(ShimmerRecyclerView shimmerRecyclerView)
        {
            _shimmerRecyclerView = shimmerRecyclerView;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            if (_shimmerRecyclerView.Orientation == LinearLayoutManager.Horizontal)
            {
                int itemPosition = parent.GetChildAdapterPosition(view);

                // In horizontal mode every item after adapter position 0 gets a 16dp left gap, so
                // gaps fall only between items; vertical mode adds no offset.
                if (itemPosition != 0)
                {
                    outRect.Left = ViewHelper.DpToPx(16);
                }
            }
        }
    }
}
