/*
 * Builds the website and API addresses the app calls from two configured roots, the website root
 * and the API v2 root. Website pages join the website root with a page path, and version-one
 * endpoints go through the inherited ConstructApiUrl with ApiRootUrl overridden to the website
 * root plus "api". Version-two endpoints go through ConstructApi2Url, which roots them at the
 * configured ApiRoot and places a "v" parameter first in their parameter list, 1 unless a caller
 * asks for another version. Request objects are turned into parameter lists by the inherited
 * ConstructUrlParams, while a few methods build lists by hand for filters, paging and indexed ids.
 */
using System.Collections.Generic;
using System.Linq;

using Selrerix.Hunt.Api.Models.FavoriteTours;
using Selrerix.Hunt.Api.Models.Hunts;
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
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.MobileApp;
using Selrerix.Mobile.Services;
using Selrerix.Hunt.Commands.Videos;
using GetBookingDetailsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingDetailsRequest;
using GetBookingsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingsRequest;

namespace Selrerix.Hunt.Services
{
    /// <summary>
    /// CombineUrl, ConstructUrlParams and the three-argument ConstructApiUrl used below come from
    /// UrlServiceBase.
    /// </summary>
    public class UrlService : UrlServiceBase, IUrlService
    {
        public const string ApiSlug = "api";
        /// <summary>
        /// Name of the parameter EndpointVersionExtendedParams puts first in every version-two
        /// URL's parameter list.
        /// </summary>
        public const string EndpointVersionParamName = "v";
        /// <summary>
        /// Version used when a version-two endpoint asks for none; in this class
        /// OutfitterProfileUrl is the only caller that passes 2.
        /// </summary>
        public const int EndpointVersionDefault = 1;

        private readonly IConfigurationService _configuration;

        public UrlService(IConfigurationService configuration)
        {
            _configuration = configuration;
        }

        #region IUrlService - Urls

        #region Website urls

        /// <summary>
        /// Every URL property here is expression-bodied, so it is rebuilt from the configuration on
        /// each read and follows any change to WebsiteRoot.
        /// </summary>
        public string HomeUrl => _configuration.WebsiteRoot;

        /// <summary>
        /// Website pages are the website root joined to a page path by CombineUrl, with no version
        /// parameter.
        /// </summary>
        public string ForgotPasswordUrl => CombineUrl(HomeUrl, "ForgotPassword");
        public string TermsAndConditionsUrl => CombineUrl(HomeUrl, "TermsAndConditions");
        public string PrivacyPolicyUrl => CombineUrl(HomeUrl, "PrivacyPolicy");

        public string SubscriptionsInfoUrl => CombineUrl(HomeUrl, "Hunting-Trips-Subscriptions");

        #endregion

        #region API urls

        /// <summary>
        /// Overrides the base class's API root with the website root joined to the "api" segment.
        /// </summary>
        public override string ApiRootUrl => CombineUrl(HomeUrl, ApiSlug);

        // API v2
        public string Api2RootUrl => _configuration.ApiRoot;


        // Authorization: login/logout
        public string LoginUrl => ConstructApiUrl("Auth/Login");
        public string ExternalLoginUrl => ConstructApiUrl("Auth/ExternalLogin");
        /// <summary>
        /// Login endpoints mix both families: ExternalLogin has no version parameter, while
        /// Session/Secret goes to the v2 root with v=1.
        /// </summary>
        public string SecretLoginUrl => ConstructApi2Url("Session/Secret");

        public string RefreshTokensUrl => ConstructApi2Url("Token");
        /// <summary>
        /// Same Token path as RefreshTokensUrl; the request is converted into parameters that
        /// follow v.
        /// </summary>
        public string RevokeRefreshTokenUrl(RevokeRefreshTokenRequest request) => ConstructApi2Url("Token", request);

        public string LogoutUrl => ConstructApiUrl("Auth/Logout");


        // Authorized user account: details and delete
        public string AccountUrl => ConstructApi2Url("Account");
        /// <summary>
        /// Shares the Account path with AccountUrl; only the parameters built from the request
        /// differ.
        /// </summary>
        public string DeleteAccountUrl(DeleteAccountRequest request) => ConstructApi2Url("Account", request);
        public string AccountNotificationsUrl(GetNotificationsRequest request) => ConstructApi2Url("Notifications", request);


        // Profile: Hunter profile management
        public string HunterProfileUrl => ConstructApi2Url("Hunter");
        public string HunterPhotoUrl => ConstructApi2Url("Hunter/Images");

        // Profile: Outfitter profile management
        public string OutfitterProfileUrl => ConstructApi2Url("Outfitter", null, 2);
        public string OutfitterNotificationPreferencesUrl => ConstructApi2Url("Outfitter/Notification-Preferences");
        public string OutfitterPhotoUrl => ConstructApi2Url("Outfitter/Images");

