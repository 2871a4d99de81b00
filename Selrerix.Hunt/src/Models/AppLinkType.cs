/*
 * Kinds of incoming app link; None is the default zero value.
 */
namespace Selrerix.Hunt.Models;

public enum AppLinkType
{
    None,
    StripePaymentCompleted
}
