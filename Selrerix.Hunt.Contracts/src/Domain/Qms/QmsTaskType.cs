/*
 * A bit-flag set of QMS task kinds, one bit per kind from bit 0 to bit 11, each with a Display
 * label. No member is 0, so an empty set has no name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Qms
{
    [Flags]
    public enum QmsTaskType
    {
        /// <summary>
        /// ClrBookedChat is 1 and each later member doubles, up to BookingCancellation at 2048.
        /// Kinds combine with bitwise OR; for example, EmptyClr | SilentChats is 2 | 4 = 6.
        /// </summary>
        [Display(Name = "CLR Booked Chat")]
        ClrBookedChat = 1 << 0,

        [Display(Name = "CLR Not Submitted")]
        EmptyClr = 1 << 1,

        [Display(Name = "OU No Response in Chats")]
        SilentChats = 1 << 2,

        [Display(Name = "Booking Not Confirmed")]
        BookingNotConfirmed = 1 << 3,

        [Display(Name = "No Active Hunts")]
        NoActiveHunts = 1 << 4,

        [Display(Name = "OU Registration Request")]
        RegistrationRequest = 1 << 5,

        [Display(Name = "Booking - Invoice")]
        BookingInvoice = 1 << 6,

        [Display(Name = "Booking - Debt")]
        BookingDebt = 1 << 7,

        [Display(Name = "Booking - Completion")]
        BookingCompletion = 1 << 8,

        [Display(Name = "Booking - Review")]
        BookingReview = 1 << 9,

        [Display(Name = "Booking - Payout to OU")]
        BookingPayout = 1 << 10,

        [Display(Name = "Booking - Cancellation")]
        BookingCancellation = 1 << 11,
    }
}
