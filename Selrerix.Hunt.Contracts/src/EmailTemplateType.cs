/*
 * Email template kinds with explicit numbers that do not follow declaration order: ChatNewMessage
 * is 32 yet sits between 2 and 3. Values reach 115, and 61, 67 and 68 are unused. Only some
 * members carry Display names, so any label lookup must handle a member without one. Obsolete
 * members keep their numbers, and using them in code draws a warning carrying the stated message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt;

/// <summary>
/// A new member needs a number not yet taken; reusing one makes the new name an alias, and
/// Enum.ToString may then return either name.
/// </summary>
public enum EmailTemplateType
{
    [Display(Name = "Hunter registration welcome")]
    HunterWelcome = 1,

    [Display(Name = "Hunter manual registration welcome")]
    HunterWelcomeManual = 2,

    ChatNewMessage = 32,

    ChatNewMessageSupport = 35,

    /// <summary>
    /// The Display text here shares no words with the member name, so searching by label will not
    /// find ChatHunterFirstMessageInChats.
    /// </summary>
    [Display(Name = "Why use SELRERIX")]
    ChatHunterFirstMessageInChats = 3,

    [Display(Name = "First message in chat, no response")]
    ChatFirstMessageNoResponseCustomer = 4,

    ChatFirstMessageNoResponseAdmin = 27,

    [Display(Name = "Chat reminder (customer)")]
    ChatCustomerReminder = 5,

    ChatOutfitterReminder = 34,

    [Display(Name = "New review (customer)")]
    NewReviewCustomer = 6,

    [Display(Name = "New review (outfitter)")]
    NewReviewOutfitter = 7,

    [Display(Name = "Outfitter introduction (customer)")]
    OutfitterIntroduction = 8,

    [Display(Name = "Subscription, new trips")]
    SubscriptionNewTrips = 9,

    [Display(Name = "Subscription created")]
    SubscribeCustomer = 10,

    [Display(Name = "Subscription suggestions")]
    SubscriptionSuggestions = 11,

    [Display(Name = "Subscription hot offers blast")]
    SubscriptionHotOffersBlast = 12,

    [Display(Name = "No subscriptions hot offers delivery")]
    NoSubscriptionsHotOffers = 13,
    
    [Display(Name = "Subscription hot offers from outfitter blast")]
    SubscriptionHotOffersFromOutfitterBlast = 14,
    
    [Display(Name = "Subscription widen with suggestions")]
    SubscriptionWidenWithSuggestions = 15,
    
    [Display(Name = "Subscription widen with no suggestions")]
    SubscriptionWidenWithNoSuggestions = 16,
    
    [Display(Name = "Hunter how to book a hunt")]
    ChatHunterHowToBook = 17,

    [Display(Name = "New review (reviewer)")]
    NewReviewReviewer = 18,
    
    /// <summary>
    /// BookingSurvey and the ChatLeads reminder and warning take 71 to 73, while the next two
    /// ChatLeads members use 30 and 31.
    /// </summary>
    BookingSurvey = 71,

    ChatLeadsCustomerReminder = 72,
    
    ChatLeadsCustomerBlockingWarning = 73,
    
    ChatLeadsCustomerNotification = 30,
    
    ChatLeadsSupportNotification = 31,

    InvitationFromFriend = 46,
    YouReceivedCoupon = 70,

    [Obsolete("Not used any more")]
    AgreementSigned = 21,

    [Obsolete("Not used any more")]
    ActiveTourChanged = 19,
    /// <summary>
    /// AffiliateBookings (20) sits among Obsolete members but has no Obsolete attribute.
    /// </summary>
    AffiliateBookings = 20,

    [Obsolete("Not used any more")]
    AskQuestion = 22,

    [Obsolete("Not used. Booking confirmation via email is not needed any more")]
    BookingStartedSupport = 23,
    [Obsolete("Not used. Booking confirmation via email is not needed any more")]
    BookingStartedCustomer = 24,
    
    [Obsolete("Not used any more")]
    BookingConfirmedSupport = 64,

    /// <summary>
    /// The Customer and Outfitter confirmation templates stay active, though the Support one above
    /// is Obsolete.
    /// </summary>
    BookingConfirmedCustomer = 65,
    
    BookingConfirmedOutfitter = 66,

    /// <summary>
    /// BookingUnconfirmed (102) and BookingCompletedByOutfitter (107) sit beside 64 to 66 but carry
    /// much higher numbers.
    /// </summary>
    BookingUnconfirmed = 102,
    
    BookingCompletedByOutfitter = 107,
    
    /// <summary>
    /// The request, decline, cancel and move templates come as Customer, Outfitter and Support
    /// variants numbered 75 to 90, with cancel-requested and cancel-declined at 105 and 106.
    /// </summary>
    BookingRequestedCustomer = 75,
    
    BookingRequestedOutfitter = 76,

    BookingRequestedSupport = 77,
    
    BookingDeclinedCustomer = 78,
    
    BookingDeclinedOutfitter = 79,
    
    BookingCancelledCustomer = 80,
    
    BookingCancelledOutfitter = 81,
    
    BookingCancelRequestedSupport = 105,

    BookingCancelDeclinedOutfitter = 106,

    BookingStateChangedSupport = 82,
    
    BookingMoveConfirmedCustomer = 83,
    
    BookingMoveConfirmedOutfitter = 84,
    
    BookingMoveDeclinedCustomer = 85,
    
    BookingMoveDeclinedOutfitter = 86,
    
    BookingMoveStateChangedSupport = 87,
    
    BookingMoveRequestedCustomer = 88,

    BookingMoveRequestedOutfitter = 89,

    BookingMoveRequestedSupport = 90,
    
    /// <summary>
    /// Params-updated templates take 109 to 111, one for each recipient suffix.
    /// </summary>
    BookingParamsUpdatedCustomer = 109,
    
    BookingParamsUpdatedOutfitter = 110,
    
    BookingParamsUpdatedSupport = 111,
    
    /// <summary>
    /// Payment and payout each have an Outfitter and a Support variant, numbered 95 to 98.
    /// </summary>
    BookingPaymentOutfitter = 95,
    
    BookingPaymentSupport = 96,
    
    BookingPayoutOutfitter = 97,
    
    BookingPayoutSupport = 98,

    ChatCustomerConfirmation = 26,

    [Obsolete("Not used any more")]
    ChatClosedByHunterAdmin = 25,
    ChatFirstMessageNoResponseTourInactiveAdmin = 28,
    ChatHunterMessageNoResponseAdmin = 29,

    ChatOutfitterMessageNoResponseAdmin = 33,
    ChatSpamSupportNotification = 113,
    ConfirmEmail = 36,
    CustomerRequestConfirmation = 37,

    [Obsolete("Was used in old SendGrid events processing")]
    EmailEventsErrors = 38,

    GiftCardActivatedRecipient = 39,
    [Obsolete("Not used any more")]
    GiftCardOrderCreatedAdmin = 40,

    GiftCardOrderCreatedCustomer = 41,
    GiftCardOrderPaidCustomer = 42,
    GiftCardReceivedRecipient = 43,
    HoheJagdConfirmation = 44,
    [Obsolete("Not used any more")]
    HunterRegistration = 45,

    [Obsolete("Not used any more")]
    InviteYourFriendCouponsAdmin = 47,
    MessageToSelrerix = 48,
    [Obsolete("Not used any more")]
    NewLoginCustomerNotification = 49,

    OutfitterActivationAdmin = 50,
    OutfitterActivation = 51,
    [Obsolete("Not used any more")]
    OutfitterRegistration = 52,

    [Obsolete("Not used any more")]
    OutfitterRequestFromCustomer = 53,
    ReferralBookingAdmin = 54,
    
    RegistrationRequest = 55,

    ResetPassword = 56,

    ReviewFinishedSupport = 57,
    ReviewCommentUpdatedSupport = 58,
    ReviewInvitation = 59,

    ReviewIsListedHunterNotification = 60,
    UserLockout = 69,

    /// <summary>
    /// ChatLeadsCustomerAccountBlocked (74) is declared apart from the other ChatLeads members at
    /// 72 and 73.
    /// </summary>
    ChatLeadsCustomerAccountBlocked = 74,

    EmailChangeRequested = 91,

    EmailChanged = 92,

    CalendarReminderOutfitter = 93,

    LoginSecretRequested = 94,
    InstallMobileAppOutfitter = 99,
    InactiveHunterVoucher = 100,
    VoucherExpirationReminder = 101,

    NewTravelexInsurance = 103,
    SummaryOutfitter = 104,
    SummaryStatisitcsSupport = 108,
    RateHunterOutfitter = 112,
    VoucherReminderByOutfitter = 114,
    SecretDealOutfitter = 115,
    
    /// <summary>
    /// SubscribeAdmin and SubscriptionDeliveryLog close the list with 62 and 63, after the
    /// preceding 115.
    /// </summary>
    [Obsolete("Not used any more")]
    SubscribeAdmin = 62,
    SubscriptionDeliveryLog = 63
}
