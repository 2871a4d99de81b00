/*
 * Declares every server and web address the app needs, returned as strings. Fixed endpoints are
 * read-only properties. Endpoints that depend on an id, a search filter or a request object are
 * methods returning the built URL. The members cover accounts and login, profiles, chats, push
 * devices, hunts and favorites, bookings for both hunter and outfitter roles, calendar,
 * subscriptions, reviews, payments and videos. The two booking request names at the top are
 * aliased to the Hunter types, so unqualified uses below mean hunter requests.
 */
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.MobileApp;
using GetBookingDetailsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingDetailsRequest;
using GetBookingsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingsRequest;

namespace Selrerix.Hunt.Services
{
    public interface IUrlService
    {
        string HomeUrl { get; }

        string ForgotPasswordUrl { get; }

        string TermsAndConditionsUrl { get; }

        string PrivacyPolicyUrl { get; }

        string SubscriptionsInfoUrl { get; }

        /// <summary>
        /// ApiRootUrl and Api2RootUrl are two separate base addresses; nothing in this contract
        /// ties any endpoint member to either one.
        /// </summary>
        string ApiRootUrl { get; }

        string Api2RootUrl { get; }


        string LoginUrl { get; }

        string ExternalLoginUrl { get; }

        string SecretLoginUrl { get; }

        string RefreshTokensUrl { get; }

        /// <summary>
        /// Unlike the fixed refresh endpoint above, revocation takes a request object, so its
        /// address varies with that request.
        /// </summary>
        string RevokeRefreshTokenUrl(RevokeRefreshTokenRequest request);

        string LogoutUrl { get; }

        string AccountUrl { get; }

        string DeleteAccountUrl(DeleteAccountRequest request);

        string AccountNotificationsUrl(GetNotificationsRequest request);

        string HunterProfileUrl { get; }

        string HunterPhotoUrl { get; }

        string OutfitterProfileUrl { get; }
        string OutfitterNotificationPreferencesUrl { get; }
        string OutfitterPhotoUrl { get; }

        string RegisterHunterUrl { get; }
        string CreateHunterUrl { get; }

        string RegisterOutfitterUrl { get; }


        string ConfirmEmailUrl { get; }

        string AccountEmailUrl { get; }
        string AccountResetPasswordUrl { get; }
        string AccountPasswordUrl { get; }

        string ChatsUrl { get; }
        /// <summary>
        /// ChatsUrl is the collection address, while this one is bound to a single chat by its
        /// numeric id.
        /// </summary>
        string ChatUrl(int id);
        string ChatFilesUrl { get; }
        /// <summary>
        /// FindChatOutfitter and FindChatHunter take the same FindChatRequest type but give
        /// separate role-specific addresses.
        /// </summary>
        string FindChatOutfitter(FindChatRequest request);
        string FindChatHunter(FindChatRequest request);
        string ChatAskOutfitter { get; }
        string ChatAskHunter { get; }
        string ChatsWithLeadsUrl(GetChatsWithLeadsRequest request);
        string ReportChatLeadsUrl { get; }

        string RegisterNotificationDeviceUrl { get; }

        /// <summary>
        /// Registration is a fixed address, but unregistering needs the device registration id as a
        /// string.
        /// </summary>
        string UnregisterNotificationDeviceUrl(string id);

        string DictionariesUrl { get; }


        /// <summary>
        /// Hunt search pages by offset and count with a sort category, unlike the index and size
        /// paging used by ITerritoriesService.
        /// </summary>
        string HuntsUrl(Api.Models.Hunts.HuntSearchFilter filter, int offset, int count, SortCategory sort);

        string HuntsMapUrl(Api.Models.Hunts.HuntSearchFilter filter);

        /// <summary>
        /// The details address takes the active search filter as well as the hunt id, so the same
        /// hunt can yield different URLs under different filters.
        /// </summary>
        string HuntDetailsUrl(int huntId, Api.Models.Hunts.HuntSearchFilter filter);

        string HuntPhotosUrl(int huntId);

        string HuntReviewsUrl(int huntId);

        /// <summary>
        /// Two overloads: one prices from full booking parameters, the other from the hunt id
        /// alone.
        /// </summary>
        string HuntPriceUrl(Api.Models.Hunts.BookingParameters bookingParameters);

