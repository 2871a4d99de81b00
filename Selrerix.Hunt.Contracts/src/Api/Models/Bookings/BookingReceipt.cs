namespace Selrerix.Hunt.Api.Models.Bookings;

/// <summary>
/// Подробности бронирования.
/// </summary>
public class BookingReceipt : BookingDetails
{
    /// <summary>
    /// Страна навигатора.
    /// </summary>
    public string OutfitterCountry { get; set; }
    
    /// <summary>
    /// Ближайший аэропорт.
    /// </summary>
    public string NearestAirport { get; set; }
    
    /// <summary>
    /// Инструкции по прибытию.
    /// </summary>
    public string? NavigationGuidelines { get; set; }

    /// <summary>
    /// Имя контактного лица.
    /// </summary>
    public string ContactName { get; set; }
    
    /// <summary>
    /// Телефон.
    /// </summary>
    public string PhoneNumber { get; set; }
    
    /// <summary>
    /// Почта.
    /// </summary>
    public string Email { get; set; }
    
    /// <summary>
    /// Имя охотника.
    /// </summary>
    public string HunterName { get; set; }
    
    /// <summary>
    /// Имейл охотника.
    /// </summary>
    public string HunterEmail { get; set; }
    
    /// <summary>
    /// Телефон охотника.
    /// </summary>
    public string HunterPhoneNumber { get; set; }
    
    /// <summary>
    /// Особые пожелания.
    /// </summary>
    public string? HunterSpecialRequest { get; set; }
    
    /// <summary>
    /// Расчетный счет.
    /// </summary>
    public string? BankAccountRequisites { get; set; }
    
    /// <summary>
    /// Правила отмены.
    /// </summary>
    public IList<string>? Cancellation { get; set; }
    
    /// <summary>
    /// Правила раненного животного.
    /// </summary>
    public IList<string>? Wounding { get; set; }
    
    /// <summary>
    /// Услуги, включенные в стоимость тура.
    /// </summary>
    public IList<string>? ServicesIncludedInPrice { get; set; }
    
    /// <summary>
    /// Услуги, не включенные в стоимость тура.
    /// </summary>
    public IList<string>? ServicesNotIncludedInPrice { get; set; }
}
