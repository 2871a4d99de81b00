/*
 * Updates a hunt's pricing terms with the fields GetHuntTermsResponse returns, except Currency and
 * IsPackage. Extend sets the hunt id, both user names and ProcessExpiration, and none of these has
 * a public setter.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Hunts;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class UpdateHuntTermsRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName, string realUserName, bool processExpiration)
    {
        HuntId = huntId;
        UserName = userName;
        RealUserName = realUserName;
        ProcessExpiration = processExpiration;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public string RealUserName { get; private set; }

    public bool ProcessExpiration { get; private set; }

    /// <summary>
    /// Rates, the package price and the fee are decimal, which keeps money amounts free of binary
    /// floating-point rounding.
    /// </summary>
    public decimal HunterRate {get;set;}

    public decimal GuestRate {get;set;}

    public decimal PackagePrice { get; set; }

    public decimal OtherFee {get;set;}

    public string OtherFeeIncludes {get;set;}

    public DepositStructureDto DepositStructure {get;set;}

    public FinalPaymentStructureDto FinalPaymentStructure {get;set;}

    public DiscountDto Discount {get;set;}

    public bool ChargeAccommodationRateArrivalDay {get;set;}

    public bool ChargeAccommodationRateDepartureDay {get;set;}

    public bool ChargeHuntDailyRateArrivalDay {get;set;}

    public bool ChargeHuntDailyRateDepartureDay {get;set;}

    /// <summary>
    /// Two separate lists keep the services included in the price apart from those not included.
    /// </summary>
    public List<LinkedListItemDto> ServicesIncludedInPrice {get;set;}

    public List<LinkedListItemDto> ServicesNotIncludedInPrice {get;set;}

    public string PaymentNotes {get;set;}

    public string Wounding {get;set;}

    public string Cancellation {get;set;}

    /// <summary>
    /// A plain bool, so a request always states whether the hunt is instantly bookable.
    /// </summary>
    public bool InstantlyBookable {get;set;}
}
