/*
 * Declares the app's web API contract: a small notification-kind enum, then one interface whose
 * members are mostly asynchronous calls that take request objects and return response objects or
 * plain Tasks. Authentication members come first, including two synchronous void setters for an
 * auth cookie and JWT tokens. Four events and a read-only request count are exposed for observers.
 * The remaining calls are grouped by regions into hunter-side calls, outfitter-side calls, and
 * shared areas such as subscriptions, mobile app, payments and videos. Many request and response
 * names exist in several imported namespaces, so the using aliases above fix which type each short
 * name binds to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Api.Models.Authentication;
using Selrerix.Hunt.Api.Models.FavoriteTours;
using Selrerix.Hunt.Api.Models.MobileApp;
using Selrerix.Hunt.Commands;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Commands.FriendInvitation.Hunter;
using Selrerix.Hunt.Commands.GiftCards.Hunter;
using Selrerix.Hunt.Commands.Hunters;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.Notifications.User;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.MobileApp;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Commands.Hunters.Hunter;
using Selrerix.Hunt.Commands.MobileApp;
using Selrerix.Hunt.Commands.Security;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Commands.Stripe;
using Selrerix.Hunt.Api.Models.Bookings;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Api.Models.Notifications;
using Selrerix.Hunt.Api.Models.Reviews;
using Chat = Selrerix.Hunt.Api.Models.Chats.Chat;
using ChatMessage = Selrerix.Hunt.Api.Models.Chats.ChatMessage;
using GetPersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoRequest;
using GetPersonalInfoResponse = Selrerix.Hunt.Commands.Hunters.Hunter.GetPersonalInfoResponse;
using UpdatePersonalInfoRequest = Selrerix.Hunt.Commands.Hunters.Hunter.UpdatePersonalInfoRequest;
using GetPersonalInfoV2Request = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Request;
using GetPersonalInfoV2Response = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetPersonalInfoV2Response;
using GetNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesRequest;
using GetNotificationPreferencesResponse = Selrerix.Hunt.Commands.Outfitters.Outfitter.GetNotificationPreferencesResponse;
using UpdateNotificationPreferencesRequest = Selrerix.Hunt.Commands.Outfitters.Outfitter.UpdateNotificationPreferencesRequest;
using CreateBookingRequest = Selrerix.Hunt.Commands.Bookings.CreateBookingRequest;
using CreateBookingResponse = Selrerix.Hunt.Commands.Bookings.CreateBookingResponse;
using ExternalLoginRequest = Selrerix.Hunt.Api.Models.Authentication.ExternalLoginRequest;
using ResetPasswordRequest = Selrerix.Hunt.Api.Models.Authentication.ResetPasswordRequest;
using GetBookingDetailsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingDetailsRequest;
using GetBookingsRequest = Selrerix.Hunt.Commands.Bookings.Hunter.GetBookingsRequest;
using CreateTransactionRequest = Selrerix.Hunt.Commands.Bookings.Hunter.CreateTransactionRequest;
using CreateTransactionResponse = Selrerix.Hunt.Commands.Bookings.Hunter.CreateTransactionResponse;

namespace Selrerix.Hunt.Services
{
    /// <summary>
    /// The members have no explicit values, so they are Info = 0, Error = 1 and None = 2. That
    /// makes default(NotificationType) and any unassigned field Info, not None. Inserting or
    /// reordering members changes these numbers for any code that stores or casts them.
    /// </summary>
    public enum NotificationType
    {
        Info,
        Error,
        None
    }

    public interface IWebApiService
    {
        /// <summary>
        /// The contract exposes only a getter, so callers can read this count but never set it.
        /// </summary>
        int CurrentRequestsCount { get; }
        event EventHandler RequestStarted;
        event EventHandler RequestFinished;
        /// <summary>
        /// Unlike the other three events, which use plain EventHandler, this one hands its handlers
        /// a JwtTokens value as the event argument.
        /// </summary>
        event EventHandler<JwtTokens> TokensRefreshed;
        event EventHandler TokensRefreshFailed;

        /// <summary>
        /// The result pairs a string with the LoginResponse. By tuple order, callers read the
        /// string as Item1 and the response as Item2. Besides the credentials and secret,
        /// useRefreshToken is the only login option.
        /// </summary>
        Task<Tuple<string, LoginResponse>> Login(string userName, string password, string secret, bool useRefreshToken);
        /// <summary>
        /// Returns the same tuple shape as Login, so both login paths can share result handling.
        /// </summary>
        Task<Tuple<string, LoginResponse>> ExternalLogin(ExternalLoginRequest request);
        Task SecretLogin(SendLoginSecretRequest request);
        Task<RefreshTokensResponse> RefreshTokens(RefreshTokensRequest request);
        Task RevokeRefreshToken(RevokeRefreshTokenRequest request);
        Task Logout();
        /// <summary>
        /// These two setters are the only non-property, non-event members that are synchronous;
        /// they return void rather than a Task.
        /// </summary>
        void SetAuthCookie(string authCookieValue);
        void SetJwtToken(JwtTokens tokens);

        #region Охотник

        #region Security

        Task<GetAccountResponse> GetAccount();
        Task DeleteAccount(DeleteAccountRequest request);

        #endregion

        #region Notifications

        Task<GetNotificationsResponse> GetAccountNotifications(GetNotificationsRequest request);

        #endregion
        
        #region PersonalInfo

        /// <summary>
        /// GetPersonalInfoRequest and its response resolve through the aliases to the
        /// Hunters.Hunter types. The outfitter calls below use the V2 types from
        /// Outfitters.Outfitter, so renaming or removing an alias changes which type these
        /// signatures mean.
        /// </summary>
        Task<GetPersonalInfoResponse> GetHunterPersonalInfo(GetPersonalInfoRequest request);
        Task UpdateHunterPersonalInfo(UpdatePersonalInfoRequest request);
        /// <summary>
        /// Hunter and outfitter photo uploads share UploadFileRequest and UploadFileResponse, so
        /// changing either type affects both paths.
        /// </summary>
        Task<UploadFileResponse> UploadHunterPhoto(UploadFileRequest request);
        Task<GetPersonalInfoV2Response> GetOutfitterPersonalInfo(GetPersonalInfoV2Request request);
        Task UpdateOutfitterPersonalInfo(UpdatePersonalInfoV2Request request);
        Task<UploadFileResponse> UploadOutfitterPhoto(UploadFileRequest request);
        Task<GetNotificationPreferencesResponse> GetOutfitterNotificationPreferences(GetNotificationPreferencesRequest request);
        Task UpdateOutfitterNotificationPreferences(UpdateNotificationPreferencesRequest request);

        #endregion

        #region Authentication

        Task<HunterRegistrationResponse> RegisterHunter(HunterRegistrationRequest request);
        Task CreateHunter(CreateHunterRequest request);
        Task RegisterOutfitter(NewOutfitterRequest request);
        Task ConfirmEmail(ConfirmEmailRequest request);
        Task InitChangeEmail(SendChangeEmailTokenRequest request);
        Task ConfirmChangeEmail(ChangeEmailRequest request);
        Task InitResetPassword(InitResetPasswordRequest request);
        /// <summary>
        /// Of the password reset members, only this one returns data; InitResetPassword and
        /// ResetPassword complete as plain Tasks.
        /// </summary>
        Task<ValidatePasswordResetPinResponse> ConfirmResetPassword(ValidatePasswordResetPinRequest request);
        /// <summary>
        /// Through its alias, ResetPasswordRequest is the Api.Models.Authentication type rather
        /// than any same-named command type.
        /// </summary>
        Task ResetPassword(ResetPasswordRequest request);
        Task ChangePassword(ChangePasswordRequest request);
        Task SetPassword(SetPasswordRequest request);

        #endregion

        #region Chats

        /// <summary>
        /// Chat and ChatMessage bind through aliases to the Api.Models.Chats types, which keeps
        /// them apart from same-named types in the imported chat command namespaces.
        /// </summary>
        Task<IList<Chat>> GetChats();
        Task<Chat> GetChat(int id);
        Task<FindChatResponse> FindOutfitterChat(FindChatRequest request);
        Task<FindChatResponse> FindHunterChat(FindChatRequest request);
        /// <summary>
        /// Chats are addressed by int id, while the booking members below address bookings by
        /// string id.
        /// </summary>
        Task<ChatMessage> SendMessage(int id, ChatNewMessage message);
        Task MarkChatAsViewed(int id);
        /// <summary>
        /// Takes the file's URL as a string instead of a chat id, and hands the content back as a
        /// Stream.
        /// </summary>
        Task<Stream> DownloadChatFile(string fileUrl);
        /// <summary>
        /// Because the parameter uses params, callers may pass tuples inline or as an array. Each
        /// tuple pairs a string with the Stream to upload. Calling with no arguments passes an
        /// empty array, not null.
        /// </summary>
        Task<FileUploadResult[]> UploadChatFiles(params Tuple<string, Stream>[] files);
        Task<Chat> AskOutfitter(Question question);
        Task<Chat> AskHunter(Question question);

        #endregion

        #region User Chats

        Task<GetChatsWithLeadsResponse> GetChatsWithLeads(GetChatsWithLeadsRequest request);
        Task ReportChatLeads(ReportChatLeadsRequest request);

        #endregion

        #region Notifications

        /// <summary>
        /// Returns a string, and the matching UnregisterNotificationDevice takes a string
        /// registrationId.
        /// </summary>
        Task<string> RegisterNotificationDevice(RegistrationRequest request);
        Task UnregisterNotificationDevice(string registrationId);

        #endregion

        #region Hunts

        Task<GetSearchDictionariesResponse> GetSearchDictionaries();
        /// <summary>
        /// Paging is expressed by offset and count, and ordering by sort. The token is a nullable
        /// CancellationToken whose default is null, so callers may omit it.
        /// </summary>
        Task<HuntsListPage> GetHunts(
            HuntSearchFilter filter,
            int offset,
            int count,
            SortCategory sort,
            CancellationToken? cancellationToken = default
        );
        /// <summary>
        /// The map variant takes only the filter and an optional token: there is no offset, count
        /// or sort.
        /// </summary>
        Task<IList<HuntMapMarker>> GetMapHunts(HuntSearchFilter filter, CancellationToken? cancellationToken = default);
        Task<HuntDetails> GetHuntDetails(int huntId, HuntSearchFilter filter);
        Task<IList<string>> GetHuntPhotos(int huntId);
        Task<IList<Review>> GetHuntReviews(int huntId);
        /// <summary>
        /// Two price calls coexist. This one takes BookingParameters and accepts an optional
        /// cancellation token. GetHuntPrice takes a hunt id plus a request and cannot be cancelled
        /// through its signature.
        /// </summary>
        Task<HuntPrice> GetPrice(BookingParameters bookingParameters, CancellationToken? cancellationToken = default);
        Task<CalculateHuntPriceResponse> GetHuntPrice(int huntId, CalculateHuntPriceRequest request);

        #endregion

        #region Vouchers

        Task<GetVouchersResponse> GetHunterVouchers(GetVouchersRequest request);
        Task<GetApplicableCouponsResponse> GetApplicableCoupons(GetApplicableCouponsRequest request);
        Task CombineGiftCards(CombineGiftCardsRequest request);

        #endregion

        #region Favorite Tours

        Task<IList<HuntSearchResult>> GetFavoriteHunts();
        Task<IsFavoriteResponse> GetHuntIsFavorite(int huntId);
        Task AddHuntToFavorites(AddTourToFavoritesRequest request);
        Task RemoveHuntsFromFavorites(DeleteTourFromFavoritesRequest request);

        #endregion

        #region Reviews

        Task<GetTestimonialsResponse> GetTestimonials(GetTestimonialsRequest request);

        #endregion

        #region Bookings

        /// <summary>
        /// Each booking member that targets a single booking takes a string bookingId. Completing a
        /// transaction needs both that bookingId and the transactionId.
        /// </summary>
        Task<CreateBookingResponse> BookHunt(CreateBookingRequest request);
        Task<CreateTransactionResponse> CreateBookingTransaction(string bookingId, CreateTransactionRequest request);
        Task CompleteBookingTransaction(string bookingId, string transactionId, CompleteTransactionRequest request);
        Task<GetHuntBookDetailsResponse> GetBookHuntDetails(GetHuntBookDetailsRequest request);
        Task<BookingReceipt> GetBookingReceipt(string bookingId);
        Task<GetBookingsResponse> GetHunterBookings(GetBookingsRequest request);
        Task<GetBookingDetailsResponse> GetHunterBookingDetails(string bookingId, GetBookingDetailsRequest request);
        Task CancelHunterBooking(string bookingId, CancelBookingRequest request);
        Task MoveHunterBooking(string bookingId, MoveBookingRequest request);
        Task ConfirmMoveHunterBooking(string bookingId, ConfirmBookingMovementRequest request);
        Task DeclineMoveHunterBooking(string bookingId, DeclineBookingMovementRequest request);

        #endregion

        #endregion

        #region Организатор

        #region Bookings

        /// <summary>
        /// The outfitter booking types are written fully qualified because
        /// Commands.Bookings.Outfitter is not imported. Short names such as GetBookingsRequest
        /// resolve through the aliases to the Commands.Bookings.Hunter types instead.
        /// </summary>
        Task<Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingsResponse> GetOutfitterBookings(Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingsRequest request);
        /// <summary>
        /// Unlike the hunter-side GetHunterBookingDetails, this call takes only the bookingId and
        /// no request object.
        /// </summary>
        Task<Selrerix.Hunt.Commands.Bookings.Outfitter.GetBookingDetailsResponse> GetOutfitterBookingDetails(string bookingId);
        Task ConfirmOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.ConfirmBookingRequest request);
        Task DeclineOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.DeclineBookingRequest request);
        Task CancelOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.CancelBookingRequest request);
        Task MoveOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.MoveBookingRequest request);
        Task UpdateOutfitterBookingEvent(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.UpdateBookingEventRequest request);
        Task ConfirmMoveOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.ConfirmBookingMovementRequest request);
        Task DeclineMoveOutfitterBooking(string bookingId, Selrerix.Hunt.Commands.Bookings.Outfitter.DeclineBookingMovementRequest request);
        Task<GetOutstandingBalanceResponse> GetOutfitterOutstandingBalance(GetOutstandingBalanceRequest request);

        #endregion

        #region Territories

        Task<GetTerritoriesResponse> GetOutfitterTerritories(GetTerritoriesRequest request);

        #endregion

        #region Hunts

        Task<GetHuntsResponse> GetOutfitterHunts(GetHuntsRequest request);

        #endregion

        #region Outfitters

        Task<GetOutfitterResponse> GetOutfitter(int outfitterId, GetOutfitterRequest request);

        #endregion

        #region Reviews

        Task<GetOutfitterRatingResponse> GetOutfitterRating(int outfitterId, GetOutfitterRatingRequest request);
        Task<GetReviewsResponse> GetReviews(GetReviewsRequest request);

        #endregion

        #region Calendar

        Task CheckOutfitterCalendar(CheckCalendarRequest request);
        /// <summary>
        /// This is the only calendar call with a cancellation token. Its default of null is the
        /// same value the other optional tokens get from default.
        /// </summary>
        Task<GetEventsResponse> GetOutfitterCalendarEvents(GetEventsRequest request, CancellationToken? token = null);
        Task<GetEventResponse> GetOutfitterCalendarEvent(int eventId);
        Task CreateOutfitterCalendarEvent(CreateEventRequest request);
        Task UpdateOutfitterCalendarEvent(int eventId, UpdateEventRequest request);
        Task DeleteOutfitterCalendarEvent(int eventId);

        #endregion

        #endregion

        #region Notifications

        /// <summary>
        /// Despite this region's name, these members use subscription request types. Each call that
        /// targets a single subscription takes an int subscriptionId plus a request object,
        /// including the delete call.
        /// </summary>
        Task<GetSubscriptionsResponse> GetHunterSubscriptions(GetSubscriptionsRequest request);
        Task<GetSubscriptionResponse> GetHunterSubscription(int subscriptionId, GetSubscriptionRequest request);
        Task CreateHunterSubscription(CreateSubscriptionRequest request);
        Task UpdateHunterSubscription(int subscriptionId, UpdateSubscriptionRequest request);
        Task DeleteHunterSubscription(int subscriptionId, DeleteSubscriptionRequest request);

        #endregion

        #region SearchFilters

        Task<GetSearchFilterDetailsResponse> GetSearchFilterDetails(GetSearchFilterDetailsRequest request);

        #endregion

        #region MobileApp

        /// <summary>
        /// Reviews are keyed by the pair of deviceType and deviceId. SaveAppReview takes the same
        /// pair, then the request.
        /// </summary>
        Task<GetMobileAppReviewResponse> GetAppReview(MobileAppType deviceType, string deviceId);
        Task SaveAppReview(MobileAppType deviceType, string deviceId, SaveMobileAppReviewRequest request);
        Task<CheckMobileAppVersionResponse> CheckAppVersion(CheckMobileAppVersionRequest request);

        #endregion

        #region FriendInvitation

        Task<GetFriendInvitationDetailsResponse>  GetFriendInvitation (GetFriendInvitationDetailsRequest request);

        #endregion

        #region Payments

        Task<StartStripeTransactionResponse> StartStripeTransaction(StartStripeTransactionRequest request);
        Task<ProcessTransactionResponse> ProcessTransaction(ProcessTransactionRequest request);
        Task<GetAvailablePaymentMethodsResponse> GetAvailablePaymentMethods(GetAvailablePaymentMethodsRequest request);
        Task<GetStripeFeesResponse> GetStripeFees(GetStripeFeesRequest request);
        /// <summary>
        /// Like DownloadChatFile, this returns the raw Stream instead of a response object.
        /// </summary>
        Task<Stream> GetPaymentsPdf(GetPaymentsPdfRequest request);
        Task<CreateInvoiceResponse> CreateInvoice(CreateInvoiceRequest request);
        #endregion

        #region Videos

        Task<GetVideosResponse> GetVideos(GetVideosRequest request);

        #endregion

    }
}
