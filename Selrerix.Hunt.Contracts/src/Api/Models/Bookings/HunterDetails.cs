using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Информация об охотнике.
/// </summary>
public class HunterDetails
{
    /// <summary>
    /// Имя.
    /// </summary>
    [Required]
    public string FirstName { get; set; }
    
    /// <summary>
    /// Фамилия.
    /// </summary>
    [Required]
    public string LastName { get; set; }
    
    /// <summary>
    /// Телефон.
    /// </summary>
    [Required]
    public string Phone { get; set; }
    
    /// <summary>
    /// Контактный email.
    /// </summary>
    [Required]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }
    
    /// <summary>
    /// Особые пожелания.
    /// </summary>
    public string? Remarks { get; set; }
    
    /// <summary>
    /// Промо-код телеграм-бота.
    /// </summary>
    public string? PromoCode { get; set; }
    
    /// <summary>
    /// Купон сайта.
    /// </summary>
    public string? Coupon { get; set; }
    
    /// <summary>
    /// Часовой пояс бронирования.
    /// </summary>
    public int TimezoneOffset { get; set; }
}