        // Profile: Hunter User Registration
        public string RegisterHunterUrl => ConstructApiUrl("Auth/Register");
        public string CreateHunterUrl => ConstructApi2Url("Hunter");

        // Profile: Outfitter User Registration
        public string RegisterOutfitterUrl => ConstructApiUrl("Auth/NewOutfitter");


        // Authorized user account: email change and confirmation
        public string ConfirmEmailUrl => ConstructApiUrl("Auth/ConfirmEmail");

        public string AccountEmailUrl => ConstructApi2Url("Account/Email");


        // Authorized user account: password change and restore
        public string AccountResetPasswordUrl => ConstructApiUrl("Auth/ResetPassword");

        public string AccountPasswordUrl => ConstructApi2Url("Account/Password");


        // Chat
        public string ChatsUrl => ConstructApiUrl("Chats");
        /// <summary>
        /// The chat id is interpolated into the path, so id 42 gives Chats/42 under the version-one
        /// family.
        /// </summary>
        public string ChatUrl(int id) => ConstructApiUrl($"Chats/{id}");
        public string ChatFilesUrl => ConstructApiUrl("Chats/UploadFiles");

        public string FindChatOutfitter(FindChatRequest request) => ConstructApi2Url("Outfitter/Chats/Find", request);
        public string FindChatHunter(FindChatRequest request) => ConstructApi2Url("Hunter/Chats/Find", request);

        public string ChatAskOutfitter => ConstructApiUrl("Chats/AskOutfitter");
        public string ChatAskHunter => ConstructApiUrl("Chats/AskHunter");

        /// <summary>
        /// The leads list and the leads report share one path; the list carries request parameters,
        /// the report only v=1.
        /// </summary>
        public string ChatsWithLeadsUrl(GetChatsWithLeadsRequest request) => ConstructApi2Url("Outfitter/Chats/Leads", request);
        public string ReportChatLeadsUrl => ConstructApi2Url("Outfitter/Chats/Leads");

        public string RegisterNotificationDeviceUrl => ConstructApiUrl("Notifications");
        public string UnregisterNotificationDeviceUrl(string id) => ConstructApiUrl($"Notifications/" + id);


        // Dictionaries
        public string DictionariesUrl => ConstructApi2Url("Dicts/Search");


        // Hunts: list of hunts with filter and sort
        public string HuntsUrl(HuntSearchFilter filter, int offset, int count, SortCategory sort)
        {
            // A null filter starts an empty list; otherwise offset, count and sort are appended
            // after the parameters ToUrlParams returned. Example: offset 20 and count 10 add
            // (offset, 20), (count, 10) and the sort value as the last three entries.
            var urlParams = filter?.ToUrlParams() ?? new List<KeyValuePair<string, object>>();

            urlParams.Add(new KeyValuePair<string, object>("offset", offset));
            urlParams.Add(new KeyValuePair<string, object>("count", count));
            urlParams.Add(new KeyValuePair<string, object>("sort", sort));

            return ConstructApiUrl("Hunts", urlParams);
        }

        // Hunts: list of hunts on the map with filter
        public string HuntsMapUrl(HuntSearchFilter filter)
        {
            // Same filter handling as HuntsUrl but with no paging or sort, so a null filter gives
            // the Map path with no parameters.
            var urlParams = filter?.ToUrlParams() ?? new List<KeyValuePair<string, object>>();

            return ConstructApiUrl("Map", urlParams);
        }


        // Hunts:  hunt details
        public string HuntDetailsUrl(int huntId, HuntSearchFilter filter) => ConstructApiUrl($"Hunts/{huntId}", filter?.ToUrlParams());


        // Hunts:  photos
        public string HuntPhotosUrl(int huntId) => ConstructApiUrl($"Hunts/{huntId}/Photos");


        // Hunts:  reviews
        public string HuntReviewsUrl(int huntId) => ConstructApiUrl($"Hunts/{huntId}/Reviews");


        // Hunts: benefits and price calculation
        public string HuntPriceUrl(BookingParameters bookingParameters) => ConstructApiUrl($"Hunts/{bookingParameters.HuntId}/Price", bookingParameters?.ToUrlParams());
        /// <summary>
        /// Overload by hunt id only, going to the v2 Price endpoint instead of the version-one one
        /// above that takes booking parameters.
        /// </summary>
        public string HuntPriceUrl(int huntId) => ConstructApi2Url($"Hunts/{huntId}/Price");


        // Hunter vouchers
        public string HunterVouchersUrl => ConstructApi2Url("Hunter/Vouchers");
        public string ApplicableCouponsUrl(GetApplicableCouponsRequest request) => ConstructApi2Url("Hunter/Vouchers/Applicable-Coupons", request);
        public string CombineGiftCardsUrl => ConstructApi2Url("Hunter/Vouchers/Combine-Gift-Cards");


