/*
 * Carries a booking request; both BookingParameters and Hunter are marked Required, so model
 * validation rejects a request missing either.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Запрос на создание брони.
/// </summary>
public class CreateBookingRequest
{
    [Required]
    public BookingParameters BookingParameters { get; set; }
    
    [Required]
    public HunterDetails Hunter { get; set; }
}
