/*
 * Bundles a permission request's code, the requested permission names and their grant results into
 * one settable event argument.
 */
using Android.Content.PM;
using Android.Runtime;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public class PermissionsResultEventArgs
    {
        public PermissionsResultEventArgs(int requestCode, string[] permissions, [GeneratedEnum]Permission[] grantResults)
        {
            RequestCode = requestCode;
            Permissions = permissions;
            GrantResults = grantResults;
        }
        public int RequestCode { get; set; }
        public string[] Permissions { get; set; }
        public Permission[] GrantResults { get; set; }
    }
}
