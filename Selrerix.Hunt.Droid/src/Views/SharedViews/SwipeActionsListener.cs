/*
 * Callback contract with one method taking a direction and continuity flag and one taking nothing.
 */
namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    public interface SwipeActionsListener
    {
        void onOpen(int direction, bool isContinuous);
        void onClose();
    }
}
