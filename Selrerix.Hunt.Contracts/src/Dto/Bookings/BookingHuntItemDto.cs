/*
 * Hunt summary inside a booking: name, hunting method, package flag, territory and images;
 * BookingHuntDto extends it.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingHuntItemDto
    {
        public string Name { get; set; }

        [SingleFlagValue]
        public HuntingMethods HuntingMethods { get; set; }

        public bool IsPackage { get; set; }

        public BookingTerritoryDto Territory { get; set; }

        public IList<ImageV2Dto> Images { get; set; }

        #region Obsolete

        /// <summary>
        /// FinalPaymentStructureDto.Period, reached through the derived type, has this same enum
        /// type.
        /// </summary>
        [Obsolete("2024-07-12")]
        public FinalPaymentPeriod FinalPaymentPeriod { get; set; }

        #endregion
    }
}
