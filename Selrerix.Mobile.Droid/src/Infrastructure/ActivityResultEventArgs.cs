/*
 * Carries the three parts of an activity result, the request code, the result code and the
 * returned intent, as settable properties so a handler receives them together.
 */
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class ActivityResultEventArgs
    {
        public ActivityResultEventArgs(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }
        
        public int RequestCode { get; set; }
        public Result ResultCode { get; set; }
        public Intent Data { get; set; }
    }
}
