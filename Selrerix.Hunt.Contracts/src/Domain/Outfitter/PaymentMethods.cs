/*
 * Flags, one bit per payment method; for example, Cash|CreditCard = 1+8 = 9. Paypal displays as
 * PayPal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Outfitter;

[Flags]
public enum PaymentMethods
{
    [Display(Name = "Cash")] Cash = 1 << 0,
    [Display(Name = "Bank transfer")] BankTransfer = 1 << 1,
    [Display(Name = "Check")] Check = 1 << 2,
    [Display(Name = "Credit card")] CreditCard = 1 << 3,
    [Display(Name = "PayPal")] Paypal = 1 << 4
}
