/*
 * Lists hunts for the user named through Extend, with optional territory, sales market, state,
 * hidden and text filters. Each item holds the hunt's id, name, state, incomplete components,
 * territory, sales market, period, image, expiration date and minimum price.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.SalesMarkets;
using Selrerix.Hunt.Dto.Territories;
using Selrerix.Serialization;
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class GetHuntsRequest : ISelrerixRequest<GetHuntsResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName {get;private set;}

    public int? TerritoryId { get; set; }

    public int? SalesMarketId { get; set; }

    /// <summary>
    /// The nullable enum and bool filters let a request leave the state or the hidden flag unset
    /// instead of forcing a value.
    /// </summary>
    public HuntState? State { get; set; }
    
    public bool? IsHidden {get;set;}

    public string Query { get; set; }
}

public class GetHuntsResponse : ISelrerixResponse
{
    public IList<HuntDto> Items { get; set; }

    public class HuntDto
    {
        public int Id { get; set; }

        public string Name {get;set;}

        public HuntState State {get;set;}

        [SingleFlagValue]
        public HuntComponents IncompleteComponents { get; set; }

        public TerritoryItemDto Territory {get;set;}

        public SalesMarketItemDto SalesMarket {get;set;}
        
        public RangeDto<DateTime> PeriodRange { get; set; }
        
        public bool IsPackage { get; set; }

        public bool IsHidden {get;set;}
        
        public ImageV2Dto Image { get; set; }

        /// <summary>
        /// Not nullable, so every item carries an expiration date.
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        
        public HuntMinPriceDto Price { get; set; }
    }
}
