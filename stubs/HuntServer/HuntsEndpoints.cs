// Stand-in for the server's catalogue side: dictionaries, hunt search/map/details/prices, reviews and testimonials, outfitter pages, videos, favorites, vouchers, hunt-alert subscriptions, outfitter territories and hunts.
using Selrerix;
using Selrerix.Hunt;
using Selrerix.Hunt.Api.Models.FavoriteTours;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Commands.SearchFilters;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Review;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Domain.Vouchers;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Destinations;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.SearchFilters;
using Selrerix.Hunt.Dto.Territories;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Dto.Vouchers;
using OutfitterHunts = Selrerix.Hunt.Commands.Hunts.Outfitter;
using V1Review = Selrerix.Hunt.Api.Models.Reviews.Review;

namespace HuntServer;

public static class HuntsEndpoints
{
    public static void Map(Api api)
    {
        // #43
        api.Get("/Dicts/Search", c => new GetSearchDictionariesResponse
        {
            UpdateDate = DateTime.UtcNow.Date,
            Destinations = c.S.Territories.SelectMany(t => new[] { t.Country, t.Region, t.WorldRegion }).Where(x => x != null).Distinct().Order().ToList(),
            Species = c.S.Hunts.SelectMany(h => h.Species.Select(s => s.Name)).Concat(c.S.AnimalTypes).Distinct().Order().ToList(),
            Outfitters = c.S.Outfitters.Select(o => o.CompanyName).Order().ToList(),
            GameClassifications = Enum.GetNames<GameClassification>().Skip(1).ToList(),
            GuidanceTypes = Enum.GetNames<GuidanceType>().ToList(),
        });

        // #44 #45 search, list and map
        api.Get("/api/Hunts", c =>
        {
            var f = c.Query<HuntSearchFilter>();
            var found = Sort(c.S, Search(c.S, f), c.Q("sort")).ToList();
            var offset = Math.Max(c.QInt("offset") ?? 0, 0);
            var count = Math.Clamp(c.QInt("count") ?? 20, 0, 100);
            return new HuntsListPage { Total = found.Count, Offset = offset, NoMatches = found.Count == 0, Items = found.Skip(offset).Take(count).Select(h => Result(c, h, f.Currency)).ToList() };
        });
        api.Get("/api/Map", c =>
        {
            var f = c.Query<HuntSearchFilter>();
            return Search(c.S, f).GroupBy(h => h.TerritoryId).Select(g =>
            {
                var t = c.S.Territory(g.Key);
                var o = c.S.Outfitter(t.OutfitterId);
                var (rating, reviews) = Rating(c.S, g);
                return new HuntMapMarker
                {
                    Id = t.Id, Size = t.Size, FenceType = t.Fence, Species = g.SelectMany(h => h.Species.Select(s => s.Name)).Distinct().ToList(),
                    ImageUrl = c.Url(t.Images.FirstOrDefault()), Latitude = t.Latitude, Longitude = t.Longitude, ToursCount = g.Count(),
                    MinPrice = g.Min(h => Store.Conv(FromPrice(c.S, h).Subtotal, h.Currency, Cur(f.Currency))), StaffMember = o.ContactName,
                    PhotoUrl = c.Url(o.StaffPhotoUrl), Rating = rating, ReviewsCount = reviews,
                };
            }).ToList();
        });

        // #46 #47 #48 details, photos, reviews
        api.Get("/api/Hunts/{id:int}", c => Details(c, FindHunt(c), Cur(c.Query<HuntSearchFilter>().Currency)));
        api.Get("/api/Hunts/{id:int}/Photos", c => Photos(c, FindHunt(c)));
        api.Get("/api/Hunts/{id:int}/Reviews", c => { var h = FindHunt(c); return c.S.Reviews.Where(r => r.HuntId == h.Id).OrderByDescending(r => r.Date).Select(r => V1(c, r)).ToList(); });

        // #49 #50 prices
        api.Get("/api/Hunts/{id:int}/Price", c =>
        {
            var h = FindHunt(c);
            var p = c.Query<BookingParameters>();
            var q = c.S.Price(h, p.ArrivalDate, p.DepartureDate, p.HuntersCount, p.GuestsCount, p.NumberOfPackages, p.SelectedAccommodationId,
                p.SpeciesOrder?.GroupBy(s => s.TourSpeciesId).ToDictionary(g => g.Key, g => g.Sum(s => s.Count)), 0, null, c.User);
            var cur = Cur(p.Currency);
            decimal M(decimal x) => Store.Conv(x, h.Currency, cur);
            return new HuntPrice
            {
                Currency = cur, TourDuration = q.Days, ChargeableDaysCount = q.Days, AccommodationPrice = M(q.Accommodation), AccommodationPriceWithDiscount = M(q.AccommodationWD),
                TrophyFee = M(q.Trophy), TrophyFeeWithDiscount = M(q.TrophyWD), ExtraPaidServicesPrice = M(q.Extras), OtherFee = M(q.Other), PackagePrice = M(q.Package),
                PackagePriceWithDiscount = M(q.PackageWD), TotalPrice = M(q.Total), TotalPriceWithDiscount = M(q.TotalWD), Deposit = M(q.Deposit), DepositDate = q.DepositDate,
                FinalPayment = M(q.Final), FinalPaymentDate = q.FinalDate, OriginalCurrency = h.Currency, OriginalTotalPriceWithDiscount = q.TotalWD,
                TotalPriceWithDiscountUsd = Store.Conv(q.TotalWD, h.Currency, Currency.UsDollar),
#pragma warning disable CS0618, CS0612
                UnavailableDates = Unavailable(c.S, h),
#pragma warning restore CS0618, CS0612
            };
        });
        api.Post("/Hunts/{id:int}/Price", c =>
        {
            var h = FindHunt(c);
            var p = c.Body<CalculateHuntPriceRequest>();
            var q = Quote(c, h, p);
            if (q.VoucherError != null) throw ApiError.Field("VoucherCode", q.VoucherError);
            var r = PriceDto<CalculateHuntPriceResponse>(q, h, Cur(p.Currency));
            r.HuntCurrency = h.Currency;
            r.TotalPriceWithDiscountInHuntCurrency = q.TotalWD;
            return r;
        });

        // #51 #52 #53
        api.Get("/Reviews/Testimonials", c => new GetTestimonialsResponse
        {
            Items = c.S.Reviews.Where(r => r.Testimonial).OrderByDescending(r => r.Date).Select(r =>
            {
                var h = c.S.Hunt(r.HuntId);
                var t = c.S.Territory(h.TerritoryId);
                return new GetTestimonialsResponse.TestimonialDto
                {
                    PublicId = r.PublicId, Customer = c.S.UserById(r.HunterUserId) is { } u ? c.UserDto(u) : null, OutfitterCompanyName = c.S.Outfitter(t.OutfitterId).CompanyName,
                    Country = t.Country, ReviewHeadline = r.Headline, WhatILiked = r.Liked, TrophyPhotoUrl = c.Url(r.Photos.FirstOrDefault()), Videos = [],
                    BookingCountry = t.Country, BookingSpecies = h.Species.Where(s => s.Primary).Select(s => s.Name).ToList(), HuntId = h.Id,
                };
            }).ToList(),
        });
        api.Get("/Search-Filters", c => new GetSearchFilterDetailsResponse { Tags = Tags(c.Query<GetSearchFilterDetailsRequest>().SearchFilter ?? new SearchFilterDto()) });
        api.Get("/Videos", c =>
        {
            var r = c.Query<GetVideosRequest>();
            var found = c.S.Videos.Where(v =>
                (r.Types == null || r.Types.Count == 0 || r.Types.Contains(v.Type)) &&
                (string.IsNullOrWhiteSpace(r.Destination) || new[] { v.Country, v.Region, v.WorldRegion }.Any(d => Has(d, r.Destination))) &&
                (string.IsNullOrWhiteSpace(r.AnimalType ?? r.Animal) || v.AnimalTypes.Any(a => Has(a, r.AnimalType ?? r.Animal))) &&
                (string.IsNullOrWhiteSpace(r.Outfitter) || Has(c.S.Outfitter(v.OutfitterId)?.CompanyName, r.Outfitter)))
                .OrderByDescending(v => v.Created).ToList();
            return Page(new GetVideosResponse(), found, r.PageIndex, r.PageSize, v => VideoDto(c, v));
        });

        // #54 #55 #56 #57 favorites
        api.Get("/api/FavoriteTours", c => c.Need(Roles.Hunter).Favorites.Select(c.S.Hunt).Where(h => h != null).Select(h => Result(c, h, Currency.UsDollar)).ToList());
        api.Get("/api/FavoriteTours/{id:int}", c => new IsFavoriteResponse { IsFavorite = c.Need(Roles.Hunter).Favorites.Contains(c.RInt("id")) });
        api.Post("/api/FavoriteTours", c =>
        {
            var u = c.Need(Roles.Hunter);
            var id = c.Body<AddTourToFavoritesRequest>().TourId;
            if (c.S.Hunt(id) == null) throw ApiError.NotFound("Hunt");
            if (!u.Favorites.Contains(id)) u.Favorites.Add(id);
            return null;
        });
        api.Delete("/api/FavoriteTours", c =>
        {
            var u = c.Need(Roles.Hunter);
            u.Favorites.RemoveAll(id => c.Query<DeleteTourFromFavoritesRequest>().TourIds?.Contains(id) == true);
            return null;
        });

        // #58 #59 #60 vouchers
        api.Get("/Hunter/Vouchers", c =>
        {
            var u = c.Need(Roles.Hunter);
            return new GetVouchersResponse { Items = c.S.Vouchers.Where(v => v.OwnerUserId == u.Id).Select(v => VoucherItem(c, v)).ToList() };
        });
        api.Get("/Hunter/Vouchers/Applicable-Coupons", c =>
        {
            var u = c.Need(Roles.Hunter);
            var p = c.Query<GetApplicableCouponsRequest>();
            var h = c.S.Hunt(p.HuntId) ?? throw ApiError.NotFound("Hunt");
            p.VoucherCode = null;
            var q = Quote(c, h, p);
            return new GetApplicableCouponsResponse { Items = c.S.Vouchers.Where(v => v.OwnerUserId == u.Id && c.S.VoucherProblem(v, h, q.Subtotal, u) == null).Select(Voucher<VoucherDto>).ToList() };
        });
        api.Post("/Hunter/Vouchers/Combine-Gift-Cards", c =>
        {
            var u = c.Need(Roles.Hunter);
            var cards = c.S.Vouchers.Where(v => v.OwnerUserId == u.Id && v.Type == VoucherType.GiftCard && v.Absolute > v.Used && !(v.Expires < DateTime.UtcNow)).ToList();
            if (cards.Count < 2) throw ApiError.Bad("You need at least two gift cards to combine them");
            var cur = cards[0].Currency ?? Currency.UsDollar;
            var sum = cards.Sum(v => Store.Conv(v.Absolute.Value - v.Used, v.Currency ?? cur, cur));
            c.S.Vouchers.RemoveAll(cards.Contains);
            var id = c.S.NextId();
            c.S.Vouchers.Add(new Voucher { Id = id, Code = $"GIFT-{id}", GiftCardId = $"GC{id}", Type = VoucherType.GiftCard, Issuer = IssuerType.TorroTix, OwnerUserId = u.Id, Absolute = sum, Currency = cur });
            return null;
        });

        // #62 - #66 hunt alerts
        api.Get("/Hunter/Subscriptions", c =>
        {
            var u = c.Need(Roles.Hunter);
            var r = c.Query<GetSubscriptionsRequest>();
            var mine = c.S.Subscriptions.Where(s => s.UserId == u.Id).OrderByDescending(s => s.Id).ToList();
            return Page(new GetSubscriptionsResponse(), mine, r.PageIndex, r.PageSize, s => new GetSubscriptionsResponse.SubscriptionDto
            {
                Id = s.Id, SearchFilter = s.Filter, Tags = Tags(s.Filter),
                ImageUrl = c.Url(Search(c.S, ToHuntFilter(s.Filter)).SelectMany(h => h.Images).FirstOrDefault()),
            });
        });
        api.Get("/Hunter/Subscriptions/{id:int}", c => { var s = MySubscription(c); return new GetSubscriptionResponse { Id = s.Id, SearchFilter = s.Filter }; });
        api.Post("/Hunter/Subscriptions", c =>
        {
            var b = c.Body<CreateSubscriptionRequest>();
            if (b.SearchFilter == null || b.SearchFilter.IsEmpty()) throw ApiError.Field("SearchFilter", "The search filter is empty");
            var s = new Subscription { Id = c.S.NextId(), Filter = b.SearchFilter, UserId = c.User?.Id, FirstName = b.FirstName };
            if (c.User == null)
            {
                if (string.IsNullOrWhiteSpace(b.Email) || !b.Email.Contains('@')) throw ApiError.Field("Email", "Please enter a valid email address");
                s.Email = b.Email.Trim();
                Console.WriteLine($"[mail] to {s.Email}: you are subscribed to new hunts ({string.Join(", ", Tags(s.Filter))})");
            }
            c.S.Subscriptions.Add(s);
            return null;
        });
        api.Put("/Hunter/Subscriptions/{id:int}", c =>
        {
            var s = MySubscription(c);
            var f = c.Body<UpdateSubscriptionRequest>().SearchFilter;
            if (f == null || f.IsEmpty()) throw ApiError.Field("SearchFilter", "The search filter is empty");
            s.Filter = f;
            return null;
        });
        api.Delete("/Hunter/Subscriptions/{id:int}", c => { c.S.Subscriptions.Remove(MySubscription(c)); return null; });

        // #88 #89 outfitter's own territories and hunts
        api.Get("/Outfitter/Territories", c =>
        {
            var o = c.NeedOutfitter();
            var q = c.Q("Query");
            var items = c.S.Territories.Where(t => t.OutfitterId == o.Id && (string.IsNullOrWhiteSpace(q) || Has(t.Name, q))).Select(t => new GetTerritoriesResponse.TerritoryDto
            {
                Id = t.Id, Name = t.Name, WorldRegion = Dest(c, t.WorldRegion), Country = Dest(c, t.Country), CountryRegion = Dest(c, t.Region),
                Geolocation = new GeolocationDto { Latitude = t.Latitude, Longitude = t.Longitude }, TerritorySize = t.Size, Image = c.ImgV2(t.Images.FirstOrDefault()),
                IncompleteComponents = (t.Images.Count == 0 ? TerritoryComponents.Images : 0) | (t.Accommodations.Count == 0 ? TerritoryComponents.Accommodations : 0),
            }).ToList();
            return new GetTerritoriesResponse { Items = items, TotalCount = items.Count };
        });
        api.Get("/Outfitter/Hunts", c =>
        {
            var o = c.NeedOutfitter();
            var r = c.Query<OutfitterHunts.GetHuntsRequest>();
            return new OutfitterHunts.GetHuntsResponse
            {
                Items = c.S.Hunts.Where(h => c.S.Territory(h.TerritoryId).OutfitterId == o.Id && (r.TerritoryId == null || h.TerritoryId == r.TerritoryId)
                                             && (r.State == null || h.State == r.State) && (string.IsNullOrWhiteSpace(r.Query) || Has(h.Name, r.Query)))
                    .Select(h => new OutfitterHunts.GetHuntsResponse.HuntDto
                    {
                        Id = h.Id, Name = h.Name, State = h.State, Territory = new TerritoryItemDto { Id = h.TerritoryId, Name = c.S.Territory(h.TerritoryId).Name },
                        PeriodRange = new RangeDto<DateTime> { Min = h.From, Max = h.To }, IsPackage = h.Package, IsHidden = h.Hidden,
                        Image = c.ImgV2(h.Images.FirstOrDefault()), ExpirationDate = h.To, Price = MinPrice(c.S, h, h.Currency),
                    }).ToList(),
            };
        });

        // #90 #91 #92 public outfitter page, rating, reviews
        api.Get("/Outfitters/{id:int}", c =>
        {
            var o = c.S.Outfitter(c.RInt("id")) ?? throw ApiError.NotFound("Outfitter");
            var cur = Cur(c.Query<GetOutfitterRequest>().Currency);
            var terr = c.S.Territories.Where(t => t.OutfitterId == o.Id).ToList();
            var hunts = Visible(c.S).Where(h => terr.Any(t => t.Id == h.TerritoryId)).ToList();
            var (rating, reviews) = Rating(c.S, hunts);
            return new GetOutfitterResponse
            {
                CompanyName = o.CompanyName, WhyHuntWithUsText = o.Why, ContactName = o.ContactName, StaffMemberDetails = o.StaffDetails, StaffMemberPhotoUrl = c.Url(o.StaffPhotoUrl),
                CountryName = o.Country, Rating = rating, ReviewsCount = reviews, HuntsCount = hunts.Count, AnimalsCount = hunts.SelectMany(h => h.Species.Select(s => s.Name)).Distinct().Count(),
                MinHuntPrice = hunts.Count == 0 ? null : new CurrencyAmountDto { Currency = cur, Amount = hunts.Min(h => Store.Conv(FromPrice(c.S, h).Subtotal, h.Currency, cur)) },
                Territories = terr.Select(t => new GetOutfitterResponse.TerritoryDto
                {
                    Id = t.Id, Name = t.Name, TerritorySize = t.Size, FenceType = t.Fence, Geolocation = new GeolocationDto { Latitude = t.Latitude, Longitude = t.Longitude },
                    LanguagesSpokenByStaff = t.Languages, Animals = hunts.Where(h => h.TerritoryId == t.Id).SelectMany(h => h.Species.Select(s => s.Name)).Distinct().ToList(),
                    Accommodations = t.Accommodations.Select(a => new GetOutfitterResponse.TerritoryDto.AccommodationDto { Name = a.Name, Description = a.Description, Images = a.Images.Select(c.Url).ToList() }).ToList(),
                    HuntsCount = hunts.Count(h => h.TerritoryId == t.Id), ImageUrl = c.Url(t.Images.FirstOrDefault()),
                }).ToList(),
            };
        });
        api.Get("/Outfitters/{id:int}/Rating", c =>
        {
            var o = c.S.Outfitter(c.RInt("id")) ?? throw ApiError.NotFound("Outfitter");
            var rs = OutfitterReviews(c.S, o.Id).ToList();
            double Avg(Func<Review, int> f) => rs.Count == 0 ? 0 : Math.Round(rs.Average(f), 1);
            return new GetOutfitterRatingResponse
            {
                CompanyName = o.CompanyName, PhotoUrl = c.Url(o.PhotoUrl), Country = o.Country, Slug = o.Slug,
                TotalRating = rs.Count == 0 ? 0 : Math.Round(rs.Average(r => r.Total), 1), TotalReviewsCount = rs.Count,
                NegativeReviewsCount = rs.Count(r => r.Total < 3), SatisfactoryReviewsCount = rs.Count(r => r.Total is >= 3 and < 4), PositiveReviewsCount = rs.Count(r => r.Total >= 4),
                HuntingExperience = Avg(r => r.HuntingExperience), AccommodationAndHospitality = Avg(r => r.Accommodation), Staff = Avg(r => r.Staff), Game = Avg(r => r.Game), ValueForMoney = Avg(r => r.Value),
            };
        });
        api.Get("/Reviews", c =>
        {
            var r = c.Query<GetReviewsRequest>();
            var rs = (r.OutfitterId is { } oid ? OutfitterReviews(c.S, oid) : c.S.Reviews).Where(x => r.Filter switch
            {
                GetReviewsRequest.FilterCategory.Negaitve => x.Total < 3,
                GetReviewsRequest.FilterCategory.Satisfactory => x.Total is >= 3 and < 4,
                GetReviewsRequest.FilterCategory.Positive => x.Total >= 4,
                _ => true,
            } && (string.IsNullOrWhiteSpace(r.Destination) || Has(c.S.Territory(c.S.Hunt(x.HuntId).TerritoryId).Country, r.Destination)));
            rs = r.Order == GetReviewsRequest.OrderCategory.Rating ? rs.OrderBy(x => x.Total) : rs.OrderBy(x => x.Date);
            var list = (r.Desc ?? true ? rs.Reverse() : rs).ToList();
            return Page(new GetReviewsResponse(), list, r.PageIndex, r.PageSize, x => ReviewDto(c, x));
        });
    }

