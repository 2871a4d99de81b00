/*
 * Returns a hunt's pricing terms: currency, hunter, guest and package prices, other fees, deposit,
 * final payment and discount structures, day-charge flags, included and excluded services, notes
 * and policy text. UpdateHuntTermsRequest carries the same fields except Currency and IsPackage.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Hunts;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class GetHuntTermsRequest : ISelrerixRequest<GetHuntTermsResponse>
{
    public void Extend(int huntId, string userName)
    {
        HuntId = huntId;
        UserName = userName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }
}

public class GetHuntTermsResponse : ISelrerixResponse
{
    public Currency Currency {get;set;}

    /// <summary>
    /// Money amounts here are decimal, which avoids binary floating-point rounding.
    /// </summary>
    public decimal HunterRate {get;set;}

    public decimal GuestRate {get;set;}
    
    public bool IsPackage {get;set;}

    public decimal PackagePrice { get; set; }

    public decimal OtherFee {get;set;}

    public string OtherFeeIncludes {get;set;}

    public DepositStructureDto DepositStructure {get;set;}

    public FinalPaymentStructureDto FinalPaymentStructure {get;set;}

    public DiscountDto Discount {get;set;}

    /// <summary>
    /// These four flags give, separately for the accommodation rate and the hunt daily rate,
    /// whether the arrival day and the departure day are charged.
    /// </summary>
    public bool ChargeAccommodationRateArrivalDay {get;set;}

    public bool ChargeAccommodationRateDepartureDay {get;set;}

    public bool ChargeHuntDailyRateArrivalDay {get;set;}

    public bool ChargeHuntDailyRateDepartureDay {get;set;}

    public List<LinkedListItemDto> ServicesIncludedInPrice {get;set;}

    public List<LinkedListItemDto> ServicesNotIncludedInPrice {get;set;}

    public string PaymentNotes {get;set;}

    public string Wounding {get;set;}

    public string Cancellation {get;set;}

    public bool InstantlyBookable {get;set;}
}
