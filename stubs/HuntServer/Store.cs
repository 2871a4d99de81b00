// Stand-in for the server's database: everything in memory, seeded from seed.json beside the server; also prices, payments, one-time codes ("emails" go to the console), tokens and stored files.
using System.Security.Cryptography;
using Newtonsoft.Json;
using Selrerix.Hunt;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Domain.Accommodations;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.MobileApp;
using Selrerix.Hunt.Domain.Outfitter;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Domain.Videos;
using Selrerix.Hunt.Domain.Vouchers;
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Dto.SearchFilters;
using Selrerix;
using Selrerix.Finance;

namespace HuntServer;

/// <summary>
/// Holds the hunting server's data in memory lists and dictionaries, which Load fills from a JSON
/// file. Load removes each seeded booking and re-adds it through CreateBooking. CreateBooking
/// prices the booking with Price, counts its voucher use, adds the hunter's deposit and final
/// payments plus commissions owed by the outfitter's user, and adds a calendar event. Load then
/// settles payments offline where the booking's DepositPaid or FinalPaid flag is set. MarkPaid
/// settles a transaction's payments online, and Settle then also marks the matching commission paid
/// and adds a payout. New ids come from one shared counter through NextId.
/// </summary>
public class User
{
    public int Id;
    public string Email, Password, FirstName, LastName, Phone, Country, PhotoUrl, TimezoneId = "UTC", Locale = "en";
    public List<string> Roles = [];
    public bool Confirmed = true;
    public DateTime? DateOfBirth;
    public int? OutfitterId;
    public List<int> Favorites = [];
    public Guid InvitationId = Guid.NewGuid();
    public int? InvitedBy;
    public string Name => $"{FirstName} {LastName}".Trim();
}

public class Outfitter
{
    public int Id, UserId, CountryId, FoundationYear;
    public string CompanyName, ContactName, Phone, WebSite, Country, Why, StaffDetails, StaffPhotoUrl, PhotoUrl, LandingImageUrl, BankRequisites, Slug, TimezoneId = "UTC", Locale = "en";
    public Currency Currency = Currency.UsDollar;
    public bool OnlinePayments, Agreement = true, BookingEmails = true, BookingPush = true, CalendarEmails = true, CalendarPush = true, LeadsReported;
    public PaymentMethods DepositMethods = PaymentMethods.BankTransfer, FinalMethods = PaymentMethods.Cash | PaymentMethods.BankTransfer;
    public Guid LeadsReportId = Guid.NewGuid();
    public List<int> AssociationIds = [];
    public DateTime? CalendarChecked;
}

public class Territory
{
    public int Id, OutfitterId;
    public string Name, WorldRegion, Country, Region, Size, NearestAirport, DistanceFromAirport, Navigation;
    public decimal Latitude, Longitude;
    public FenceType Fence = FenceType.NotFenced;
    public ForeignLanguages Languages = ForeignLanguages.English;
    public bool GunRental, Transfer;
    public List<string> Images = [], Services = [];
    public List<Accommodation> Accommodations = [];
}

public class Accommodation
{
    public int Id;
    public string Name, Description;
    public AccommodationType Type = AccommodationType.HuntingLodge;
    public List<string> Images = [], Facilities = [];
    public decimal HunterRate, GuestRate;
}

public class Hunt
{
    public int Id, TerritoryId, MinDays = 1, MaxDays = 7, MinHunters = 1, MaxHunters = 4, MaxGuests = 2, MinPackages = 1, MaxPackages = 1,
        HunterRateDiscount, TotalDiscount, DepositAmount = 30, DepositDays = 7, FinalDays = 30, MinDaysBefore = 1;
    public string Name, Description, Wounding, CancellationTerms;
    public HuntState State = HuntState.Active;
    public bool Package, Instant, Premium, CancellationHunt, FamilyFriendly, DisabledFriendly, Fishing, Hidden;
    public HuntingMethods Methods = HuntingMethods.Stalking;
    public HuntDifficulty Difficulty = HuntDifficulty.Regular;
    public GuidanceType Guidance = GuidanceType.Guided;
    public GameClassification Game;
    public DateTime From, To, Created;
    public Currency Currency = Currency.UsDollar;
    public HuntPriceType PriceType = HuntPriceType.DailyRateFee;
    public decimal PackagePrice, HunterRate, GuestRate, OtherFee;
    public DepositType DepositType = DepositType.BasedOnTourPrice;
    public FinalPaymentPeriod FinalPeriod = FinalPaymentPeriod.BeforeHunt;
    public List<string> Tags = [], Images = [], ServicesIn = [], ServicesOut = [];
    public List<HuntSpecies> Species = [];
}

