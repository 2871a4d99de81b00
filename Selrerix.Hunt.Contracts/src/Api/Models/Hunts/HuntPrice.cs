/*
 * Holds a computed booking price split into accommodation, trophy fee, extras, other fee and
 * package parts, each with and without discount where both exist. It also holds the deposit and
 * final-payment split with their dates and the promo-code outcome.
 */
namespace Selrerix.Hunt.Api.Models.Hunts;

public class HuntPrice
{

    public Currency Currency { get; set; }

    public int TourDuration { get; set; }
    public int ChargeableDaysCount { get; set; }

    public decimal AccommodationPrice { get; set; }
    public decimal AccommodationPriceWithDiscount { get; set; }

    public decimal TrophyFee { get; set; }
    public decimal TrophyFeeWithDiscount { get; set; }

    public decimal ExtraPaidServicesPrice { get; set; }
    public decimal OtherFee { get; set; }

    public decimal PackagePrice { get; set; }
    public decimal PackagePriceWithDiscount { get; set; }

    public decimal TotalPrice { get; set; }
    public decimal TotalPriceWithDiscount { get; set; }
    public decimal Deposit { get; set; }
    public DateTime? DepositDate { get; set; }
    public decimal FinalPayment { get; set; }
    public DateTime? FinalPaymentDate { get; set; }



    /// <summary>
    /// OriginalCurrency pairs with OriginalTotalPriceWithDiscount, a figure kept alongside
    /// TotalPriceWithDiscount, which is expressed in Currency.
    /// </summary>
    public Currency OriginalCurrency { get; set; }

    public decimal OriginalTotalPriceWithDiscount { get; set; }
    public decimal TotalPriceWithDiscountUsd { get; set; }


    /// <summary>
    /// All promo fields are nullable, so a price can carry no promo result. The absolute discount
    /// has its own currency, separate from Currency.
    /// </summary>
    public int? PromoPercentageDiscount { get; set; }
    public decimal? PromoAbsoluteDiscount { get; set; }
    public Currency? PromoDisscountCurrency { get; set; }
    public string? PromoCodeError { get; set; }

    /// <summary>
    /// Marked Obsolete, so any code that still reads or writes it gets a compiler warning.
    /// </summary>
    [Obsolete] public IList<DateTime> UnavailableDates { get; set; }
}
