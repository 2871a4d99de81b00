/*
 * Three search filter view modes: hunt search, or creating or editing a subscription.
 */
namespace Selrerix.Hunt.Models
{
    public enum SearchFilterViewType
    {
        HuntsSearch,
        CreateSubscription,
        EditSubscription
    }
}