public class HuntSpecies
{
    public int Id, Discount, MinQuota, MaxQuota = 1;
    public string Name;
    public decimal TrophyFee;
    public decimal? LicenseFee;
    public bool Primary, Bird;
}

public class Review
{
    public int Id, HuntId, HunterUserId, HuntingExperience = 5, Accommodation = 5, Staff = 5, Game = 5, Value = 5;
    public string PublicId, BookingId, Headline, Liked, Disliked, OutfitterComment;
    public bool Testimonial;
    public DateTime Date;
    public List<string> Photos = [];
    public double Total => Math.Round((HuntingExperience + Accommodation + Staff + Game + Value) / 5.0, 1);
}

public class Video
{
    public int Id;
    public int? OutfitterId;
    public string SourceId, Title, Description, Country, Region, WorldRegion;
    public VideoType Type;
    public List<string> AnimalTypes = [];
    public DateTime Created;
}

public class Booking
{
    public string Id, Key, FirstName, LastName, Phone, Email, Remarks, OutfitterRemarks, StateReason, VoucherCode;
    public int HuntId, Hunters = 1, Guests, Packages = 1;
    public int? HunterUserId, AccommodationId, EventId;
    public BookingState State;
    public DateTime Arrival, Departure, Created;
    public Dictionary<int, int> Species = [];
    public bool Instant, DepositPaid, FinalPaid;
    public MoveRequest Move;
    public Quote Price;
}

public class MoveRequest
{
    public BookingMoveDatesRequestAuthor Author;
    public BookingMoveDatesRequestState State;
    public DateTime Arrival, Departure;
    public string HunterRemarks, OutfitterRemarks;
}

public class Payment
{
    public string Id, BookingId, InvoiceId;
    public PaymentType Type;
    public Currency Currency;
    public decimal Amount, PaidAmount;
    public DateTime EstDate;
    public DateTime? PaidDate;
    public int PayerUserId;
    public bool IsPaid => PaidDate != null;
}

public class Transaction
{
    public string Id, ReturnUrl;
    public int UserId;
    public List<string> PaymentIds = [];
    public TransactionState State = TransactionState.InProgress;
}

public class CalendarEvent
{
    public int Id, TerritoryId;
    public int? HuntId;
    public string Name, BookingId;
    public DateTime From, To;
    public CalendarLockType Blocking;
    public ExternalBookingDetailsDto External;
}

public class Chat
{
    public int Id, UserId; // UserId: the hunter, or the owner of a support chat
    public int? OutfitterId, HuntId, TerritoryId; // OutfitterId null: a chat with support
    public string BookingId;
    public List<Message> Messages = [];
    public ChatLeadDecision Lead;
    public DateTime? LeadDate;
}

public class Message
{
    public int Id, SenderId;
    public DateTime Time;
    public string Text;
    public bool System, SummonSupport;
    public List<ChatFile> Files = [];
    public HashSet<int> ReadBy = [];
}

public class Voucher
{
    public int Id;
    public string Code, GiftCardId;
    public VoucherType Type = VoucherType.Coupon;
    public IssuerType Issuer = IssuerType.TorroTix;
    public int? OwnerUserId, OutfitterId, HuntId, Percent, MaxUsages;
    public decimal? Absolute, MinPrice;
    public Currency? Currency;
    public DateTime? Expires;
    public int Usages;
    public decimal Used;
}

