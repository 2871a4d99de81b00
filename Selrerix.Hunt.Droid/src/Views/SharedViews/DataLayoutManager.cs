/*
 * A LinearLayoutManager subclass that adds no behavior. Its constructor passes every argument
 * straight to the base.
 */
using AndroidX.RecyclerView.Widget;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public class DataLayoutManager : LinearLayoutManager
    {
        public DataLayoutManager(Android.Content.Context context, int orientation, bool reverseLayout) : base(context,
            orientation, reverseLayout)
        {
        }
    }
}
