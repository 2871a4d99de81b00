/*
 * Paged response listing a hunter's bookings, with one nested Item per booking. Each Item groups
 * the booking's public id, type, state and currency, its outfitter, its accommodation and species
 * orders, an optional hunt, an accommodation, deposit and final payment, the latest date-move
 * request, and review status. A block of flat properties marked Obsolete, such as ArrivalDate,
 * HuntName and AccommodationName, sits beside these grouped DTOs.
 */
using System.Text.Json.Serialization;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Reviews;

namespace Selrerix.Hunt.Commands.Bookings.Hunter
{
    public class GetBookingsResponse : PagedResponse<GetBookingsResponse.Item>, ISelrerixResponse
    {
        /// <summary>
        /// One booking row: the grouped DTOs come first, then the Obsolete flat fields.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// System.Text.Json neither writes nor reads Id, so the numeric id stays out of the
            /// JSON and PublicId is the identifier clients see.
            /// </summary>
            [JsonIgnore]
            public int Id { get; set; }
            public string PublicId { get; set; }

            public BookingType Type { get; set; }
            public BookingState BookingState { get; set; }
            public string BookingStateChangeReason { get; set; }
            public Currency Currency { get; set; }

            public BookingOutfitterDto Outfitter { get; set; }

            public BookingAccommodationOrderDto AccommodationOrder { get; set; }
            /// <summary>
            /// A list, so one booking can hold several species orders.
            /// </summary>
            public IList<BookingSpeciesOrderDto> SpeciesOrder { get; set; }

            #region Hunt properties
            
            /// <summary>
            /// Nullable, so a booking can exist without a hunt id; Hunt carries the hunt's display
            /// data next to it.
            /// </summary>
            public int? HuntId { get; set; }
            public BookingHuntItemDto Hunt { get; set; }

            #endregion
            
            #region Accommodation properties

            public AccommodationItemDto Accommodation { get; set; }

            #endregion

            #region Payment properties

            /// <summary>
            /// Deposit and final payment are separate DTOs, so each payment stage is set or left
            /// null on its own.
            /// </summary>
            public HunterDepositPaymentDto Deposit { get; set; }
            
            public HunterFinalPaymentDto FinalPayment { get; set; }

            #endregion

            /// <summary>
            /// A single DTO, so only one move request is exposed, not a history of them.
            /// </summary>
            public BookingDatesMoveRequestDto LastMoveDatesRequest { get; set; }

            /// <summary>
            /// A flag and the review itself, kept as two independent fields that clients read
            /// together.
            /// </summary>
            public bool CanReview { get; set; }
            public ReviewItemDto Review { get; set; }

            #region Obsolete properties

            /// <summary>
            /// Every property from here on is marked Obsolete, so code that uses them gets compiler
            /// warnings; the attribute alone does not stop them being serialized. ArrivalDate and
            /// DepartureDate are non-nullable and read DateTime.MinValue if never set.
            /// </summary>
            [Obsolete("2024-07-12")]
            public DateTime ArrivalDate { get; set; }

            [Obsolete("2024-07-12")]
            public DateTime DepartureDate { get; set; }

            [Obsolete("2024-07-12")]
            public int HuntersCount { get; set; }

            [Obsolete("2024-07-12")]
            public int GuestsCount { get; set; }

            [Obsolete("2024-07-12")]
            public FinalPaymentPeriod FinalPaymentPeriod { get; set; }

            [Obsolete("2024-07-12")]
            public string OutfitterCompanyName { get; set; }
            
            [Obsolete("2024-07-12")]
            public string CurrencyName { get; set; }

            /// <summary>
            /// Nullable enums, so an absent move request is told apart from any defined state or
            /// author.
            /// </summary>
            [Obsolete("2024-07-12")]
            public BookingMoveDatesRequestState? LastVersionVersionState { get; set; }

            [Obsolete("2024-07-12")]
            public BookingMoveDatesRequestAuthor? LastVersionAuthor { get; set; }

            [Obsolete("2024-07-12")]
            public DateTime? LastVersionArrivalDate { get; set; }

            [Obsolete("2024-07-12")]
            public DateTime? LastVersionDepartureDate { get; set; }
            
            [Obsolete("2024-07-12")]
            public BookingPaymentStructureDto PaymentStructure { get; set; }

            [Obsolete("2024-07-12")]
            public string HuntName { get; set; }

            [Obsolete("2024-07-12")]
            public IList<ImageV2Dto> HuntImages { get; set; }

            [Obsolete("2024-07-12")]
            public string TerritoryCountryName { get; set; }
            
            [Obsolete("2024-07-12")]
            public string TerritoryCountryRegionName { get; set; }
            
            [Obsolete("2024-07-12")]
            public string AccommodationName { get; set; }

            #endregion
        }
    }
}
