/*
 * Recycler adapter for review rows that prepares each new row before it is bound. The row's
 * TagsView gets a callback that builds one tag view per item, and its three photo views are set to
 * clip to their outline. Data binding itself is left to the base adapter. The recycler view is
 * kept only for its context, used when inflating tags.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Hunt.Droid.Views.SharedViews;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.ReviewsViews
{
    public class ReviewsAdapter : MvxRecyclerAdapter
    {
        #region Fields

        private readonly MvxRecyclerView _recyclerView;

        #endregion

        #region Constructor

        public ReviewsAdapter(MvxRecyclerView recyclerView, IMvxAndroidBindingContext bindingContext) 
            : base(bindingContext)
        {
            _recyclerView = recyclerView;
            // Copies the list's template id, so the item layout set on the recycler view is the
            // one this adapter inflates.
            ItemTemplateId = recyclerView.ItemTemplateId;
        }

        #endregion

        #region Methods

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // This setup runs once per view holder, not per bind, and so carries over when a row
            // is recycled for another review.
            var viewHolder = base.OnCreateViewHolder(parent, viewType);
            // Every row layout must contain tags_view and the three photo ids. A missing one
            // yields null, and the next line throws.
            var tagsView = viewHolder.ItemView.FindViewById<TagsView>(Resource.Id.tags_view);
            tagsView.BindTag = GetReviewTag;

            var firstPhotoView = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.first_photo);
            // ClipToOutline clips the image to the view's outline, such as rounded corners from
            // its background.
            firstPhotoView.ClipToOutline = true;

            var secondPhotoView = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.second_photo);
            secondPhotoView.ClipToOutline = true;

            var thirdPhotoView = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.third_photo);
            thirdPhotoView.ClipToOutline = true;

            return viewHolder;
        }

        private View GetReviewTag(object item)
        {
            // Inflated without a parent, so the tag's root layout parameters are not resolved
            // here.
            var tagView = LayoutInflater.From(_recyclerView.Context).Inflate(Resource.Layout.item_tag, null);
            var tagTextView = tagView.FindViewById<TextView>(Resource.Id.text);
            // The tag text is the item's ToString(); a null item throws at this point.
            tagTextView.Text = item.ToString();

            return tagView;
        }

        #endregion
    }
}
