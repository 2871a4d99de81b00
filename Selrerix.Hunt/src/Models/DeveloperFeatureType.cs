/*
 * Six developer features, from Feedback to ShareLogs, numbered 0 to 5.
 */
namespace Selrerix.Hunt.Models
{
    public enum DeveloperFeatureType
    {
        Feedback,
        AppUpdate,
        Analytics,
        Biometrics,
        Notifications,
        ShareLogs
    }
}
