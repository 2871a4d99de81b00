/*
 * Booking list filters whose Display names give the user-facing labels, so New shows as "Waiting
 * for confirmation" and InProgress shows as "Confirmed".
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Models
{
    public enum BookingsFilter
    {
        [Display(Name = "All")]
        All,
        [Display(Name = "Waiting for confirmation")]
        New,
        [Display(Name = "Confirmed")]
        InProgress,
        [Display(Name = "Completed")]
        Completed,
        [Display(Name = "Cancelled")]
        Cancelled,
        [Display(Name = "Declined")]
        Declined
    }
}
