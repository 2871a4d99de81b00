using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Подробности бронирования.
/// </summary>
public class BookingDetails
{
    /// <summary>
    /// ID Бронирования.
    /// </summary>
    public string BookingId { get; set; }
    
    /// <summary>
    /// Имя тура.
    /// </summary>
    public string TourName { get; set; }
    
    /// <summary>
    /// Страна охоты.
    /// </summary>
    public string TerritoryCountry { get; set; }
    
    /// <summary>
    /// Название организации.
    /// </summary>
    public string OutfitterName { get; set; }
    
    /// <summary>
    /// Состояние бронирования.
    /// </summary>
    public BookingState State { get; set; }
    
    /// <summary>
    /// Детали состояния бронирования.
    /// </summary>
    public string? StateDetails { get; set; }
    
    /// <summary>
    /// Активно ли бронирование?
    /// </summary>
    public bool IsActive { get; set; }
    
    /// <summary>
    /// Причина отмены бронирования
    /// </summary>
    public string? CancellationReason { get; set; }
    
    /// <summary>
    /// Дата начала тура.
    /// </summary>
    public DateTime ArrivalDate { get; set; }
    
    /// <summary>
    /// Дата окончания тура.
    /// </summary>
    public DateTime DepartureDate { get; set; }
    
    /// <summary>
    /// Количество дней тура.
    /// </summary>
    public int DurationInDays { get; set; }
    
    /// <summary>
    /// Валюта отображения ниже.
    /// </summary>
    public string CurrencyName { get; set; }
    
    /// <summary>
    /// Полная сумма.
    /// </summary>
    public decimal FullPayment { get; set; }
    
    /// <summary>
    /// Сумма депозита.
    /// </summary>
    public decimal DepositAmount { get; set; }
    
    /// <summary>
    /// Сумма конечного платежа.
    /// </summary>
    public decimal FinalPaymentAmount { get; set; }
    
    /// <summary>
    /// Внести депозит до.
    /// </summary>
    public DateTime? PayDepositTill { get; set; }
    
    /// <summary>
    /// Выплата авансового платежа до.
    /// </summary>
    public DateTime? PayFinalPaymentTill { get; set; }
    
    /// <summary>
    /// Дата оплаты депозита.
    /// </summary>
    public DateTime? DepositPaymentDate { get; set; }
    
    /// <summary>
    /// Дата окончательной оплаты.
    /// </summary>
    public DateTime? FinalPaymentDate { get; set; }
    
    /// <summary>
    /// Осталось дней до охоты.
    /// </summary>
    public int DaysUntilHunt { get; set; }
    
    /// <summary>
    /// Осталось дней до депозита.
    /// </summary>
    public int? DaysUntilDepositDeadline { get; set; }
    
    /// <summary>
    /// Осталось дней до оплаты финального платежа.
    /// </summary>
    public int? DaysUntilFinalPaymentDeadline { get; set; }
    
    /// <summary>
    /// Был ли внесен депозит?
    /// </summary>
    public bool IsDepositPaid { get; set; }

    /// <summary>
    /// Была ли произведена окончательная оплата?
    /// </summary>
    public bool IsFinalPaymentPaid { get; set; }
    
    /// <summary>
    /// Идентификатор тура.
    /// </summary>
    public int? TourId { get; set; }
    
    /// <summary>
    /// Промо-код телеграм-бота.
    /// </summary>
    public string? PromoCode { get; set; }
    
    /// <summary>
    /// Купон сайта.
    /// </summary>
    public string? Coupon { get; set; }
    
    /// <summary>
    /// Проживание.
    /// </summary>
    public string AccommodationName { get; set; }
    
    /// <summary>
    /// Количество охотников.
    /// </summary>
    public int HuntersCount { get; set; }
    
    /// <summary>
    /// Количество гостей.
    /// </summary>
    public int GuestsCount { get; set; }
    
    /// <summary>
    /// Информация о виде.
    /// </summary>
    public IList<BookedSpecies>? Species { get; set; }
    
    /// <summary>
    /// Доступна онлайн-оплата.
    /// </summary>
    public bool OnlinePaymentsEnabled { get; set; }
}
