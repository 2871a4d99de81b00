/*
 * Describes a hunt's main details as they are read back: name, description, territory, sales
 * market, date and count ranges, accommodations and visibility flags. UpdateHuntMainDetailsRequest
 * sends the same values, but it sends accommodations as ids and has no territory or sales market.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class GetHuntMainDetailsResponse : ISelrerixResponse
{
    public string Name {get;set;}
    
    public string Description {get;set;}
    
    public TerritoryItemDto Territory {get;set;}
    
    public SalesMarketItemDto SalesMarket {get;set;}
    
    public RangeDto<DateTime> PeriodRange {get;set;}
    
    public RangeDto<DateTime> BestPeriodRange {get;set;}
    
    public RangeDto<int> DurationInDaysRange {get;set;}

    public RangeDto<int> NumberOfHuntersRange {get;set;}
    
    public RangeDto<int> NumberOfGuestsRange {get;set;}
    
    public bool IsPackage {get;set;}
    
    public RangeDto<int> NumberOfPackages {get;set;}
    
    /// <summary>
    /// Holds full accommodation items here, while the update request takes only their int ids.
    /// </summary>
    public List<AccommodationItemDto> Accommodations { get; set; }
    
    public string AccommodationSuggestion { get; set; } 
    
    /// <summary>
    /// Nullable, so a hunt can have no maximum active date.
    /// </summary>
    public DateTime? MaxActiveDate { get; set; }

    public bool IsHidden { get; set; }
    
    public bool IsCancellationHunt { get; set; }

    public bool DisabledFriendly { get; set; }

    public bool OtcTagAvailable { get; set; }
}
