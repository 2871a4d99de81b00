/*
 * Wraps a selected menu item in a settable property so it can be passed as event data.
 */
using Android.Views;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class OptionsItemEventArgs
    {
        public OptionsItemEventArgs(IMenuItem selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public IMenuItem SelectedItem { get; set; }
    }
}