    // ---- search

    static Currency Cur(Currency? c) => c is { } x && x != 0 ? x : Currency.UsDollar;
    static bool Has(string text, string part) => text != null && part != null && text.Contains(part.Trim(), StringComparison.OrdinalIgnoreCase);
    static bool Any<T>(T? filter, T value) where T : struct, Enum => filter is not { } f || Convert.ToInt64(f) == 0 || (Convert.ToInt64(f) & Convert.ToInt64(value)) != 0;
    static Hunt FindHunt(Ctx c) => c.S.Hunt(c.RInt("id")) ?? throw ApiError.NotFound("Hunt");
    static IEnumerable<Hunt> Visible(Store s) => s.Hunts.Where(h => h.State is HuntState.Active or HuntState.SoldOut && !h.Hidden);

    public static IEnumerable<Hunt> Search(Store s, HuntSearchFilter f) => Visible(s).Where(h =>
    {
        var t = s.Territory(h.TerritoryId);
        var o = s.Outfitter(t.OutfitterId);
        var price = Store.Conv(FromPrice(s, h).Subtotal, h.Currency, Cur(f.Currency));
        bool On(bool? flag) => flag == true;
        return (string.IsNullOrWhiteSpace(f.Destination) || new[] { t.Country, t.Region, t.WorldRegion, t.Name }.Any(d => Has(d, f.Destination)))
               && (f.Species == null || f.Species.All(string.IsNullOrWhiteSpace) || h.Species.Any(sp => f.Species.Any(x => Has(sp.Name, x))))
               && (!On(f.ComboHunt) || h.Species.Count >= 2)
               && (f.From == null || h.To >= f.From.Value.Date) && (f.To == null || h.From <= f.To.Value.Date)
               && (!(f.HuntersCount > 0) || f.HuntersCount <= h.MaxHunters) && (!(f.GuestsCount > 0) || f.GuestsCount <= h.MaxGuests)
               && (f.DurationMin == null || h.MaxDays >= f.DurationMin) && (f.DurationMax == null || h.MinDays <= f.DurationMax)
               && Any(f.TourTypes, h.Methods) && Any(f.TourDifficulties, h.Difficulty) && Any(f.GuidanceTypes, h.Guidance)
               && Any(f.FenceTypes, t.Fence) && Any(f.Languages, t.Languages) && (f.GameClassifications is not { } g || g == 0 || (g & h.Game) != 0)
               && (!On(f.GunRental) || t.GunRental) && (!On(f.TransferFromAirport) || t.Transfer)
               && (!On(f.NewToursOnly) && !On(f.NewHuntsOnly) || h.Created > DateTime.UtcNow.AddDays(-90))
               && (!On(f.Discounted) || Discounted(h)) && (!On(f.PackageTour) || h.Package) && (!On(f.CancellationHunt) || h.CancellationHunt)
               && (!On(f.PremiumHunt) || h.Premium) && (!On(f.InstantBooking) || h.Instant) && (!On(f.OnlinePayment) || o.OnlinePayments)
               && (!On(f.DisabledFriendly) || h.DisabledFriendly) && (!On(f.FamilyFriendly) || h.FamilyFriendly) && (!On(f.Fishing) || h.Fishing)
               && (!On(f.HorseRiding) || t.Services.Any(x => Has(x, "horse"))) && (!On(f.Excursions) || t.Services.Any(x => Has(x, "excursion")))
               && (!On(f.OtcTagAvailable) || h.Tags.Contains("otc"))
               && (f.MinPrice == null || price >= f.MinPrice) && (f.MaxPrice == null || price <= f.MaxPrice)
               && (!(f.TerritoryId > 0) || h.TerritoryId == f.TerritoryId) && (f.OutfitterId == null || o.Id == f.OutfitterId)
               && (string.IsNullOrWhiteSpace(f.OutfitterPid) || o.Slug == f.OutfitterPid) && (string.IsNullOrWhiteSpace(f.Outfitter) || Has(o.CompanyName, f.Outfitter))
               && (string.IsNullOrWhiteSpace(f.Tag) || h.Tags.Contains(f.Tag, StringComparer.OrdinalIgnoreCase))
               && (f.AssociationId == null || o.AssociationIds.Contains(f.AssociationId.Value));
    });

