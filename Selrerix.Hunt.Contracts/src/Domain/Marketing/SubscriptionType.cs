/*
 * Long-backed flags for email subscriptions. Each bit pairs a short Display name with a longer
 * Description sentence. Choices combine into one value; for example,
 * Marketing|SubscriptionHotOffersBlast = 1+4 = 5, and 0 means none.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Marketing;

/// <summary>
///     Type of subscription
/// </summary>
[Flags]
public enum SubscriptionType : long
{
    [Display(Name = "Marketing delivery")]
    [Description("Receive best deals carefully selected by our support team.")]
    Marketing = 1L << 0,

    [Display(Name = "Subscription suggestions")]
    [Description("Receive suggestions on subscriptions based on your interests (applied only if you don't have personal subscriptions). One time per three months.")]
    SubscriptionSuggestions = 1L << 1,

    [Display(Name = "Hot offers for subscriptions")]
    [Description("Receive emails with last minute and discount hunts matching one of your subscriptions as soon as these offers get listed on our site.")]
    SubscriptionHotOffersBlast = 1L << 2,

    /// <summary>
    /// The Descriptions of this member and of SubscriptionSuggestions say they apply only when no
    /// personal subscriptions exist, and they also state a sending interval.
    /// </summary>
    [Display(Name = "Hot offers delivery")]
    [Description("Receive emails with last minute and discount hunts periodically if you don't have any personal subscriptions. One time per two weeks.")]
    NoSubsHotOffersDelivery = 1L << 3,

    [Display(Name = "Improve your subscription suggestions")]
    [Description("Receive an email with suggestions on subscriptions' improvements if you don't receieve matches. One time per three months.")]
    SubscriptionWidenSuggestions = 1L << 4
}
