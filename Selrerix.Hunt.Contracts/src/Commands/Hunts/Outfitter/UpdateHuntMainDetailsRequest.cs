/*
 * Updates a hunt's main details with the fields GetHuntMainDetailsResponse returns, except that
 * accommodations go as ids and territory, sales market and IsPackage are absent. Extend also sets
 * ProcessExpiration, a flag with no public setter.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.SalesMarkets;
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class UpdateHuntMainDetailsRequest : ISelrerixRequest<VoidResponse>
{
    /// <summary>
    /// The only way to set the hunt id, both user names and ProcessExpiration.
    /// </summary>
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

    public string Name {get;set;}

    public string Description {get;set;}

    public RangeDto<DateTime> PeriodRange {get;set;}

    public RangeDto<DateTime> BestPeriodRange {get;set;}

    public RangeDto<int> DurationInDaysRange {get;set;}

    public RangeDto<int> NumberOfHuntersRange {get;set;}

    public RangeDto<int> NumberOfGuestsRange {get;set;}

    public RangeDto<int> NumberOfPackages {get;set;}

    /// <summary>
    /// Takes int ids only, while the read side returns full accommodation items.
    /// </summary>
    public List<int> AccommodationIds {get;set;}

    public string AccommodationSuggestion { get; set; }

    public bool IsHidden {get;set;}
    
    public bool IsCancellationHunt { get; set; }

    public bool DisabledFriendly { get; set; }

    public bool OtcTagAvailable { get; set; }
    
    /// <summary>
    /// Nullable, so a request may carry no maximum active date.
    /// </summary>
    public DateTime? MaxActiveDate { get; set; }
}