public class Subscription
{
    public int Id;
    public int? UserId;
    public string Email, FirstName;
    public SearchFilterDto Filter;
}

/// <summary>A price in the hunt's currency.</summary>
public class Quote
{
    public int Days, Hunters, Guests, Packages;
    public DateTime Arrival, Departure;
    public decimal Accommodation, AccommodationWD, Trophy, TrophyWD, Extras, Other, Package, PackageWD, Total, Subtotal, VoucherDiscount, TotalWD, Deposit, Final;
    public DateTime? DepositDate, FinalDate;
    public Voucher Voucher;
    public string VoucherError;
}

public class Pin { public string Email, Purpose, Code; public bool Used; public DateTime Expires; }
public class AccessToken { public int UserId; public DateTime Expires; }
public class StoredFile { public string Id, Name, ContentType; public byte[] Data; }
public class AppVersionPolicy { public string Minimum = "0.0", Latest = "0.0"; }

public class Store
{
    // Seeded (seed.json)
    public List<User> Users = [];
    public List<Outfitter> Outfitters = [];
    public List<Territory> Territories = [];
    public List<Hunt> Hunts = [];
    public List<Review> Reviews = [];
    public List<Video> Videos = [];
    public List<Booking> Bookings = [];
    public List<Chat> Chats = [];
    public List<Voucher> Vouchers = [];
    public List<Subscription> Subscriptions = [];
    public List<CalendarEvent> CalendarEvents = [];
    public List<string> AnimalTypes = [];
    public List<string> Associations = [];
    public AppVersionPolicy AppVersions = new();

    // Kept at run time
    public List<Payment> Payments = [];
    public List<Transaction> Transactions = [];
    public Dictionary<string, List<string>> Invoices = [];
    public List<Pin> Pins = [];
    public Dictionary<string, AccessToken> AccessTokens = [];
    public Dictionary<string, (int UserId, DateTime Expires)> RefreshTokens = [];
    public Dictionary<string, int> Cookies = [];
    public Dictionary<string, StoredFile> Files = [];
    public Dictionary<string, (int? UserId, string Handle, NotificationsPlatform Platform)> Devices = [];
    public Dictionary<string, (DateTime RequestDate, MobileAppReviewDecision Decision)> AppReviews = [];
    public List<object> OutfitterApplications = [];
    int _seq = 1000;

    public static DateTime Today => DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
    public const int SupportId = 1_000_000;
    public const decimal CommissionPercent = 10;

