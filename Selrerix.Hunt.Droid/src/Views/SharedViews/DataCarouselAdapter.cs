/*
 * Extends the MvvmCross recycler adapter with an optional footer row after the last item. The
 * footer sits at the position equal to the item count of ItemsSource, and each override compares
 * against that count to keep the footer off the normal item path. The footer is bound to the
 * carousel's own DataContext, and tapping it runs the carousel's FooterClickCommand.
 */
using System;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class DataCarouselAdapter : MvxRecyclerAdapter
    {
        private readonly DataCarouselView _parentView;

        protected const int FooterViewType = 1;

        public DataCarouselAdapter(DataCarouselView parentView, IMvxAndroidBindingContext bindingContext) : base(
            bindingContext)
        {
            _parentView = parentView;

            // Item rows use the layout that the owning carousel declares.
            ItemTemplateId = _parentView.ItemLayoutId;
        }

        public override int ItemCount
        {
            get
            {
                // An empty source reports zero even when ShowFooter is on, so the footer never
                // shows alone. Three items with the footer on report 4, and the footer sits at
                // position 3.
                if (base.ItemCount <= 0)
                {
                    return 0;
                }
                
                return base.ItemCount + (_parentView.ShowFooter ? 1 : 0);
            }
        }

        public override int GetItemViewType(int position)
        {
            // This checks only the position, not ShowFooter. With the footer off, the count never
            // reaches this position.
            if (position == ItemsSource.Count())
            {
                return FooterViewType;
            }

            return base.GetItemViewType(position);
        }

        public override object GetItem(int viewPosition)
        {

            if (viewPosition == ItemsSource.Count())
            {
                return null;
            }

            return base.GetItem(viewPosition);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            MvxRecyclerViewHolder viewHolder;
            
            if (viewType == FooterViewType)
            {
                // Footer holders get a fresh binding context that reuses the adapter's layout
                // inflater holder.
                viewHolder = new MvxRecyclerViewHolder(LayoutInflater.From(_parentView.Context).Inflate(_parentView.FooterLayoutId, parent, false), new MvxAndroidBindingContext(parent.Context, base.BindingContext.LayoutInflaterHolder));
            } else
            {
                viewHolder = (MvxRecyclerViewHolder)base.OnCreateViewHolder(parent, viewType);
            }

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            bool isFooter = position == ItemsSource.Count();

            // The footer takes the carousel's DataContext instead of an item. The handler is
            // removed before it is added, so rebinding the same holder never stacks FooterClick
            // twice.
            if (isFooter)
            {
                ((IMvxRecyclerViewHolder)holder).DataContext = _parentView.DataContext;

                ((IMvxRecyclerViewHolder)holder).Click -= FooterClick;

                ((IMvxRecyclerViewHolder)holder).Click += FooterClick;
                return;
            }
            
            base.OnBindViewHolder(holder, position);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            // Recycled footers drop the click handler that OnBindViewHolder attached.
            bool isFooter = (holder as MvxRecyclerViewHolder)?.BindingAdapterPosition == ItemsSource.Count();
            
            if (isFooter)
            {
                (holder as MvxRecyclerViewHolder).Click -= FooterClick;
            }
            
            base.OnViewRecycled(holder);
        }

        private void FooterClick(object sender, EventArgs e)
        {
            _parentView.FooterClickCommand?.Execute();
        }
    }
}
