/*
 * Extends the hunt summary of BookingHuntItemDto with the terms of a booked hunt: wounding and
 * cancellation text, deposit and final payment structure, and included and excluded services as
 * linked list items.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingHuntDto : BookingHuntItemDto
    {
        public string Wounding { get; set; }
        
        public string Cancellation { get; set; }
        
        public DepositStructureDto DepositStructure { get; set; }
        
        public FinalPaymentStructureDto FinalPaymentStructure { get; set; }

        public IList<LinkedListItemDto> ServicesIncludedInPrice { get; set; }

        public IList<LinkedListItemDto> ServicesNotIncludedInPrice { get; set; }

        #region Obsolete
        /// <summary>
        /// Every member in this region is Obsolete, so uses still build but warn; PackageHunt sits
        /// beside the inherited IsPackage, and Id is nullable.
        /// </summary>
        [Obsolete("2024-07-12")]
        public string PaymentDetailsCancellation { get; set; }

        [Obsolete("2024-07-12")]
        public string TerritoryCountryName { get; set; }

        [Obsolete("2024-07-12")]
        public string TerritoryCountryRegionName { get; set; }

        [Obsolete("2024-07-12")]
        public bool PackageHunt { get; set; }

        [Obsolete("2024-07-12")]
        public int? Id { get; set; }

        [Obsolete("2024-07-12")]
        public string ImageUrl { get; set; }
        #endregion
    }
}