    /// <summary>Sort names the app sends (some not in the shared enum): price, name, newest, rating; anything else by id.</summary>
    static IEnumerable<Hunt> Sort(Store s, IEnumerable<Hunt> hunts, string sort)
    {
        var k = (sort ?? "").ToLowerInvariant();
        if (k.Contains("price")) return hunts.OrderBy(h => Store.Conv(FromPrice(s, h).Subtotal, h.Currency, Currency.UsDollar));
        if (k.Contains("descending")) return hunts.OrderByDescending(h => h.Name);
        if (k.Contains("name")) return hunts.OrderBy(h => h.Name);
        if (k.Contains("date") || k.Contains("newest")) return hunts.OrderByDescending(h => h.Created);
        if (k is "rating" or "popular" or "relevance" or "bestmatch" or "responsetime")
            return hunts.OrderByDescending(h => Rating(s, [h]).Rating).ThenByDescending(h => Rating(s, [h]).Count).ThenBy(h => h.Id);
        return hunts.OrderBy(h => h.Id);
    }

    public static HuntSearchFilter ToHuntFilter(SearchFilterDto f) => new()
    {
        Currency = Cur(f.Currency), Destination = f.Country, Species = f.Animals, ComboHunt = f.ComboHunt, From = f.From, To = f.To, HuntersCount = f.HuntersCount,
        GuestsCount = f.GuestsCount, TourTypes = f.TourTypes, TourDifficulties = f.TourDifficulties, FenceTypes = f.FenceTypes, Languages = f.Languages, GuidanceTypes = f.GuidanceTypes,
        DurationMin = f.DurationMin, DurationMax = f.DurationMax, GunRental = f.GunRental, TransferFromAirport = f.TransferFromAirport, Discounted = f.Discounted,
        PackageTour = f.PackageTour, NewToursOnly = f.NewToursOnly, CancellationHunt = f.CancellationHunt, PremiumHunt = f.PremiumHunt, InstantBooking = f.InstantBooking,
        OnlinePayment = f.OnlinePayment, DisabledFriendly = f.DisabledFriendly, FamilyFriendly = f.FamilyFriendly, Fishing = f.Fishing, HorseRiding = f.HorseRiding,
        Excursions = f.Excursions, GameClassifications = f.GameClassifications, MinPrice = f.MinPrice, MaxPrice = f.MaxPrice, Outfitter = f.Outfitter,
        OtcTagAvailable = f.OtcTagAvailable, TerritoryId = f.TerritoryId, OutfitterId = f.OutfitterId, OutfitterPid = f.OutfitterPid, Tag = f.Tag, AssociationId = f.AssociationId,
    };

