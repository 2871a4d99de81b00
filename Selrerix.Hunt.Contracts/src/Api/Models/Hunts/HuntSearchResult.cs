using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Api.Models.Hunts;

/// <summary>
/// Охота.
/// </summary>
public class HuntSearchResult
{
    /// <summary>
    /// ИД охоты.
    /// </summary>
    public int Id { set; get; }

    /// <summary>
    /// Название охоты.
    /// </summary>
    public string Name { set; get; }

    /// <summary>
    /// Страна.
    /// </summary>
    public string Country { set; get; }

    /// <summary>
    /// Регион страны.
    /// </summary>
    public string? CountryRegion { set; get; }

    /// <summary>
    /// Тип цены.
    /// </summary>
    public HuntPriceType TourPriceType { set; get; }

    /// <summary>
    /// Валюта цены.
    /// </summary>
    public Currency Currency { set; get; }

    /// <summary>
    /// Цена от.
    /// </summary>
    public decimal PriceFrom { set; get; }

    /// <summary>
    /// Цена от без дисконта.
    /// </summary>
    public decimal PriceFromWithoutDiscount { set; get; }

    /// <summary>
    /// Распродано.
    /// </summary>
    public bool SoldOut { set; get; }

    /// <summary>
    /// Скидка на тур.
    /// </summary>
    public bool HasTourPriceDiscount { get; set; }
    
    /// <summary>
    /// Скидка на посуточную ставку.
    /// </summary>
    public bool HasDailyRateDiscount { get; set; }
    
    /// <summary>
    /// Скидка на трофейный сбор.
    /// </summary>
    public bool HasTrophyFeeDiscount { get; set; }

    /// <summary>
    /// Сезонная скидка.
    /// </summary>
    public bool IsSeasonSpecial { set; get; }

    /// <summary>
    /// Кол-во охотников.
    /// </summary>
    public int HuntersCount { get; set; }

    /// <summary>
    /// Кол-во гостей.
    /// </summary>
    public int GuestsCount { get; set; }

    /// <summary>
    /// Кол-во дней.
    /// </summary>
    public int Duration { get; set; }

    /// <summary>
    /// Минимальная продолжительность тура.
    /// </summary>
    public int DurationMin { set; get; }

    /// <summary>
    /// Максимальная продолжительность тура.
    /// </summary>
    public int DurationMax { set; get; }

    /// <summary>
    /// Средняя оценка охоты.
    /// </summary>
    public double AverageHuntersRating { set; get; }

    /// <summary>
    /// Количество комментариев.
    /// </summary>
    public int HunterReviewsCount { set; get; }

    /// <summary>
    /// Дата начала тура.
    /// </summary>
    public DateTime DateFrom { set; get; }

    /// <summary>
    /// Дата конца тура (используется для периодической цены).
    /// </summary>
    public DateTime DateTo { set; get; }

    /// <summary>
    /// Тип сопровождения.
    /// </summary>
    public GuidanceType GuidanceType { set; get; }

    /// <summary>
    /// Категория животных (актуально только для Африки).
    /// </summary>
    public GameClassification GameClassification { set; get; }

    /// <summary>
    /// Тип охоты.
    /// </summary>
    public HuntingMethods TourType { set; get; }

    /// <summary>
    /// Комплексный тур.
    /// </summary>
    public bool PackageTour { set; get; }

    /// <summary>
    /// Тур с возможностью возврата.
    /// </summary>
    public bool CancellationHunt { set; get; }

    /// <summary>
    /// Семейное.
    /// </summary>
    public bool FamilyFriendly { set; get; }

    /// <summary>
    /// Инвалидное.
    /// </summary>
    public bool DisabledFriendly { set; get; }

    /// <summary>
    /// Рыбалка.
    /// </summary>
    public bool HasFishing { set; get; }

    /// <summary>
    /// Свобода огорожена.
    /// </summary>
    public bool FencedTerritory { set; get; }

    /// <summary>
    /// Возможность проката оружия.
    /// </summary>
    public bool HasGunRental { set; get; }

    /// <summary>
    /// Трансфер.
    /// </summary>
    public bool HasTransfer { set; get; }

    /// <summary>
    /// Без проживания.
    /// </summary>
    public bool NoAccommodation { set; get; }

    /// <summary>
    /// Бронирование доступно мгновенно.
    /// </summary>
    public bool InstantlyBookable { set; get; }

    /// <summary>
    /// Свобода недавно бронировалась.
    /// </summary>
    public bool RecentlyBooked { set; get; }

    /// <summary>
    /// Премиум охота.
    /// </summary>
    public bool PremiumHunt { set; get; }

    /// <summary>
    /// Общее количество фотографий.
    /// </summary>
    public int TotalImages { get; set; }

    /// <summary>
    /// Фотографии.
    /// </summary>
    public IList<string> Images { get; set; }

    /// <summary>
    /// Виды охоты.
    /// </summary>
    public IList<string> Species { get; set; }

    /// <summary>
    /// Ссылка на первую фотографию в галерее.
    /// </summary>
    public string? PreviewImage { get; set; }

    /// <summary>
    /// Филми.
    /// </summary>
    public IList<VideoDto> Videos { get; set; }

    /// <summary>
    /// Доступна онлайн-оплата.
    /// </summary>
    public bool OnlinePaymentsEnabled { get; set; }
}
