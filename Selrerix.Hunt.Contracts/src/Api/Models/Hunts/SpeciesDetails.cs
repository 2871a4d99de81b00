namespace Selrerix.Hunt.Api.Models.Hunts;

/// <summary>
/// Детальная информация о виде животного.
/// </summary>
public class SpeciesDetails
{
    /// <summary>
    /// Идентификатор объекта как вида животного.
    /// </summary>
    public int Id { get; set; }
    
    /// <summary>
    /// Название.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Лицензионный сбор.
    /// </summary>
    public decimal? LicenseFee { get; set; }

    /// <summary>
    /// Трофейный сбор.
    /// </summary>
    public decimal? TrophyFee { get; set; }

    /// <summary>
    /// Охотничий сбор.
    /// </summary>
    public decimal? ShootingFee { get; set; }

    /// <summary>
    /// Цена со скидкой (деньги).
    /// </summary>
    public decimal PriceWithDiscount { get; set; }

    /// <summary>
    /// Скидка в процентах.
    /// </summary>
    public int PercentDiscount { get; set; }

    /// <summary>
    /// Абсолютная скидка в долл США на трофейный сбор.
    /// </summary>
    public decimal AbsoluteDiscount { get; set; }

    /// <summary>
    /// Минимальная квота.
    /// </summary>
    public int MinQuota { get; set; }

    /// <summary>
    /// Максимальная квота.
    /// </summary>
    public int MaxQuota { get; set; }

    /// <summary>
    /// Основной ли это вид для данной охоты. Если да, то заказывать его не надо, он в цене тура.
    /// </summary>
    public bool IsPrimary { get; set; }

    /// <summary>
    /// Стоимость одного увеличения.
    /// </summary>
    public string? IncrementPrice { get; set; }

    /// <summary>
    /// Возможность выбора квоты. Если есть отметка, значит квота не является линейной - только целая квота выбирается.
    /// </summary>
    public bool FlexibleQuota { get; set; }

    /// <summary>
    /// Признак охоты на красного пера.
    /// </summary>
    public bool IsBird { get; set; }

    /// <summary>
    /// Средний размер трофея.
    /// </summary>
    public string? AverageSize { get; set; }

    /// <summary>
    /// Максимально возможный размер.
    /// </summary>
    public string? MaxSize { get; set; }
}
