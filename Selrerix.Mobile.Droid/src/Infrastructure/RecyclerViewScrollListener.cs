/*
 * Executes ScrollCommand with the last visible item position each time that position grows past
 * the last one seen. This only happens for linear layout managers and when the command can
 * execute.
 */
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class RecyclerViewScrollListener : RecyclerView.OnScrollListener
    {
        private int _lastPosition;

        public RecyclerViewScrollListener()
        {
        }

        public IMvxCommand<int> ScrollCommand { get; set; }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            if (ScrollCommand == null)
                return;

            if (recyclerView.GetLayoutManager() is not LinearLayoutManager layout)
                return;

            var position = layout.FindLastVisibleItemPosition();
            if (position > _lastPosition && ScrollCommand.CanExecute(position))
                ScrollCommand.Execute(position);

            // The position is stored even when the command was skipped. Scrolling back lowers it,
            // so scrolling forward again re-executes for positions already reported.
            _lastPosition = position;
        }
    }
}
