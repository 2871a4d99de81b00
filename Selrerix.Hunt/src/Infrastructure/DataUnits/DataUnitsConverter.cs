/*
 * Extension methods that turn API and model objects into SQLite row units and back, with one
 * ToUnit and one reverse method for each kind. Nested or whole objects are written as
 * Newtonsoft.Json text and read back with DeserializeObject, while ids, names and dates are copied
 * as plain columns. The reverse methods give null, or leave a property null, when the stored text
 * is null, and some also do so when it is empty. A round trip keeps only what was stored, so
 * territories and hunts come back with just Id and Name.
 */
using System.Collections.Generic;

using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Dto.Territories;
using Selrerix.Hunt.Models;

using Newtonsoft.Json;

using static Selrerix.Hunt.Commands.Calendar.Outfitter.GetEventsResponse;
using Chat = Selrerix.Hunt.Models.Chat;
using ChatMessage = Selrerix.Hunt.Models.ChatMessage;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public static class DataUnitsConverter
    {
        #region Chats
        /// <summary>
        /// Each nested object becomes its JSON text, and a null one stays null rather than the text
        /// "null", which is the case ToModel checks for; a chat with no Interlocutor gives
        /// Interlocutor = null in the unit.
        /// </summary>
        public static ChatUnit ToUnit(this Chat chatModel)
        {
            return new ChatUnit
            {
                Id = chatModel.Id,
                Title = chatModel.Title,
                QuestionPageUrl = chatModel.QuestionPageUrl,
                HuntId = chatModel.HuntId,
                CurrentParticipant = chatModel.CurrentParticipant != null ? JsonConvert.SerializeObject(chatModel.CurrentParticipant) : null,
                Interlocutor = chatModel.Interlocutor != null ? JsonConvert.SerializeObject(chatModel.Interlocutor) : null,
                Messages = chatModel.Messages != null ? JsonConvert.SerializeObject(chatModel.Messages) : null
            };
        }

        /// <summary>
        /// Reverses ToUnit by copying the scalar columns and parsing each JSON column only when it
        /// is non-null; Messages comes back as an IList of the Models ChatMessage chosen by the
        /// alias above.
        /// </summary>
        public static Chat ToModel(this ChatUnit chatUnit)
        {
            return new Chat
            {
                Id = chatUnit.Id,
                Title = chatUnit.Title,
                QuestionPageUrl = chatUnit.QuestionPageUrl,
                HuntId = chatUnit.HuntId,
                CurrentParticipant = chatUnit.CurrentParticipant != null ? JsonConvert.DeserializeObject<ChatParticipant>(chatUnit.CurrentParticipant) : null,
                Interlocutor = chatUnit.Interlocutor != null ? JsonConvert.DeserializeObject<ChatParticipant>(chatUnit.Interlocutor) : null,
                Messages = chatUnit.Messages != null ? JsonConvert.DeserializeObject<IList<ChatMessage>>(chatUnit.Messages) : null
            };
        }
        #endregion

        #region Bookings
        /// <summary>
        /// Fills only the list-item column and leaves BookingDetails null; Id is not set, so the
        /// auto-increment key is left to the database.
        /// </summary>
        public static HunterBookingUnit ToUnit(this GetBookingsResponse.Item bookingModel)
        {
            return new HunterBookingUnit
            {
                BookingId = bookingModel.PublicId,
                Booking = bookingModel != null ? JsonConvert.SerializeObject(bookingModel) : null
            };
        }

        /// <summary>
        /// Counterpart that fills only BookingDetails and leaves Booking null.
        /// </summary>
        public static HunterBookingUnit ToUnit(this GetBookingDetailsResponse bookingDetails)
        {
            return new HunterBookingUnit
            {
                BookingId = bookingDetails.PublicId,
                BookingDetails = bookingDetails != null ? JsonConvert.SerializeObject(bookingDetails) : null
            };
        }

        /// <summary>
        /// Null or empty Booking text gives null without parsing, so a unit written by the details
        /// overload yields null here.
        /// </summary>
        public static GetBookingsResponse.Item ToBookingModel(this HunterBookingUnit bookingUnit)
        {
            return !string.IsNullOrEmpty(bookingUnit.Booking) ?
                JsonConvert.DeserializeObject<GetBookingsResponse.Item>(bookingUnit.Booking) : null;
        }

        /// <summary>
        /// Same rule for the details column: a unit holding only list data returns null.
        /// </summary>
        public static GetBookingDetailsResponse ToBookingDetailsModel(this HunterBookingUnit bookingUnit)
        {
            return !string.IsNullOrEmpty(bookingUnit.BookingDetails) ?
                JsonConvert.DeserializeObject<GetBookingDetailsResponse>(bookingUnit.BookingDetails) : null;
        }

        /// <summary>
        /// Outfitter overloads split list and detail data the same way but serialize without a null
        /// test.
        /// </summary>
        public static OutfitterBookingUnit ToUnit(this Commands.Bookings.Outfitter.GetBookingsResponse.Item bookingModel)
        {
            return new OutfitterBookingUnit
            {
                BookingId = bookingModel.PublicId,
                Booking = JsonConvert.SerializeObject(bookingModel)
            };
        }

        public static OutfitterBookingUnit ToUnit(this Commands.Bookings.Outfitter.GetBookingDetailsResponse bookingModel)
        {
            return new OutfitterBookingUnit
            {
                BookingId = bookingModel.PublicId,
                BookingDetails = JsonConvert.SerializeObject(bookingModel)
            };
        }

        /// <summary>
        /// Null or empty text returns null, as in the hunter versions.
        /// </summary>
        public static Commands.Bookings.Outfitter.GetBookingsResponse.Item ToBookingModel(this OutfitterBookingUnit bookingUnit)
        {
            return !string.IsNullOrEmpty(bookingUnit.Booking) ?
                JsonConvert.DeserializeObject<Commands.Bookings.Outfitter.GetBookingsResponse.Item>(bookingUnit.Booking) : null;
        }

        public static Commands.Bookings.Outfitter.GetBookingDetailsResponse ToBookingDetailsModel(this OutfitterBookingUnit bookingUnit)
        {
            return !string.IsNullOrEmpty(bookingUnit.BookingDetails) ?
                JsonConvert.DeserializeObject<Commands.Bookings.Outfitter.GetBookingDetailsResponse>(bookingUnit.BookingDetails) : null;
        }
        #endregion

        #region Calendar
        /// <summary>
        /// Id, dates and territory id are copied into their own columns as well as into the full
        /// JSON copy; Item means GetEventsResponse.Item through the using static above.
        /// </summary>
        public static CalendarEventUnit ToUnit(this Item eventModel)
        {
            return new CalendarEventUnit
            {
                Id = eventModel.Id,
                From = eventModel.From,
                To = eventModel.To,
                TerritoryId = eventModel.TerritoryId,
                CalendarEvent = JsonConvert.SerializeObject(eventModel)
            };
        }

        /// <summary>
        /// Builds the item from the JSON copy alone and ignores the separate columns; it returns
        /// null only when CalendarEvent is null.
        /// </summary>
        public static Item ToEventItemModel(this CalendarEventUnit eventUnit)
        {
            return eventUnit.CalendarEvent != null ? JsonConvert.DeserializeObject<Item>(eventUnit.CalendarEvent) : null;
        }

        /// <summary>
        /// Only CalendarEventDetails is set; Id, From, To and TerritoryId keep their defaults of 0
        /// and DateTime.MinValue.
        /// </summary>
        public static CalendarEventUnit ToUnit(this GetEventResponse eventModel)
        {
            return new CalendarEventUnit
            {
                CalendarEventDetails = JsonConvert.SerializeObject(eventModel),
            };
        }

        /// <summary>
        /// Reads only the details column and returns null when it is null.
        /// </summary>
        public static GetEventResponse ToEventModel(this CalendarEventUnit eventUnit)
        {
            return eventUnit.CalendarEventDetails != null ? JsonConvert.DeserializeObject<GetEventResponse>(eventUnit.CalendarEventDetails) : null;
        }
        #endregion

        #region Territory
        /// <summary>
        /// Keeps only Id and Name, read through a cast to TerritoryItemDto, so other territory data
        /// is not stored.
        /// </summary>
        public static TerritoryUnit ToUnit(this GetTerritoriesResponse.TerritoryDto territory)
        {
            return new TerritoryUnit
            {
                Id = ((TerritoryItemDto)territory).Id,
                Name = ((TerritoryItemDto)territory).Name
            };
        }

        /// <summary>
        /// Builds an empty TerritoryDto and writes Id and Name through the same cast, so every
        /// other member keeps its default.
        /// </summary>
        public static GetTerritoriesResponse.TerritoryDto ToModel(this TerritoryUnit territoryUnit)
        {
            var territory = new GetTerritoriesResponse.TerritoryDto();
            ((TerritoryItemDto)territory).Id = territoryUnit.Id;
            ((TerritoryItemDto)territory).Name = territoryUnit.Name;
            return territory;
        }
        #endregion

        #region Hunt
        /// <summary>
        /// Hunts likewise keep only Id and Name, copied as plain columns with no JSON.
        /// </summary>
        public static HuntUnit ToUnit(this GetHuntsResponse.HuntDto tour)
        {
            return new HuntUnit
            {
                Id = tour.Id,
                Name = tour.Name
            };
        }

        public static GetHuntsResponse.HuntDto ToModel(this HuntUnit tourUnit)
        {
            return new GetHuntsResponse.HuntDto
            {
                Id = tourUnit.Id,
                Name = tourUnit.Name
            };
        }
        #endregion

        #region Voucher
        /// <summary>
        /// The whole voucher goes into one JSON column; Id is not set, so the auto-increment key is
        /// left to the database.
        /// </summary>
        public static VoucherUnit ToUnit(this GetVouchersResponse.VoucherItemDto voucher)
        {
            return new VoucherUnit
            {
                Voucher = JsonConvert.SerializeObject(voucher)
            };
        }

        public static GetVouchersResponse.VoucherItemDto ToModel(this VoucherUnit unit)
        {
            return unit.Voucher != null ? JsonConvert.DeserializeObject<GetVouchersResponse.VoucherItemDto>(unit.Voucher) : null;
        }
        #endregion

        #region Subscription
        /// <summary>
        /// Tags become a JSON array, so a list of a and b is stored as ["a","b"]; a null list stays
        /// null, and ImageUrl is copied unchanged.
        /// </summary>
        public static SubscriptionUnit ToUnit(this GetSubscriptionsResponse.SubscriptionDto subscription)
        {
            return new SubscriptionUnit
            {
                Id = subscription.Id,
                Tags = subscription.Tags != null ? JsonConvert.SerializeObject(subscription.Tags) : null,
                ImageUrl = subscription.ImageUrl
            };
        }

        /// <summary>
        /// Null or empty Tags text gives null Tags rather than an empty list; Id and ImageUrl are
        /// copied back unchanged.
        /// </summary>
        public static GetSubscriptionsResponse.SubscriptionDto ToModel(this SubscriptionUnit subscriptionUnit)
        {
            return new GetSubscriptionsResponse.SubscriptionDto
            {
                Id = subscriptionUnit.Id,
                Tags = !string.IsNullOrEmpty(subscriptionUnit.Tags) ? JsonConvert.DeserializeObject<IList<string>>(subscriptionUnit.Tags) : null,
                ImageUrl = subscriptionUnit.ImageUrl
            };
        }
        #endregion
    }
}
