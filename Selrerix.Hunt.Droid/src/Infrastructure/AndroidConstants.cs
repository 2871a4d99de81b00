/*
 * Compile-time string constants holding the App Center key, Sentry DSN, and the Facebook client id
 * and redirect and Google client id.
 */
namespace Selrerix.Hunt.Droid.Infrastructure
{
    public static class AndroidConstants
    {
        public const string AppCenterKey = "<app-center-key>";
        public const string SentryDsn = "<sentry-dsn>";
        public const string FacebookClientId = "<facebook-app-id>";
        public const string FacebookClientRedirect = "fb<facebook-app-id>";
        public const string GoogleClientId = "<google-client-id>";
    }
}