        // Favorites
        public string FavoriteHuntsUrl => ConstructApiUrl("FavoriteTours");
        public string FavoriteHuntUrl(int huntId) => ConstructApiUrl($"FavoriteTours/{huntId}");
        /// <summary>
        /// Ids travel as indexed parameters named after the TourIds property, in list order: ids
        /// {5, 9} give (TourIds[0], 5) and (TourIds[1], 9); an empty list gives the bare
        /// FavoriteTours path.
        /// </summary>
        public string FavoriteHuntsDeleteUrl(DeleteTourFromFavoritesRequest request)
        {
            var bodyParams = new List<KeyValuePair<string, object>>();
            for (int i = 0; i < request.TourIds.Count(); i++)
            {
                bodyParams.Add(new KeyValuePair<string, object>($"{nameof(request.TourIds)}[{i}]", request.TourIds[i]));
            }

            return ConstructApiUrl("FavoriteTours", bodyParams);
        }


        // Testimonials
        public string TestimonialsUrl => ConstructApi2Url("Reviews/Testimonials");


        // Hunter bookings: details, create, list
        public string HuntBookDetailsUrl(GetHuntBookDetailsRequest request) => ConstructApi2Url("Bookings", request);
        /// <summary>
        /// Same Bookings path as HuntBookDetailsUrl, without request parameters.
        /// </summary>
        public string HuntBookingUrl => ConstructApi2Url("Bookings");
        /// <summary>
        /// Booking receipts use the version-one family with the booking id as a path segment.
        /// </summary>
        public string BookingReceiptUrl(string bookingId) => ConstructApiUrl("Bookings/" + bookingId);
        public string CompleteBookingTransactionUrl(string bookingId, string transactionId) => ConstructApi2Url($"Bookings/{bookingId}/Transactions/{transactionId}/Complete");

        /// <summary>
        /// The unqualified GetBookingsRequest resolves to the hunter type through the alias at the
        /// top; the outfitter list below names its own type in full.
        /// </summary>
        public string HunterBookingsUrl(GetBookingsRequest request) => ConstructApi2Url("Hunter/Bookings", request);
        public string HunterBookingUrl(string bookingId, GetBookingDetailsRequest request) => ConstructApi2Url("Hunter/Bookings/" + bookingId, request);
        public string HunterCancelBookingUrl(string bookingId) => ConstructApi2Url("Hunter/Bookings/" + bookingId + "/Cancel");

        /// <summary>
        /// Move, confirm-move and decline-move are separate action segments after the booking id,
        /// not parameters.
        /// </summary>
        public string HunterMoveBookingUrl(string bookingId) => ConstructApi2Url("Hunter/Bookings/" + bookingId + "/Move");
        public string HunterConfirmMoveBookingUrl(string bookingId) => ConstructApi2Url("Hunter/Bookings/" + bookingId + "/Confirm-Movement");
        public string HunterDeclineMoveBookingUrl(string bookingId) => ConstructApi2Url("Hunter/Bookings/" + bookingId + "/Decline-Movement");

        public string HunterBookingTransactionUrl(string bookingId) => ConstructApi2Url("Hunter/Bookings/" + bookingId + "/Transactions");


        // Outfitter bookings: details, accept, decline, cancel, list and reschedule bookings
        public string OutfitterBookingsUrl(Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingsRequest request) => ConstructApi2Url("Outfitter/Bookings", request);
        /// <summary>
        /// Each outfitter booking action is its own segment under Outfitter/Bookings/{id}, all
        /// carrying v=1.
        /// </summary>
        public string OutfitterBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId);
        public string OutfitterConfirmBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Confirm");
        public string OutfitterDeclineBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Decline");
        public string OutfitterCancelBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Cancel");
        public string OutfitterMoveBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Move");
        public string OutfitterBookingEventUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Calendar-Event");
        public string OutfitterConfirmMoveBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Confirm-Movement");
        public string OutfitterDeclineMoveBookingUrl(string bookingId) => ConstructApi2Url("Outfitter/Bookings/" + bookingId + "/Decline-Movement");

        public string OutfitterOutstandingBalanceUrl(GetOutstandingBalanceRequest request) => ConstructApi2Url("/Outfitter/Outstanding-Balance", request);


        // Outfitters Details URL
        public string OutfitterTerritoriesUrl(GetTerritoriesRequest request) => ConstructApi2Url("Outfitter/Territories", request);
        public string OutfitterHuntsUrl(GetHuntsRequest request) => ConstructApi2Url("Outfitter/Hunts", request);


        // Outfitter Details URL
        public string OutfitterUrl(int outfitterId, GetOutfitterRequest request) => ConstructApi2Url($"Outfitters/{outfitterId}", request);


