/*
 * BankTransfer is zero, so an unset payout method reads BankTransfer.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Outfitter;

public enum PayoutMethod
{
    [Display(Name = "Bank transfer")]
    BankTransfer = 0,
    
    [Display(Name = "Check")] Check = 1,
    [Display(Name = "Stripe")] Stripe = 2
}
