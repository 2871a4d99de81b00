/*
 * Booking states whose Display labels can differ from their names: InProgress shows as Confirmed.
 * Aliases share values, so Enum.ToString on 1 may return InProgress, Confirmed or Approved.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Booking;

public enum BookingState
{
    [Display(Name = "Waiting for confirmation")]
    New = 0,

    [Display(Name = "Confirmed")]
    InProgress = 1,

    [Display(Name = "Completed")]
    Completed = 2,

    [Display(Name = "Cancelled")]
    Cancelled = 3,

    [Display(Name = "Declined")]
    Declined = 4,

    /// <summary>
    /// Waiting is the only base state without a Display label.
    /// </summary>
    Waiting = 5,

    // The names the app reads, joined to the states above.
    Inquiry = New, Pending = New, WaitingApprove = New, Confirmed = InProgress, Approved = InProgress,
    Rejected = Declined
}