        // Outfitter Hunts Rating URL
        public string OutfitterRatingUrl(int outfitterId) => ConstructApi2Url($"Outfitters/{outfitterId}/Rating");
        public string ReviewsUrl(GetReviewsRequest request) => ConstructApi2Url("Reviews", request);


        // Outfitter Calendar
        public string OutfitterCalendarCheckUrl => ConstructApi2Url("Outfitter/Calendar-Events/Check");
        /// <summary>
        /// With a request the events list gets filter parameters; the parameterless overload gives
        /// the same path with only v=1.
        /// </summary>
        public string OutfitterCalendarEventsUrl(GetEventsRequest request) => ConstructApi2Url("Outfitter/Calendar-Events", request);
        public string OutfitterCalendarEventsUrl() => ConstructApi2Url("Outfitter/Calendar-Events");
        public string OutfitterCalendarEventUrl(int eventId) => ConstructApi2Url($"Outfitter/Calendar-Events/{eventId}");


        // Hunter Subscriptions Url
        public string HunterSubscriptionsUrl(GetSubscriptionsRequest request) => ConstructApi2Url("Hunter/Subscriptions", request);
        public string HunterSubscriptionUrl(int subscriptionId) => ConstructApi2Url($"Hunter/Subscriptions/{subscriptionId}");


        public string SearchFilterUrl(GetSearchFilterDetailsRequest request) => ConstructApi2Url("Search-Filters", request);


        // Mobile application urls to download the app from mobile stores
        public string AppReview(MobileAppType deviceType, string deviceId) => ConstructApiUrl($"AppReviews/{deviceType}/{deviceId}");


        // Mobile application actuality urls
        public string AppVersion => ConstructApi2Url("/Mobile-App/Versions");


        // Friend invitation urls
        public string FriendInvitationUrl => ConstructApi2Url("/Hunter/Friend-Invitation");

        // Finance transactions
        public string StripeStartTransactionUrl => ConstructApi2Url("Fin/Transactions/Stripe");
        public string ProcessTransactionUrl => ConstructApi2Url("Fin/Transactions");
        public string AvailablePaymentMethodsUrl => ConstructApi2Url("Fin/Transactions/Payment-Methods");

        public string StripeFeesUrl => ConstructApi2Url("Stripe/Fees");

        public string PaymentsPdfUrl(GetPaymentsPdfRequest request) => ConstructApi2Url("Fin/Payments/Pdf", request);

        public string CreateInvoiceUrl => ConstructApi2Url("Fin/Invoices");


        // Outfitter videos
        public string VideosUrl(GetVideosRequest request) => ConstructApi2Url("Videos", request);

        /// <summary>
        /// A fixed external address, not derived from configuration.
        /// </summary>
        public string VimeoUrl => "https://vimeo.com";

        #endregion

        #endregion


        #region Construct API urls

        /// <summary>
        /// Overrides without changing behaviour; every version-one URL in this class still goes
        /// through the base implementation.
        /// </summary>
        protected override string ConstructApiUrl(string relativeUri, IList<KeyValuePair<string, object>> urlParams = null)
        {
            return base.ConstructApiUrl(relativeUri, urlParams);
        }


        /// <summary>
        /// Entry point for endpoints taking a request object, which is converted to a parameter
        /// list first. A literal null with a version, as in OutfitterProfileUrl, binds to the IList
        /// overload below instead, because IList is the more specific parameter type.
        /// </summary>
        private string ConstructApi2Url(string relativeUri, object request = null, int endpointVersion = EndpointVersionDefault)
        {
            return ConstructApi2Url(relativeUri, ConstructUrlParams(request), endpointVersion);
        }

        private string ConstructApi2Url(string relativeUri, IList<KeyValuePair<string, object>> urlParams, int endpointVersion = EndpointVersionDefault)
        {
            // Every version-two URL passes through here, so each one carries the v parameter and
            // is rooted at Api2RootUrl.
            return ConstructApiUrl(Api2RootUrl, relativeUri, EndpointVersionExtendedParams(urlParams, endpointVersion));
        }

        private IList<KeyValuePair<string, object>> EndpointVersionExtendedParams(IList<KeyValuePair<string, object>> urlParams, int endpointVersion)
        {
            var urlParamsExtended = urlParams ?? new List<KeyValuePair<string, object>>();
            // Inserting at index 0 keeps v ahead of all other parameters: [(id, 7)] with version 2
            // becomes [(v, 2), (id, 7)], and null becomes a list holding only v. A list that is
            // passed in is modified in place.
            urlParamsExtended.Insert(0, new KeyValuePair<string, object>(EndpointVersionParamName, endpointVersion));
            return urlParamsExtended;
        }

        #endregion
    }
}
