/*
 * Spaces carousel items apart by giving every item except adapter position 0 a 16 dp left offset,
 * so the first item stays flush with the start edge.
 */
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Android.Views;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class DataCarouselItemDecorator : RecyclerView.ItemDecoration
    {
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildAdapterPosition(view);

            if (position != 0)
            {
                outRect.Left = ViewHelper.DpToPx(16);
            }
        }
    }
}