    /// <summary>Readable tags for a saved search, e.g. "Namibia", "Kudu", "Sep 2027", "2 hunters".</summary>
    static List<string> Tags(SearchFilterDto f)
    {
        var tags = new List<string>();
        void Add(bool on, string tag) { if (on) tags.Add(tag); }
        void Flags<T>(T? v) where T : struct, Enum { if (v is { } x) tags.AddRange(Enum.GetValues<T>().Where(m => Convert.ToInt64(m) != 0 && x.HasFlag(m)).Select(m => m.ToString())); }
        Add(!string.IsNullOrWhiteSpace(f.Country), f.Country);
        tags.AddRange(f.Animals?.Where(a => !string.IsNullOrWhiteSpace(a)) ?? []);
        var from = f.From?.ToString("MMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
        var to = f.To?.ToString("MMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
        Add(from != null || to != null, from == to || to == null ? from : from == null ? $"Until {to}" : $"{from} - {to}");
        Add(f.HuntersCount > 0, $"{f.HuntersCount} hunter{(f.HuntersCount > 1 ? "s" : "")}");
        Add(f.GuestsCount > 0, $"{f.GuestsCount} guest{(f.GuestsCount > 1 ? "s" : "")}");
        Add(f.DurationMin != null || f.DurationMax != null, $"{f.DurationMin ?? 1}-{f.DurationMax?.ToString() ?? "…"} days");
        Flags(f.TourTypes); Flags(f.TourDifficulties); Flags(f.GuidanceTypes); Flags(f.GameClassifications); Flags(f.FenceTypes); Flags(f.Languages);
        var sign = Cur(f.Currency).GetIso4217Alpha3Code();
        Add(f.MinPrice != null, $"From {f.MinPrice:0} {sign}");
        Add(f.MaxPrice != null, $"Up to {f.MaxPrice:0} {sign}");
        Add(f.Discounted == true, "Discounted"); Add(f.PackageTour == true, "Package"); Add(f.CancellationHunt == true, "Cancellation hunt");
        Add(f.NewToursOnly == true, "New hunts"); Add(f.PremiumHunt == true, "Premium"); Add(f.InstantBooking == true, "Instant booking");
        Add(f.OnlinePayment == true, "Online payment"); Add(f.GunRental == true, "Gun rental"); Add(f.TransferFromAirport == true, "Airport transfer");
        Add(f.FamilyFriendly == true, "Family friendly"); Add(f.DisabledFriendly == true, "Disabled friendly"); Add(f.Fishing == true, "Fishing");
        Add(!string.IsNullOrWhiteSpace(f.Outfitter), f.Outfitter);
        return tags;
    }

    // ---- prices

    static bool Discounted(Hunt h) => h.TotalDiscount > 0 || h.HunterRateDiscount > 0 || h.Species.Any(s => s.Discount > 0);

    /// <summary>The "price from": shortest stay, fewest hunters, the cheapest primary animal.</summary>
    public static Quote FromPrice(Store s, Hunt h)
    {
        var primary = h.Species.Where(x => x.Primary).OrderBy(x => x.TrophyFee).FirstOrDefault();
        return s.Price(h, null, null, null, null, null, null, primary == null ? null : new Dictionary<int, int> { [primary.Id] = Math.Max(1, primary.MinQuota) }, 0, null, null);
    }

    public static HuntMinPriceDto MinPrice(Store s, Hunt h, Currency cur)
    {
        var q = FromPrice(s, h);
        return new HuntMinPriceDto
        {
            Currency = cur, Amount = Store.Conv(q.Total, h.Currency, cur), DiscountedAmount = Store.Conv(q.Subtotal, h.Currency, cur), PriceType = h.PriceType,
            MinDurationInDays = h.MinDays, HuntersCount = q.Hunters, GuestsCount = 0, NumberOfPackages = h.Package ? q.Packages : null, IncludedHuntAnimals = [],
        };
    }

    public static Quote Quote(Ctx c, Hunt h, NewBookingParametersDto p) =>
        c.S.Price(h, p.ArrivalDate, p.DepartureDate, p.HuntersCount, p.GuestsCount, p.NumberOfPackages, p.SelectedAccommodationId,
            p.SpeciesOrder?.GroupBy(s => s.HuntSpeciesId).ToDictionary(g => g.Key, g => g.Sum(s => s.Count)), p.ExtraPaidServices?.Sum(e => e.Amount) ?? 0, p.VoucherCode, c.User);

    public static T PriceDto<T>(Quote q, Hunt h, Currency cur) where T : HuntPriceDto, new()
    {
        decimal M(decimal x) => Store.Conv(x, h.Currency, cur);
        return new T
        {
            Currency = cur, HuntDuration = q.Days, ChargeableDaysCount = q.Days, AccommodationPrice = M(q.Accommodation), AccommodationPriceWithDiscount = M(q.AccommodationWD),
            TrophyFee = M(q.Trophy), TrophyFeeWithDiscount = M(q.TrophyWD), ExtraPaidServicesPrice = M(q.Extras), OtherFee = M(q.Other), PackagePrice = M(q.Package),
            PackagePriceWithDiscount = M(q.PackageWD), TotalPrice = M(q.Total), SubtotalPriceWithDiscount = M(q.Subtotal), TotalPriceWithDiscount = M(q.TotalWD),
            Deposit = M(q.Deposit), FinalPayment = M(q.Final), DepositDate = q.DepositDate, FinalPaymentDate = q.FinalDate,
            VoucherDiscountInHuntCurrency = q.VoucherDiscount, VoucherDiscountInPromoCurrency = q.Voucher == null ? 0 : Store.Conv(q.VoucherDiscount, h.Currency, q.Voucher.Currency ?? h.Currency),
            VoucherApplied = q.Voucher == null ? null : Voucher<VoucherDto>(q.Voucher),
        };
    }

    static List<DateTime> Unavailable(Store s, Hunt h) => s.CalendarEvents
        .Where(e => e.TerritoryId == h.TerritoryId && (e.Blocking == CalendarLockType.Territory || e.Blocking == CalendarLockType.Tour && e.HuntId == h.Id))
        .SelectMany(e => Enumerable.Range(0, (e.To - e.From).Days + 1).Select(d => e.From.Date.AddDays(d))).Where(d => d >= Store.Today).Distinct().Order().ToList();

    // ---- mapping

    static (double Rating, int Count) Rating(Store s, IEnumerable<Hunt> hunts)
    {
        var rs = s.Reviews.Where(r => hunts.Any(h => h.Id == r.HuntId)).ToList();
        return (rs.Count == 0 ? 0 : Math.Round(rs.Average(r => r.Total), 1), rs.Count);
    }

    static IEnumerable<Review> OutfitterReviews(Store s, int outfitterId) =>
        s.Reviews.Where(r => s.Hunt(r.HuntId) is { } h && s.Territory(h.TerritoryId).OutfitterId == outfitterId);

    static DestinationItemDto Dest(Ctx c, string name) => name == null ? null : new DestinationItemDto { Id = c.S.DestId(name), Name = name };

    static List<string> Photos(Ctx c, Hunt h)
    {
        var t = c.S.Territory(h.TerritoryId);
        return h.Images.Concat(t.Images).Concat(t.Accommodations.SelectMany(a => a.Images)).Distinct().Select(c.Url).ToList();
    }

    public static HuntSearchResult Result(Ctx c, Hunt h, Currency? currency)
    {
        var cur = Cur(currency);
        var t = c.S.Territory(h.TerritoryId);
        var o = c.S.Outfitter(t.OutfitterId);
        var q = FromPrice(c.S, h);
        var (rating, count) = Rating(c.S, [h]);
        var photos = Photos(c, h);
        return new HuntSearchResult
        {
            Id = h.Id, Name = h.Name, Country = t.Country, CountryRegion = t.Region, TourPriceType = h.PriceType, Currency = cur,
            PriceFrom = Store.Conv(q.Subtotal, h.Currency, cur), PriceFromWithoutDiscount = Store.Conv(q.Total, h.Currency, cur), SoldOut = h.State == HuntState.SoldOut,
            HasTourPriceDiscount = h.TotalDiscount > 0, HasDailyRateDiscount = h.HunterRateDiscount > 0, HasTrophyFeeDiscount = h.Species.Any(s => s.Discount > 0),
            IsSeasonSpecial = h.Tags.Contains("season-special"), HuntersCount = q.Hunters, Duration = q.Days, DurationMin = h.MinDays, DurationMax = h.MaxDays,
            AverageHuntersRating = rating, HunterReviewsCount = count, DateFrom = h.From, DateTo = h.To, GuidanceType = h.Guidance, GameClassification = h.Game,
            TourType = h.Methods, PackageTour = h.Package, CancellationHunt = h.CancellationHunt, FamilyFriendly = h.FamilyFriendly, DisabledFriendly = h.DisabledFriendly,
            HasFishing = h.Fishing, FencedTerritory = t.Fence != FenceType.NotFenced, HasGunRental = t.GunRental, HasTransfer = t.Transfer, NoAccommodation = t.Accommodations.Count == 0,
            InstantlyBookable = h.Instant, RecentlyBooked = c.S.Bookings.Any(b => b.HuntId == h.Id && b.Created > DateTime.UtcNow.AddDays(-30)), PremiumHunt = h.Premium,
            TotalImages = photos.Count, Images = photos, Species = h.Species.Select(s => s.Name).ToList(), PreviewImage = photos.FirstOrDefault(),
            Videos = c.S.Videos.Where(v => v.OutfitterId == o.Id).Select(v => VideoDto(c, v)).ToList(), OnlinePaymentsEnabled = o.OnlinePayments,
        };
    }

    static HuntDetails Details(Ctx c, Hunt h, Currency cur)
    {
        var t = c.S.Territory(h.TerritoryId);
        var o = c.S.Outfitter(t.OutfitterId);
        var q = FromPrice(c.S, h);
        decimal M(decimal x) => Store.Conv(x, h.Currency, cur);
        var (rating, count) = Rating(c.S, [h]);
        return new HuntDetails
        {
            Currency = cur, HuntCurrency = h.Currency, OutfitterName = o.CompanyName, OutfitterId = o.Id, FoundationYear = o.FoundationYear, OutfitterCountry = o.Country,
            TerritoriesCount = c.S.Territories.Count(x => x.OutfitterId == o.Id), DirectSpeech = o.Why, StaffMemberPhotoUrl = c.Url(o.StaffPhotoUrl), StaffMemberDetails = o.StaffDetails,
            AverageHuntersRating = rating, HunterReviewsCount = count, Videos = c.S.Videos.Where(v => v.OutfitterId == o.Id).Select(v => VideoDto(c, v)).ToList(),
            DepositPaymentMethods = o.DepositMethods, FinalPaymentMethods = o.FinalMethods, OnlinePaymentsEnabled = o.OnlinePayments,
            TerritoryCountry = t.Country, TerritoryRegion = t.Region, YearOperatingSince = o.FoundationYear, PercentageOfPlains = 60, PercentageOfHills = 40, PercentageOfForest = 50, PercentageOfFieldsBush = 50,
            Latitude = t.Latitude, Longitude = t.Longitude, TerritorySize = t.Size, FenceType = t.Fence, LanguagesSpokenByStaff = t.Languages, NearestAirport = t.NearestAirport,
            DistanceFromAirport = t.DistanceFromAirport, HasTransferFromAirport = t.Transfer, HasGunRental = t.GunRental, TerritoryServices = t.Services, NavigationGuidelines = t.Navigation,
            TerritoryImages = t.Images.Select(c.Url).ToList(),
            Accommodation = t.Accommodations.Select(a => new AccommodationDetails
            {
                Id = a.Id, Name = a.Name, Type = a.Type, Facilities = a.Facilities, Description = a.Description, Images = a.Images.Select(c.Url).ToList(), HunterRate = M(a.HunterRate), GuestRate = M(a.GuestRate),
            }).ToList(),
            Id = h.Id, PackageTour = h.Package, IsSoldOut = h.State == HuntState.SoldOut, CancellationHunt = h.CancellationHunt, HuntName = h.Name, TourTypes = h.Methods,
            TourDifficulty = h.Difficulty, GuidanceType = h.Guidance, Description = h.Description, HuntPeriodStartDate = h.From, HuntPeriodEndDate = h.To,
            HuntDurationMinDays = h.MinDays, HuntDurationMaxDays = h.MaxDays, NumberOfHuntersMin = h.MinHunters, NumberOfHuntersMax = h.MaxHunters, NumberOfGuestsMin = 0,
            NumberOfGuestsMax = h.MaxGuests, NumberOfPackagesMin = h.MinPackages, NumberOfPackagesMax = h.MaxPackages, InstantlyBookable = h.Instant,
            RecentlyBooked = c.S.Bookings.Any(b => b.HuntId == h.Id && b.Created > DateTime.UtcNow.AddDays(-30)), DisabledFriendly = h.DisabledFriendly, PremiumHunt = h.Premium,
            HuntImages = h.Images.Select(c.Url).ToList(), SpeciesImages = [], DepositType = h.DepositType, DepositAmount = h.DepositAmount, DepositDeadlineInDaysAfterBooking = h.DepositDays,
            FinalPaymentPeriod = h.FinalPeriod, FinalPaymentDeadlineInDays = h.FinalDays, ServicesIncludedInPrice = h.ServicesIn, ServicesNotIncludedInPrice = h.ServicesOut,
            Wounding = Lines(h.Wounding), Cancellation = Lines(h.CancellationTerms), HunterRate = M(h.HunterRate), GuestRate = M(h.GuestRate),
            HunterDailyRatePercentDiscount = h.HunterRateDiscount, GuestDailyRatePercentDiscount = h.HunterRateDiscount, OtherFee = M(h.OtherFee), TotalPercentDiscount = h.TotalDiscount,
            Species = h.Species.Select(s => new SpeciesDetails
            {
                Id = s.Id, Name = s.Name, LicenseFee = s.LicenseFee is { } l ? M(l) : null, TrophyFee = M(s.TrophyFee), PriceWithDiscount = M(s.TrophyFee * (100 - s.Discount) / 100),
                PercentDiscount = s.Discount, MinQuota = s.MinQuota, MaxQuota = s.MaxQuota, IsPrimary = s.Primary, IsBird = s.Bird,
            }).ToList(),
            HasTourPriceDiscount = h.TotalDiscount > 0, HasDailyRateDiscount = h.HunterRateDiscount > 0, HasTrophyFeeDiscount = h.Species.Any(s => s.Discount > 0),
            MinDaysCountBeforeHunt = h.MinDaysBefore, TourPriceType = h.PriceType, PriceFrom = M(q.Subtotal), PriceFromWithoutDiscount = M(q.Total),
            HuntersCount = q.Hunters, GuestsCount = 0, Duration = q.Days, SpeciesIncluded = h.Package ? h.Species.Where(s => s.Primary).Select(s => s.Name).ToList() : [],
            Reviews = c.S.Reviews.Where(r => r.HuntId == h.Id).OrderByDescending(r => r.Date).Select(r => V1(c, r)).ToList(),
            WebUrl = $"{c.Origin}/hunts/{h.Id}", IsSeasonSpecial = h.Tags.Contains("season-special"),
        };
    }

    static List<string> Lines(string text) => text?.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList() ?? [];

    static V1Review V1(Ctx c, Review r)
    {
        var u = c.S.UserById(r.HunterUserId);
        var o = c.S.OutfitterOf(c.S.Hunt(r.HuntId));
        return new V1Review
        {
            Id = r.Id, IsVerifiedReview = r.BookingId != null, ReviewDate = r.Date, ReviewerName = u?.Name ?? "Hunter", ReviewerLocation = u?.Country, ReviewerPhotoUrl = c.Url(u?.PhotoUrl),
            Rating = r.Total.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture), ReviewHeadline = r.Headline, WhatILiked = r.Liked, WhatIDidntLike = r.Disliked,
            OutfitterTags = [], OutfitterName = o.CompanyName, OutfitterPhotoUrl = c.Url(o.PhotoUrl), OutfitterComment = r.OutfitterComment,
            Photos = r.Photos.Select(p => new Selrerix.Hunt.Api.Models.ImageModel { OriginalUri = c.Url(p), ImageUri = c.Url(p), ThumbnailUri = c.Url(p), BannerUri = c.Url(p) }).ToList(),
        };
    }

    static GetReviewsResponse.ReviewDto ReviewDto(Ctx c, Review r)
    {
        var u = c.S.UserById(r.HunterUserId);
        var h = c.S.Hunt(r.HuntId);
        var o = c.S.OutfitterOf(h);
        return new GetReviewsResponse.ReviewDto
        {
            PublicId = r.PublicId, TotalRating = r.Total, ReviewHeadline = r.Headline, WhatILiked = r.Liked, WhatIDidntLike = r.Disliked,
            WillRecommendToFriend = r.Total >= 4 ? Likelihood.VeryLikely : Likelihood.SomewhatLikely, HuntingExperience = (Rating)r.HuntingExperience,
            AccommodationAndHospitality = (Rating)r.Accommodation, Staff = (Rating)r.Staff, Game = (Rating)r.Game, ValueForMoney = (Rating)r.Value,
            Customer = u == null ? null : c.UserDto(u), Country = c.S.Territory(h.TerritoryId).Country, Outfitter = new UserDto { Name = o.CompanyName, PhotoUrl = c.Url(o.PhotoUrl) },
            OutfitterComment = r.OutfitterComment, OutfitterCommentState = r.OutfitterComment == null ? CommentState.NotStarted : CommentState.Approved, HuntName = h.Name,
            TrophyPhotos = r.Photos.Select(c.Img).ToList(), Videos = [], IsVerifiedReview = r.BookingId != null, ReviewDate = r.Date,
        };
    }

    public static VideoDto VideoDto(Ctx c, Video v)
    {
        var o = c.S.Outfitter(v.OutfitterId);
        return new VideoDto
        {
            Id = v.Id, SourceId = v.SourceId, Title = v.Title, Description = v.Description, Type = v.Type, UrlHLS = $"https://player.vimeo.com/external/{v.SourceId}.m3u8",
            ImageUrl = c.Url($"/images/video-{v.Id}.jpg"), ThumbnailUrl = c.Url($"/images/video-{v.Id}.jpg"), CreationDate = v.Created, AnimalTypes = v.AnimalTypes,
            AnimalTypeName = v.AnimalTypes.FirstOrDefault(), WorldRegionName = v.WorldRegion, CountryName = v.Country, CountryRegionName = v.Region,
            Outfitter = o == null ? null : new VideoDto.OutfitterDto { Id = o.Id, CompanyName = o.CompanyName, Name = o.CompanyName, Slug = o.Slug, Country = o.Country, PhotoUrl = c.Url(o.PhotoUrl), Url = $"{c.Origin}/outfitters/{o.Slug}" },
        };
    }

    public static T Voucher<T>(Voucher v) where T : VoucherDto, new() => new()
    {
        Id = v.Id, Code = v.Code, PercentageDiscount = v.Percent, AbsoluteDiscount = v.Absolute, IssuerType = v.Issuer, VoucherType = v.Type, ExpirationDate = v.Expires,
        MaxNumberOfUsages = v.MaxUsages, Currency = v.Currency, HuntMinPrice = v.MinPrice, UsedAmount = v.Used, GiftCardPublicId = v.GiftCardId, Remarks = v.GiftCardId,
        AbsoluteDiscountCurrency = v.Absolute.HasValue ? v.Currency : null, TourMinAllowedPriceCurrency = v.MinPrice.HasValue ? v.Currency : null, TourMinAllowedPrice = v.MinPrice,
    };

    static GetVouchersResponse.VoucherItemDto VoucherItem(Ctx c, Voucher v)
    {
        var r = Voucher<GetVouchersResponse.VoucherItemDto>(v);
        var o = c.S.Outfitter(v.OutfitterId);
        var h = v.HuntId is { } id ? c.S.Hunt(id) : null;
        r.TargetOutfitter = o == null ? null : new UserDto { Name = o.CompanyName, PhotoUrl = c.Url(o.PhotoUrl) };
        r.TargetOutfitterUrl = o == null ? null : $"{c.Origin}/outfitters/{o.Slug}";
        r.TargetHunt = h == null ? null : new HuntItemDto { Id = h.Id, Name = h.Name };
        r.TargetHuntUrl = h == null ? null : $"{c.Origin}/hunts/{h.Id}";
        r.NumberOfUsages = v.Usages;
        return r;
    }

    static Subscription MySubscription(Ctx c)
    {
        var u = c.Need(Roles.Hunter);
        return c.S.Subscriptions.FirstOrDefault(s => s.Id == c.RInt("id") && s.UserId == u.Id) ?? throw ApiError.NotFound("Subscription");
    }

    /// <summary>Fills a paged response: zero-based page index echoed, exact total, page size capped.</summary>
    public static TPage Page<TPage, TSrc, TItem>(TPage page, List<TSrc> all, int? pageIndex, int? pageSize, Func<TSrc, TItem> map) where TPage : PagedResponse<TItem>
    {
        var size = Math.Max(pageSize ?? 20, 1);
        var index = Math.Max(pageIndex ?? 0, 0);
        page.Items = all.Skip((int)Math.Min((long)index * size, int.MaxValue)).Take(Math.Min(size, 1000)).Select(map).ToList();
        page.TotalCount = all.Count;
        page.PageIndex = index;
        page.PageSize = size;
        return page;
    }
}