        string HuntPriceUrl(int huntId);

        string HunterVouchersUrl { get; }

        string ApplicableCouponsUrl(GetApplicableCouponsRequest request);

        string CombineGiftCardsUrl { get; }

        string FavoriteHuntsUrl { get; }

        string FavoriteHuntUrl(int huntId);

        /// <summary>
        /// Adding or reading one favorite uses a hunt id, but deletion takes a request object
        /// instead.
        /// </summary>
        string FavoriteHuntsDeleteUrl(Api.Models.FavoriteTours.DeleteTourFromFavoritesRequest request);

        string TestimonialsUrl { get; }

        string HuntBookDetailsUrl(GetHuntBookDetailsRequest request);
        string HuntBookingUrl { get; }
        string BookingReceiptUrl(string bookingId);


        /// <summary>
        /// This address needs both the booking id and the payment transaction id.
        /// </summary>
        string CompleteBookingTransactionUrl(string bookingId, string transactionId);


        /// <summary>
        /// Through the aliases at the top, both parameter types here are the Hunter booking
        /// requests.
        /// </summary>
        string HunterBookingsUrl(GetBookingsRequest request);
        string HunterBookingUrl(string bookingId, GetBookingDetailsRequest request);
        string HunterCancelBookingUrl(string bookingId);
        string HunterMoveBookingUrl(string bookingId);
        string HunterConfirmMoveBookingUrl(string bookingId);
        string HunterDeclineMoveBookingUrl(string bookingId);
        string HunterBookingTransactionUrl(string bookingId);

        /// <summary>
        /// Fully qualified because the short name GetBookingsRequest is aliased to the Hunter type
        /// in this file.
        /// </summary>
        string OutfitterBookingsUrl(Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingsRequest request);
        string OutfitterBookingUrl(string bookingId);
        string OutfitterConfirmBookingUrl(string bookingId);
        string OutfitterDeclineBookingUrl(string bookingId);
        string OutfitterCancelBookingUrl(string bookingId);
        string OutfitterMoveBookingUrl(string bookingId);
        string OutfitterBookingEventUrl(string bookingId);
        string OutfitterConfirmMoveBookingUrl(string bookingId);
        string OutfitterDeclineMoveBookingUrl(string bookingId);

        string OutfitterOutstandingBalanceUrl(GetOutstandingBalanceRequest request);

        string OutfitterTerritoriesUrl(GetTerritoriesRequest request);
        string OutfitterHuntsUrl(GetHuntsRequest request);
        string OutfitterUrl(int outfitterId, GetOutfitterRequest request);

        string OutfitterRatingUrl(int outfitterId);

        string ReviewsUrl(GetReviewsRequest request);

        string OutfitterCalendarCheckUrl{ get; }
        /// <summary>
        /// Two overloads: one shaped by a GetEventsRequest, one taking no arguments; single events
        /// are addressed by id below.
        /// </summary>
        string OutfitterCalendarEventsUrl(GetEventsRequest request);
        string OutfitterCalendarEventsUrl();
        string OutfitterCalendarEventUrl(int eventId);

        string HunterSubscriptionsUrl(GetSubscriptionsRequest request);
        string HunterSubscriptionUrl(int subscriptionId);
        string SearchFilterUrl(GetSearchFilterDetailsRequest request);


        /// <summary>
        /// The review address depends on the mobile app type and the device id.
        /// </summary>
        string AppReview(MobileAppType deviceType, string deviceId);

        string AppVersion { get; }

        string FriendInvitationUrl { get; }

        /// <summary>
        /// Stripe transaction start and fees have their own endpoints, separate from the generic
        /// transaction processing and payment-method addresses.
        /// </summary>
        string StripeStartTransactionUrl { get; }
        string ProcessTransactionUrl { get; }
        string AvailablePaymentMethodsUrl { get; }
        string StripeFeesUrl { get; }

        string PaymentsPdfUrl(GetPaymentsPdfRequest request);
        string CreateInvoiceUrl { get; }

        string VideosUrl(GetVideosRequest request);

        string VimeoUrl { get; }

    }
}
