/*
 * Provides small content lookups: a whole asset file as text, a resource string through the
 * application context, and a resource color wrapped as an Android Color.
 */
using System.IO;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.App;
using AndroidX.Core.Content;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class ResourceHelper
    {
        public static string ReadTextFromAssets(Context ctx, string resName)
        {
            string resultStr;
            var asset = ctx.Assets;
            // The whole asset is read into memory, and disposing the reader at the end of the
            // method closes the asset stream.
            using var streamReader = new StreamReader(asset.Open(resName));
            resultStr = streamReader.ReadToEnd();

            return resultStr;
        }

        public static string GetResourceString(int resId)
        {
            var resources = Application.Context.Resources;
            return resources.GetText(resId);
        }

        public static Color GetColor(Context ctx, int resId)
        {
            return new Color(ContextCompat.GetColor(ctx, resId));
        }
    }
}