    public static Store Load(string path)
    {
        var s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path), Json.Settings);
        foreach (var b in s.Bookings.ToList())
        {
            s.Bookings.Remove(b);
            s.CreateBooking(b, null);
            foreach (var p in s.Payments.Where(p => p.BookingId == b.Id && (b.DepositPaid && p.Type == PaymentType.Deposit || b.FinalPaid && p.Type == PaymentType.FinalPayment)))
                s.Settle(p, online: false);
        }
        Console.WriteLine($"Seeded {s.Users.Count} users, {s.Outfitters.Count} outfitters, {s.Hunts.Count} hunts, {s.Bookings.Count} bookings, {s.Chats.Count} chats");
        return s;
    }

    /// <summary>Confirmed bookings whose hunt is over are completed.</summary>
    public void Tick()
    {
        foreach (var b in Bookings.Where(b => b.State == BookingState.InProgress && b.Departure < Store.Today)) b.State = BookingState.Completed;
    }

    public int NextId() => ++_seq;
    readonly List<string> _destinations = [];
    public int DestId(string name)
    {
        if (!_destinations.Contains(name)) _destinations.Add(name);
        return _destinations.IndexOf(name) + 1;
    }
    public string PublicId(string prefix) => $"{prefix}{NextId()}";
    public static string Secret() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    public User UserByEmail(string email) => Users.FirstOrDefault(u => u.Email.Equals(email?.Trim() ?? "", StringComparison.OrdinalIgnoreCase));
    public Hunt Hunt(int id) => Hunts.FirstOrDefault(h => h.Id == id);
    public Territory Territory(int id) => Territories.FirstOrDefault(t => t.Id == id);
    public Outfitter Outfitter(int? id) => Outfitters.FirstOrDefault(o => o.Id == id);
    public Outfitter OutfitterOf(Hunt h) => Outfitter(Territory(h.TerritoryId).OutfitterId);
    public User UserById(int? id) => Users.FirstOrDefault(u => u.Id == id);

    // Currency rates to US dollars
    static readonly Dictionary<Currency, decimal> Rates = new()
    {
        [Currency.UsDollar] = 1m, [Currency.Euro] = 1.1m, [Currency.RuRuble] = 0.011m, [Currency.GbPound] = 1.27m,
        [Currency.CanadianDollar] = 0.74m, [Currency.SaRand] = 0.055m, [Currency.AuDollar] = 0.66m,
    };
    public static decimal Conv(decimal amount, Currency from, Currency to) => from == to ? amount : Math.Round(amount * Rates[from] / Rates[to], 2);

    // One-time codes that would be emailed
    public string NewPin(string email, string purpose)
    {
        var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        Pins.Add(new Pin { Email = email, Purpose = purpose, Code = code, Expires = DateTime.UtcNow.AddHours(1) });
        Console.WriteLine($"[mail] to {email}: {purpose} code {code}");
        return code;
    }

    public bool UsePin(string email, string code, params string[] purposes)
    {
        var pin = Pins.LastOrDefault(p => !p.Used && p.Code == code?.Trim() && p.Expires > DateTime.UtcNow
                                          && p.Email.Equals(email, StringComparison.OrdinalIgnoreCase) && purposes.Contains(p.Purpose));
        if (pin != null) pin.Used = true;
        return pin != null;
    }

    public StoredFile SaveFile(string name, byte[] data)
    {
        var ext = Path.GetExtension(name ?? "").ToLowerInvariant();
        var type = ext switch
        {
            ".jpg" or ".jpeg" => "image/jpeg", ".png" => "image/png", ".gif" => "image/gif", ".tif" or ".tiff" => "image/tiff", ".pdf" => "application/pdf",
            ".doc" => "application/msword", ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ".xls" => "application/vnd.ms-excel", ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ".ppt" => "application/vnd.ms-powerpoint", ".pptx" => "application/vnd.openxmlformats-officedocument.presentationml.presentation",
            _ => null,
        };
        if (type == null) throw ApiError.Bad("File type is not allowed");
        var f = new StoredFile { Id = Secret()[..12], Name = Path.GetFileName(name), ContentType = type, Data = data };
        Files[f.Id] = f;
        return f;
    }

    // Pricing (see backend-api.md §4.3): accommodation per day, trophies per animal, packages, other fee, voucher, deposit and final payment.
    public Quote Price(Hunt h, DateTime? arrival, DateTime? departure, int? hunters, int? guests, int? packages, int? accommodationId,
        IDictionary<int, int> species, decimal extras, string voucherCode, User user)
    {
        var q = new Quote { Hunters = Math.Max(hunters ?? h.MinHunters, 1), Guests = Math.Max(guests ?? 0, 0), Packages = Math.Max(packages ?? h.MinPackages, 1), Extras = extras };
        var first = new[] { h.From, Store.Today.AddDays(h.MinDaysBefore) }.Max();
        q.Arrival = (arrival ?? first).Date;
        q.Days = h.Package ? h.MinDays : Math.Max(departure.HasValue ? (departure.Value.Date - q.Arrival).Days + 1 : h.MinDays, 1); // arrival and departure both count
        q.Departure = q.Arrival.AddDays(q.Days - 1);
        var acc = Territory(h.TerritoryId)?.Accommodations.FirstOrDefault(a => a.Id == accommodationId);
        var hunterDay = h.Package ? 0 : h.HunterRate + (acc?.HunterRate ?? 0);
        var guestDay = h.GuestRate + (acc?.GuestRate ?? 0);
        q.Accommodation = (hunterDay * q.Hunters + guestDay * q.Guests) * q.Days;
        q.AccommodationWD = Math.Round(q.Accommodation * (100 - h.HunterRateDiscount) / 100, 2);
        foreach (var (id, count) in species ?? new Dictionary<int, int>())
        {
            var sp = h.Species.FirstOrDefault(s => s.Id == id);
            if (sp == null || count <= 0 || h.Package && sp.Primary) continue; // a package includes its primary animals
            var fee = (sp.TrophyFee + (sp.LicenseFee ?? 0)) * count;
            q.Trophy += fee;
            q.TrophyWD += Math.Round(fee * (100 - sp.Discount) / 100, 2);
        }
        if (h.Package) q.Package = h.PackagePrice * q.Packages * q.Hunters;
        q.PackageWD = Math.Round(q.Package * (100 - h.TotalDiscount) / 100, 2);
        q.Other = h.OtherFee;
        q.Total = q.Accommodation + q.Trophy + q.Package + q.Other + q.Extras;
        q.Subtotal = q.AccommodationWD + q.TrophyWD + q.PackageWD + q.Other + q.Extras;
        if (!string.IsNullOrWhiteSpace(voucherCode))
        {
            var v = Vouchers.FirstOrDefault(x => x.Code.Equals(voucherCode.Trim(), StringComparison.OrdinalIgnoreCase));
            q.VoucherError = VoucherProblem(v, h, q.Subtotal, user);
            if (q.VoucherError == null)
            {
                q.Voucher = v;
                q.VoucherDiscount = v.Percent.HasValue
                    ? Math.Round(q.Subtotal * v.Percent.Value / 100, 2)
                    : Math.Min(Conv((v.Absolute ?? 0) - v.Used, v.Currency ?? h.Currency, h.Currency), q.Subtotal);
            }
        }
        q.TotalWD = q.Subtotal - q.VoucherDiscount;
        q.Deposit = Math.Min(q.TotalWD, h.DepositType switch
        {
            DepositType.BasedOnDailyRate => Math.Round((q.AccommodationWD > 0 ? q.AccommodationWD : q.TotalWD) * h.DepositAmount / 100, 2),
            DepositType.BasedOnTourPrice => Math.Round(q.TotalWD * h.DepositAmount / 100, 2),
            DepositType.FixedSum => h.DepositAmount,
            _ => 0,
        });
        q.Final = q.TotalWD - q.Deposit;
        if (q.Deposit > 0) q.DepositDate = new[] { Store.Today.AddDays(h.DepositDays), q.Arrival }.Min();
        q.FinalDate = h.FinalPeriod switch
        {
            FinalPaymentPeriod.BeforeHunt => new[] { q.Arrival.AddDays(-h.FinalDays), Store.Today }.Max(),
            FinalPaymentPeriod.AfterHunt => q.Departure,
            _ => q.Arrival,
        };
        return q;
    }

    /// <summary>Why the voucher can't be used here, or null.</summary>
    public string VoucherProblem(Voucher v, Hunt h, decimal subtotal, User user)
    {
        if (v == null) return "Promo-code is not valid";
        if (v.Expires < DateTime.UtcNow) return "Promo-code has expired";
        if (v.MaxUsages <= v.Usages || v.Absolute.HasValue && v.Absolute <= v.Used) return "Promo-code has been used up";
        if (v.OwnerUserId != null && v.OwnerUserId != user?.Id) return "This coupon belongs to another user";
        if (v.HuntId != null && v.HuntId != h.Id || v.OutfitterId != null && v.OutfitterId != OutfitterOf(h).Id) return "Promo-code is not valid for this hunt";
        if (v.MinPrice > Conv(subtotal, h.Currency, v.Currency ?? h.Currency)) return "Hunt price is too low for this promo-code";
        return null;
    }

    /// <summary>Prices a booking, stores it with its payments (hunter's deposit/final, outfitter's commissions) and its calendar event.</summary>
    public Booking CreateBooking(Booking b, User user)
    {
        var h = Hunt(b.HuntId);
        b.Id ??= PublicId("BK");
        b.Key ??= Secret();
        if (b.Created == default) b.Created = DateTime.UtcNow;
        b.Price = Price(h, b.Arrival, b.Departure, b.Hunters, b.Guests, b.Packages, b.AccommodationId, b.Species, 0, b.VoucherCode, user);
        b.Departure = b.Price.Departure;
        if (b.Price.Voucher is { } v)
        {
            v.Usages++;
            if (v.Absolute.HasValue) v.Used += Conv(b.Price.VoucherDiscount, h.Currency, v.Currency ?? h.Currency);
        }
        Bookings.Add(b);
        var hunterId = b.HunterUserId ?? 0;
        var outfitterUser = OutfitterOf(h).UserId;
        void Add(PaymentType type, decimal amount, DateTime? date, int payer)
        {
            if (amount > 0)
                Payments.Add(new Payment { Id = PublicId("PM"), BookingId = b.Id, Type = type, Currency = h.Currency, Amount = amount, EstDate = (date ?? b.Arrival).Date, PayerUserId = payer });
        }
        Add(PaymentType.Deposit, b.Price.Deposit, b.Price.DepositDate, hunterId);
        Add(PaymentType.FinalPayment, b.Price.Final, b.Price.FinalDate, hunterId);
        Add(PaymentType.DepositSelrerixCommission, Math.Round(b.Price.Deposit * CommissionPercent / 100, 2), b.Price.DepositDate, outfitterUser);
        Add(PaymentType.FinalPaymentSelrerixCommission, Math.Round(b.Price.Final * CommissionPercent / 100, 2), b.Price.FinalDate, outfitterUser);
        var e = new CalendarEvent { Id = NextId(), TerritoryId = h.TerritoryId, HuntId = h.Id, BookingId = b.Id, Name = $"{b.FirstName} {b.LastName}".Trim(), From = b.Arrival, To = b.Departure, Blocking = CalendarLockType.Tour };
        CalendarEvents.Add(e);
        b.EventId = e.Id;
        return b;
    }

    /// <summary>Test hook's settlement: the transaction's payments are paid.</summary>
    public void MarkPaid(Transaction t)
    {
        t.State = TransactionState.Paid;
        foreach (var p in Payments.Where(p => t.PaymentIds.Contains(p.Id) && !p.IsPaid).ToList()) Settle(p, online: true);
    }

    /// <summary>
    /// A paid hunter payment: offline, the outfitter keeps the money and owes the commission; online, the
    /// platform keeps the commission and owes the rest as a payout.
    /// </summary>
    public void Settle(Payment p, bool online)
    {
        p.PaidAmount = p.Amount;
        p.PaidDate = DateTime.UtcNow;
        if (!online || p.Type is not (PaymentType.Deposit or PaymentType.FinalPayment)) return;
        var commission = Payments.FirstOrDefault(c => c.BookingId == p.BookingId && !c.IsPaid &&
            c.Type == (p.Type == PaymentType.Deposit ? PaymentType.DepositSelrerixCommission : PaymentType.FinalPaymentSelrerixCommission));
        if (commission != null) { commission.PaidAmount = commission.Amount; commission.PaidDate = DateTime.UtcNow; }
        var outfitter = OutfitterOf(Hunt(Bookings.First(b => b.Id == p.BookingId).HuntId));
        Payments.Add(new Payment
        {
            Id = PublicId("PM"), BookingId = p.BookingId, Currency = p.Currency, Amount = p.Amount - (commission?.Amount ?? 0), EstDate = Store.Today.AddDays(14), PayerUserId = 0,
            Type = p.Type == PaymentType.Deposit ? PaymentType.DepositPayout : PaymentType.FinalPaymentPayout,
        });
        if (outfitter != null) Console.WriteLine($"[billing] payout owed to {outfitter.CompanyName} for {p.BookingId}");
    }
}
