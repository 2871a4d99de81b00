// Stand-in for the server's booking side: pre-booking summary, bookings and their state changes (hunter and outfitter), receipts, calendar events, chats and files, chat-leads reports, finance (balances, invoices, PDFs) and the payment provider (a billing stand-in that never takes money by itself).
using System.Text;
using Selrerix;
using Selrerix.Finance;
using Selrerix.Hunt;
using Selrerix.Hunt.Api.Models.Bookings;
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Calendar.Outfitter;
using Selrerix.Hunt.Commands.Chats.Outfitter;
using Selrerix.Hunt.Commands.Chats.User;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Stripe;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Chats;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.Hunts;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Dto.Reviews;
using Selrerix.Hunt.Dto.Vouchers;
using ApiChat = Selrerix.Hunt.Api.Models.Chats.Chat;
using CreateBookingRequest = Selrerix.Hunt.Commands.Bookings.CreateBookingRequest;
using CreateBookingResponse = Selrerix.Hunt.Commands.Bookings.CreateBookingResponse;
using H = Selrerix.Hunt.Commands.Bookings.Hunter;
using O = Selrerix.Hunt.Commands.Bookings.Outfitter;

namespace HuntServer;

/// <summary>
/// Maps the booking, payment, calendar and chat routes onto Api; each handler reads its request
/// from the context and reads or changes the lists held in c.S. POST /Bookings creates a booking
/// after Validate and CheckDates. After that the booking changes state only through SetState, which
/// checks the allowed source states and removes the booking's calendar event on cancel or decline.
/// Date moves go through RequestMove and then AnswerMove, where the hunter routes can only answer
/// outfitter-authored requests and the outfitter routes only hunter-authored ones. Hunters reach a
/// booking by login or by its Key, outfitters only through hunts they own; payments are gathered by
/// Payable and opened by StartTransaction, and nothing in these routes sets a payment paid. Chats
/// are keyed by the hunter's user id and an optional outfitter, where a null outfitter means the
/// support chat, and Say clears the outfitter's LeadsReported flag whenever the hunter writes.
/// </summary>
public static class BookingsEndpoints
{
    class KeyBody { public string Key, Reason, Remarks; public DateTime NewArrivalDate; }

    public static void Map(Api api)
    {
        // #67 #68 pre-booking summary and booking (no login needed)
        api.Get("/Bookings", c =>
        {
            var p = c.Query<GetHuntBookDetailsRequest>();
            var h = c.S.Hunt(p.HuntId) ?? throw ApiError.NotFound("Hunt");
            var q = HuntsEndpoints.Quote(c, h, p);
            var o = c.S.OutfitterOf(h);
            return new GetHuntBookDetailsResponse
            {
                Outfitter = new PreBookingOutfitterDto { Name = o.CompanyName, FirstName = o.ContactName, PhotoUrl = c.Url(o.PhotoUrl) }, Hunt = HuntDto(c, h),
                Price = HuntsEndpoints.PriceDto<HuntPriceDto>(q, h, h.Currency), UserPrice = p.Currency == 0 || p.Currency == h.Currency ? null : HuntsEndpoints.PriceDto<HuntPriceDto>(q, h, p.Currency),
            };
        });
        api.Post("/Bookings", c =>
        {
            var r = c.Body<CreateBookingRequest>();
            var h = c.S.Hunt(r.HuntId) ?? throw ApiError.NotFound("Hunt");
            Validate(c, h, r);
            var b = c.S.CreateBooking(new Booking
            {
                HuntId = h.Id, HunterUserId = c.User?.Id ?? c.S.UserByEmail(r.Email)?.Id, FirstName = r.FirstName.Trim(), LastName = r.LastName?.Trim(), Phone = r.Phone.Trim(),
                Email = r.Email.Trim(), Remarks = r.Remarks, Arrival = r.ArrivalDate.Value.Date, Departure = (r.DepartureDate ?? r.ArrivalDate.Value.AddDays(h.MinDays - 1)).Date,
                Hunters = r.HuntersCount ?? h.MinHunters, Guests = r.GuestsCount ?? 0, Packages = r.NumberOfPackages ?? h.MinPackages, AccommodationId = r.SelectedAccommodationId,
                Species = r.SpeciesOrder?.Where(s => s.Count > 0).GroupBy(s => s.HuntSpeciesId).ToDictionary(g => g.Key, g => g.Sum(s => s.Count)) ?? [],
                VoucherCode = r.VoucherCode, Instant = h.Instant, State = h.Instant ? BookingState.InProgress : BookingState.New,
            }, c.User);
            Console.WriteLine($"[mail] to {c.S.UserById(c.S.OutfitterOf(h).UserId)?.Email}: new booking {b.Id} for {h.Name}");
            return new CreateBookingResponse { BookingId = b.Id, Key = b.Key, BookingPriceUsd = Store.Conv(b.Price.TotalWD, h.Currency, Currency.UsDollar) };
        });

        // #69 #70 #71 older payment calls and the receipt
        api.Post("/Hunter/Bookings/{id}/Transactions", c =>
        {
            var b = HunterBooking(c, c.Body<H.CreateTransactionRequest>().Key);
            var type = c.Body<H.CreateTransactionRequest>().PaymentType;
            var p = c.S.Payments.FirstOrDefault(x => x.BookingId == b.Id && x.Type == type && !x.IsPaid) ?? throw ApiError.Bad("Nothing to pay");
            var t = StartTransaction(c, [p], c.User ?? new User());
            return new H.CreateTransactionResponse { Id = t.Id, ReturnUrl = $"{c.Origin}/mobileStripe?transactionId={t.Id}", StripeSessionId = t.Id, StripeSessionUrl = $"{c.Origin}/test/stripe/{t.Id}" };
        });
        api.Post("/Bookings/{id}/Transactions/{tx}/Complete", c => { Process(c, c.R("tx")); return null; });
        api.Get("/api/Bookings/{id}", c => Receipt(c, HunterBooking(c, c.Q("Key"))));

        // #72 - #77 hunter
        api.Get("/Hunter/Bookings", c =>
        {
            var u = c.Need(Roles.Hunter);
            var r = c.Query<H.GetBookingsRequest>();
            var list = c.S.Bookings.Where(b => b.HunterUserId == u.Id && (r.States == null || r.States.Count == 0 || r.States.Contains(b.State))
                                               && (r.UpcomingOnly != true || b.Arrival >= Store.Today)).OrderByDescending(b => b.Created).ToList();
            return HuntsEndpoints.Page(new H.GetBookingsResponse(), list, r.PageIndex, r.PageSize, b => HunterItem(c, b));
        });
        api.Get("/Hunter/Bookings/{id}", c => HunterDetails(c, HunterBooking(c, c.Q("Key")), c.Query<H.GetBookingDetailsRequest>().Currency));
        api.Post("/Hunter/Bookings/{id}/Cancel", c =>
        {
            var b = c.Body<KeyBody>();
            SetState(c, HunterBooking(c, b.Key), BookingState.Cancelled, b.Reason, BookingState.New, BookingState.InProgress);
            return null;
        });
        api.Post("/Hunter/Bookings/{id}/Move", c =>
        {
            var body = c.Body<KeyBody>();
            RequestMove(c, HunterBooking(c, body.Key), BookingMoveDatesRequestAuthor.Hunter, body.NewArrivalDate, body.Remarks);
            return null;
        });
        api.Post("/Hunter/Bookings/{id}/Confirm-Movement", c => { AnswerMove(c, HunterBooking(c, c.Body<KeyBody>().Key), BookingMoveDatesRequestAuthor.Outfitter, true, null); return null; });
        api.Post("/Hunter/Bookings/{id}/Decline-Movement", c =>
        {
            var body = c.Body<KeyBody>();
            AnswerMove(c, HunterBooking(c, body.Key), BookingMoveDatesRequestAuthor.Outfitter, false, body.Remarks);
            return null;
        });

        // #78 - #86 outfitter
        api.Get("/Outfitter/Bookings", c =>
        {
            var o = c.NeedOutfitter();
            var r = c.Query<O.GetBookingsRequest>();
            var list = c.S.Bookings.Where(b => c.S.OutfitterOf(c.S.Hunt(b.HuntId)).Id == o.Id && (r.States == null || r.States.Count == 0 || r.States.Contains(b.State))
                                               && (r.UpcomingOnly != true || b.Arrival >= Store.Today)).OrderByDescending(b => b.Created).ToList();
            return HuntsEndpoints.Page(new O.GetBookingsResponse(), list, r.PageIndex, r.PageSize, b => OutfitterItem(c, b));
        });
        api.Get("/Outfitter/Bookings/{id}", c => OutfitterDetails(c, OutfitterBooking(c)));
        api.Post("/Outfitter/Bookings/{id}/Confirm", c => { SetState(c, OutfitterBooking(c), BookingState.InProgress, null, BookingState.New); return null; });
        api.Post("/Outfitter/Bookings/{id}/Decline", c => { SetState(c, OutfitterBooking(c), BookingState.Declined, c.Body<KeyBody>().Reason, BookingState.New); return null; });
        api.Post("/Outfitter/Bookings/{id}/Cancel", c => { SetState(c, OutfitterBooking(c), BookingState.Cancelled, c.Body<KeyBody>().Reason, BookingState.New, BookingState.InProgress); return null; });
        api.Post("/Outfitter/Bookings/{id}/Move", c =>
        {
            var body = c.Body<KeyBody>();
            RequestMove(c, OutfitterBooking(c), BookingMoveDatesRequestAuthor.Outfitter, body.NewArrivalDate, body.Remarks);
            return null;
        });
        api.Put("/Outfitter/Bookings/{id}/Calendar-Event", c =>
        {
            var b = OutfitterBooking(c);
            var e = c.S.CalendarEvents.FirstOrDefault(x => x.Id == b.EventId) ?? throw ApiError.Bad("The booking has no calendar event");
            e.Blocking = c.Body<O.UpdateBookingEventRequest>().BlockingType;
            return null;
        });
        api.Post("/Outfitter/Bookings/{id}/Confirm-Movement", c => { AnswerMove(c, OutfitterBooking(c), BookingMoveDatesRequestAuthor.Hunter, true, null); return null; });
        api.Post("/Outfitter/Bookings/{id}/Decline-Movement", c => { AnswerMove(c, OutfitterBooking(c), BookingMoveDatesRequestAuthor.Hunter, false, c.Body<KeyBody>().Remarks); return null; });

        // #87 outstanding balance
        api.Get("/Outfitter/Outstanding-Balance", c => Balance(c, c.NeedOutfitter(), c.Q("BookingId")));

        // #93 - #98 calendar
        api.Post("/Outfitter/Calendar-Events/Check", c => { c.NeedOutfitter().CalendarChecked = DateTime.UtcNow; return null; });
        api.Get("/Outfitter/Calendar-Events", c =>
        {
            var o = c.NeedOutfitter();
            var r = c.Query<GetEventsRequest>();
            return new GetEventsResponse
            {
                Events = c.S.CalendarEvents.Where(e => c.S.Territory(e.TerritoryId).OutfitterId == o.Id && (r.TerritoryId == null || e.TerritoryId == r.TerritoryId)
                                                       && (r.From == null || e.To >= r.From.Value.Date) && (r.To == null || e.From <= r.To.Value.Date))
                    .OrderBy(e => e.From).Select(e =>
                    {
                        var b = c.S.Bookings.FirstOrDefault(x => x.Id == e.BookingId);
                        return new GetEventsResponse.Item
                        {
                            Id = e.Id, From = e.From, To = e.To, BlockingType = e.Blocking, Name = e.Name, TerritoryId = e.TerritoryId, HuntId = e.HuntId,
                            HuntName = e.HuntId is { } hid ? c.S.Hunt(hid)?.Name : null, BookingPublicId = e.BookingId, BookingHuntersCount = b?.Hunters, BookingGuestsCount = b?.Guests,
                            BookingCustomer = b == null ? null : HunterDto(c, b), ExternalBooking = e.External,
                        };
                    }).ToList(),
            };
        });
        api.Get("/Outfitter/Calendar-Events/{id:int}", c =>
        {
            var e = MyEvent(c);
            return new GetEventResponse { From = e.From, To = e.To, BlockingType = e.Blocking, Name = e.Name, TerritoryId = e.TerritoryId, HuntId = e.HuntId, BookingPublicId = e.BookingId, ExternalBooking = e.External };
        });
        api.Post("/Outfitter/Calendar-Events", c =>
        {
            var r = c.Body<CreateEventRequest>();
            var e = new CalendarEvent { Id = c.S.NextId() };
            FillEvent(c, e, r.Name, r.From, r.To, r.BlockingType, r.TerritoryId, r.HuntId, r.ExternalBooking);
            c.S.CalendarEvents.Add(e);
            return null;
        });
        api.Put("/Outfitter/Calendar-Events/{id:int}", c =>
        {
            var e = MyEvent(c);
            var r = c.Body<UpdateEventRequest>();
            if (e.BookingId != null) { e.Blocking = r.BlockingType; return null; }
            FillEvent(c, e, r.Name, r.From, r.To, r.BlockingType, r.TerritoryId ?? e.TerritoryId, r.HuntId, r.ExternalBooking);
            return null;
        });
        api.Delete("/Outfitter/Calendar-Events/{id:int}", c =>
        {
            var e = MyEvent(c);
            if (e.BookingId != null) throw ApiError.Bad("A booking's event can't be deleted; cancel the booking instead");
            c.S.CalendarEvents.Remove(e);
            return null;
        });

        // #99 - #104 finance
        api.Post("/Fin/Transactions/Stripe", c =>
        {
            var u = c.Need();
            var r = c.Body<StartStripeTransactionRequest>();
            if (r.PaymentMethod is not (PaymentMethod.Card or PaymentMethod.ACH)) throw ApiError.Field("PaymentMethod", "Only card and ACH payments go online; use the bank details for a transfer");
            var t = StartTransaction(c, Payable(c, u, r.PaymentIds, r.InvoiceId), u);
            t.ReturnUrl = r.ReturnUrl;
            Console.WriteLine($"[billing] session {t.Id} opened for {string.Join(", ", t.PaymentIds)}; return to {r.ReturnUrl}");
            return new StartStripeTransactionResponse { TransactionId = t.Id, StripeSessionUrl = $"{c.Origin}/test/stripe/{t.Id}" };
        });
        api.Put("/Fin/Transactions", c => { c.Need(); return new ProcessTransactionResponse { State = Process(c, c.Body<ProcessTransactionRequest>().TransactionId).State }; });
        api.Post("/Fin/Transactions/Payment-Methods", c =>
        {
            var u = c.Need();
            var r = c.Body<GetAvailablePaymentMethodsRequest>();
            return Methods(c, Payable(c, u, r.PaymentIds, r.InvoiceId));
        });
        api.Get("/Stripe/Fees", _ => new GetStripeFeesResponse { ChargeFeePercent = 2.9m, AchPaymentAvailable = true, AchFeePercent = 0.8m, AchFeeCapInUsd = 5 });
        api.Get("/Fin/Payments/Pdf", c =>
        {
            var r = c.Query<GetPaymentsPdfRequest>();
            var ids = r.InvoiceId != null && c.S.Invoices.TryGetValue(r.InvoiceId, out var inv) ? inv : r.PaymentIds ?? [];
            var pays = c.S.Payments.Where(p => ids.Contains(p.Id)).ToList();
            if (pays.Count == 0) throw ApiError.NotFound("Payments");
            return new FileBody(Pdf(new[] { r.InvoiceId != null ? $"Invoice {r.InvoiceId}" : "Payment details", "" }
                .Concat(pays.Select(p => $"{p.Id}  {p.Type}  booking {p.BookingId}  due {p.EstDate:yyyy-MM-dd}  {p.Amount - p.PaidAmount:0.00} {p.Currency.GetIso4217Alpha3Code()}"))
                .Append("").Append($"Total: {string.Join(" + ", pays.GroupBy(p => p.Currency).Select(g => $"{g.Sum(p => p.Amount - p.PaidAmount):0.00} {g.Key.GetIso4217Alpha3Code()}"))}")), "application/pdf");
        });
        api.Post("/Fin/Invoices", c =>
        {
            var u = c.Need();
            var pays = Payable(c, u, c.Body<CreateInvoiceRequest>().PaymentIds, null);
            var id = c.S.PublicId("INV");
            c.S.Invoices[id] = pays.Select(p => p.Id).ToList();
            foreach (var p in pays) p.InvoiceId = id;
            return new CreateInvoiceResponse { InvoiceId = id, InvoiceUrl = $"{c.Origin}/Fin/Payments/Pdf?InvoiceId={id}" };
        });

        // #31 - #42 chats
        api.Get("/api/Chats", c => { var u = c.Need(); return MyChats(c, u).OrderByDescending(ch => ch.Messages.LastOrDefault()?.Time).Select(ch => ChatFor(c, ch, u)).ToList(); });
        api.Get("/api/Chats/{id:int}", c => ChatFor(c, MyChat(c), c.User));
        api.Post("/api/Chats/{id:int}", c =>
        {
            var u = c.Need();
            var b = c.Body<ChatNewMessage>();
            var ch = c.RInt("id") == 0 ? SupportChat(c, u) : MyChat(c);
            var m = Say(c, ch, u.Id, b.Text, b.Files, b.RequestSupportHelp);
            if (ch.OutfitterId == null && ch.Messages.Count == 1) Say(c, ch, Store.SupportId, "Thanks for your message! Our support team will get back to you shortly.", null, false);
            return MessageFor(c, ch, m, u.Id);
        });
        api.Put("/api/Chats/{id:int}", c =>
        {
            var u = c.Need();
            foreach (var m in MyChat(c).Messages) m.ReadBy.Add(u.Id);
            return null;
        });
        api.Post("/api/Chats/UploadFiles", c =>
        {
            c.Need();
            return (c.Form?.Files ?? (IEnumerable<IFormFile>)[]).Select(f =>
            {
                using var ms = new MemoryStream();
                f.CopyTo(ms);
                try
                {
                    var sf = c.S.SaveFile(f.FileName, ms.ToArray());
                    var url = $"{c.Origin}/files/{sf.Id}/{Uri.EscapeDataString(sf.Name)}";
                    // Only pictures get a thumbnail; other files are sent as plain attachments.
                    var picture = new[] { ".jpg", ".jpeg", ".png", ".gif", ".webp", ".heic" }.Contains(Path.GetExtension(sf.Name).ToLowerInvariant());
                    return new FileUploadResult { Name = sf.Name, Size = ms.Length, Url = url, ThumbnailUrl = picture ? url : null };
                }
                catch (ApiError e) { return new FileUploadResult { Name = f.FileName, Size = ms.Length, Error = e.Detail }; }
            }).ToArray();
        });
        api.Post("/api/Chats/AskOutfitter", c =>
        {
            var u = c.Need(Roles.Hunter);
            var q = c.Body<Question>();
            if (string.IsNullOrWhiteSpace(q.Message)) throw ApiError.Field("Message", "The message is empty");
            var ch = FindHunterChat(c, u, q.BookingId, q.HuntId, q.TerritoryId, q.OutfitterId, create: true);
            Say(c, ch, u.Id, q.Message, null, false);
            return ChatFor(c, ch, u);
        });
        api.Post("/api/Chats/AskHunter", c =>
        {
            var o = c.NeedOutfitter();
            var q = c.Body<Question>();
            if (string.IsNullOrWhiteSpace(q.Message)) throw ApiError.Field("Message", "The message is empty");
            var b = c.S.Bookings.FirstOrDefault(x => x.Id == q.BookingId && c.S.OutfitterOf(c.S.Hunt(x.HuntId)).Id == o.Id) ?? throw ApiError.NotFound("Booking");
            if (b.HunterUserId == null) throw ApiError.Bad("The hunter of this booking has no account to chat with");
            var ch = c.S.Chats.FirstOrDefault(x => x.BookingId == b.Id && x.OutfitterId == o.Id) ?? NewChat(c, b.HunterUserId.Value, o.Id, b.HuntId, null, b.Id);
            Say(c, ch, c.User.Id, q.Message, null, false);
            return ChatFor(c, ch, c.User);
        });
        api.Get("/Outfitter/Chats/Find", c =>
        {
            var o = c.NeedOutfitter();
            var r = c.Query<FindChatRequest>();
            var ch = r.BookingId == null && r.HuntId == null && r.TerritoryId == null && r.OutfitterId == null
                ? c.S.Chats.FirstOrDefault(x => x.OutfitterId == null && x.UserId == c.User.Id)
                : c.S.Chats.FirstOrDefault(x => x.OutfitterId == o.Id && (r.BookingId == null || x.BookingId == r.BookingId) && (r.HuntId == null || x.HuntId == r.HuntId));
            return FindResponse(c, ch, c.User);
        });
        api.Get("/Hunter/Chats/Find", c =>
        {
            var u = c.Need(Roles.Hunter);
            var r = c.Query<FindChatRequest>();
            return FindResponse(c, FindHunterChat(c, u, r.BookingId, r.HuntId, r.TerritoryId, r.OutfitterId, create: false), u);
        });
        api.Get("/Outfitter/Chats/Leads", c =>
        {
            var o = LeadsOutfitter(c, c.Query<GetChatsWithLeadsRequest>().ChatLeadsNotificationId);
            var items = c.S.Chats.Where(ch => ch.OutfitterId == o.Id).Select(ch =>
            {
                var hunter = c.S.UserById(ch.UserId);
                var h = c.S.Hunt(ch.HuntId ?? 0);
                return new GetChatsWithLeadsResponse.ChatDto
                {
                    ChatId = ch.Id, ChatTitle = hunter?.Name, ChatContext = Context(ch), ChatContextItemName = h?.Name ?? c.S.Territory(ch.TerritoryId ?? 0)?.Name,
                    Interlocutor = new ChatParticipantDto { Id = ch.UserId, IsInitiator = true, Hunter = hunter == null ? null : c.UserDto(hunter), UnreadMessagesCount = Unread(ch, c.User.Id), LastDeliveryDate = ch.Messages.LastOrDefault()?.Time },
                    ChatLastLeadDecision = ch.Lead, ChatLastLeadDecisionDate = ch.LeadDate,
                };
            }).ToList();
#pragma warning disable CS0618
            return new GetChatsWithLeadsResponse { Items = items, TotalCount = items.Count };
#pragma warning restore CS0618
        });
        api.Post("/Outfitter/Chats/Leads", c =>
        {
            var r = c.Body<ReportChatLeadsRequest>();
            var o = LeadsOutfitter(c, r.ChatLeadsNotificationId);
            foreach (var d in r.Decisions ?? [])
                if (c.S.Chats.FirstOrDefault(ch => ch.Id == d.ChatId && ch.OutfitterId == o.Id) is { } ch) (ch.Lead, ch.LeadDate) = (d.Decision, DateTime.UtcNow);
            o.LeadsReported = true;
            return null;
        });
    }

    // ---- bookings

    static void Validate(Ctx c, Hunt h, CreateBookingRequest r)
    {
        if (h.State != HuntState.Active || h.Hidden) throw ApiError.Bad(h.State == HuntState.SoldOut ? "This hunt is sold out" : "This hunt can't be booked");
        if (string.IsNullOrWhiteSpace(r.FirstName)) throw ApiError.Field("FirstName", "The first name is required");
        if (string.IsNullOrWhiteSpace(r.Phone)) throw ApiError.Field("Phone", "The phone is required");
        if (string.IsNullOrWhiteSpace(r.Email) || !r.Email.Contains('@')) throw ApiError.Field("Email", "Please enter a valid email address");
        if (r.ArrivalDate is not { } a) throw ApiError.Field("ArrivalDate", "Please select the dates of your trip");
        CheckDates(c, h, a.Date, (r.DepartureDate ?? a.AddDays(h.MinDays - 1)).Date, null);
        if (r.HuntersCount is { } n && (n < h.MinHunters || n > h.MaxHunters)) throw ApiError.Field("HuntersCount", $"The number of hunters must be {h.MinHunters} to {h.MaxHunters}");
        if (r.GuestsCount > h.MaxGuests) throw ApiError.Field("GuestsCount", $"At most {h.MaxGuests} guests");
        var order = r.SpeciesOrder?.Where(s => s.Count > 0).ToList() ?? [];
        foreach (var s in order)
            if (h.Species.FirstOrDefault(x => x.Id == s.HuntSpeciesId) is not { } sp || s.Count > sp.MaxQuota)
                throw ApiError.Field("SpeciesOrder", "The species order doesn't match the hunt");
        if (!h.Package && h.Species.Any(s => s.Primary) && !order.Any(s => h.Species.First(x => x.Id == s.HuntSpeciesId).Primary))
            throw ApiError.Field("SpeciesOrder", "Please select species from the list");
        if (r.VoucherCode != null && HuntsEndpoints.Quote(c, h, r).VoucherError is { } err) throw ApiError.Field("VoucherCode", err);
    }

    static void CheckDates(Ctx c, Hunt h, DateTime arrival, DateTime departure, Booking self)
    {
        if (arrival < Store.Today.AddDays(h.MinDaysBefore) || arrival < h.From || departure > h.To)
            throw ApiError.Field("ArrivalDate", $"The hunt can be booked from {new[] { h.From, Store.Today.AddDays(h.MinDaysBefore) }.Max():yyyy-MM-dd} to {h.To:yyyy-MM-dd}");
        var days = (departure - arrival).Days + 1;
        if (!h.Package && (days < h.MinDays || days > h.MaxDays)) throw ApiError.Field("DepartureDate", $"The hunt lasts {h.MinDays} to {h.MaxDays} days");
        if (c.S.CalendarEvents.Any(e => e.TerritoryId == h.TerritoryId && (self == null || e.BookingId != self.Id) && e.From <= departure && e.To >= arrival
                                        && (e.Blocking == CalendarLockType.Territory || e.Blocking == CalendarLockType.Tour && e.HuntId == h.Id)))
            throw ApiError.Field("ArrivalDate", "The selected dates are not available");
    }

    /// <summary>The hunter's booking: by login, or by its secret key (anonymous bookings).</summary>
    static Booking HunterBooking(Ctx c, string key)
    {
        var b = c.S.Bookings.FirstOrDefault(x => x.Id == c.R("id")) ?? throw ApiError.NotFound("Booking");
        if (key != null && key == b.Key || c.User != null && b.HunterUserId == c.User.Id) return b;
        c.Need(Roles.Hunter);
        throw ApiError.NotFound("Booking");
    }

    static Booking OutfitterBooking(Ctx c)
    {
        var o = c.NeedOutfitter();
        return c.S.Bookings.FirstOrDefault(x => x.Id == c.R("id") && c.S.OutfitterOf(c.S.Hunt(x.HuntId)).Id == o.Id) ?? throw ApiError.NotFound("Booking");
    }

    static ApiError NotAllowed(Booking b, string action) =>
        new(400, "Booking state doesn't allow this action", $"Booking {b.Id} is {b.State}; it can't be {action}.");

    static void SetState(Ctx c, Booking b, BookingState to, string reason, params BookingState[] from)
    {
        if (!from.Contains(b.State)) throw NotAllowed(b, to == BookingState.InProgress ? "confirmed" : to.ToString().ToLowerInvariant());
        b.State = to;
        b.StateReason = reason;
        if (to is BookingState.Cancelled or BookingState.Declined)
        {
            c.S.CalendarEvents.RemoveAll(e => e.Id == b.EventId);
            b.EventId = null;
            if (b.Move?.State == BookingMoveDatesRequestState.Pending) b.Move.State = BookingMoveDatesRequestState.Obsolete;
        }
        Console.WriteLine($"[mail] booking {b.Id} is now {to}");
    }

    static void RequestMove(Ctx c, Booking b, BookingMoveDatesRequestAuthor author, DateTime arrival, string remarks)
    {
        if (b.State is not (BookingState.New or BookingState.InProgress)) throw NotAllowed(b, "moved");
        if (b.Move?.State == BookingMoveDatesRequestState.Pending) throw ApiError.Bad("A request to change the dates is already pending");
        var h = c.S.Hunt(b.HuntId);
        var departure = arrival.Date.AddDays((b.Departure - b.Arrival).Days);
        CheckDates(c, h, arrival.Date, departure, b);
        b.Move = new MoveRequest { Author = author, State = BookingMoveDatesRequestState.Pending, Arrival = arrival.Date, Departure = departure };
        if (author == BookingMoveDatesRequestAuthor.Hunter) b.Move.HunterRemarks = remarks; else b.Move.OutfitterRemarks = remarks;
    }

    static void AnswerMove(Ctx c, Booking b, BookingMoveDatesRequestAuthor requestedBy, bool accept, string remarks)
    {
        if (b.Move is not { State: BookingMoveDatesRequestState.Pending } m || m.Author != requestedBy) throw ApiError.Bad("There is no pending request to change the dates");
        if (!accept)
        {
            m.State = BookingMoveDatesRequestState.Declined;
            if (requestedBy == BookingMoveDatesRequestAuthor.Hunter) m.OutfitterRemarks = remarks; else m.HunterRemarks = remarks;
            return;
        }
        m.State = BookingMoveDatesRequestState.Obsolete;
        (b.Arrival, b.Departure) = (m.Arrival, m.Departure);
        if (c.S.CalendarEvents.FirstOrDefault(e => e.Id == b.EventId) is { } e) (e.From, e.To) = (b.Arrival, b.Departure);
    }

    // ---- booking views

    static BookingTerritoryDto TerritoryDto(Ctx c, Territory t) => new()
    {
        Id = t.Id, Name = t.Name, NavigationGuidelines = t.Navigation, NearestAirport = t.NearestAirport, HasTransferFromAirport = t.Transfer, DistanceFromAirport = t.DistanceFromAirport,
        WorldRegion = new() { Id = c.S.DestId(t.WorldRegion ?? ""), Name = t.WorldRegion }, Country = new() { Id = c.S.DestId(t.Country), Name = t.Country },
        CountryRegion = t.Region == null ? null : new() { Id = c.S.DestId(t.Region), Name = t.Region }, Geolocation = new GeolocationDto { Latitude = t.Latitude, Longitude = t.Longitude },
    };

    static BookingHuntDto HuntDto(Ctx c, Hunt h)
    {
        var t = c.S.Territory(h.TerritoryId);
        LinkedListItemDto Item(string s) => new() { CustomTitle = s };
        return new BookingHuntDto
        {
            Id = h.Id, Name = h.Name, HuntingMethods = h.Methods, IsPackage = h.Package, PackageHunt = h.Package, Territory = TerritoryDto(c, t), Images = h.Images.Select(c.ImgV2).ToList(),
            ImageUrl = c.Url(h.Images.FirstOrDefault()), FinalPaymentPeriod = h.FinalPeriod, Wounding = h.Wounding, Cancellation = h.CancellationTerms, PaymentDetailsCancellation = h.CancellationTerms,
            DepositStructure = new DepositStructureDto { DepositType = h.DepositType, DepositAmount = h.DepositAmount, DepositDeadlineInDaysAfterBooking = h.DepositDays },
            FinalPaymentStructure = new FinalPaymentStructureDto { Period = h.FinalPeriod, DeadlineInDays = h.FinalDays },
            ServicesIncludedInPrice = h.ServicesIn.Select(Item).ToList(), ServicesNotIncludedInPrice = h.ServicesOut.Select(Item).ToList(),
            TerritoryCountryName = t.Country, TerritoryCountryRegionName = t.Region,
        };
    }

    static BookingHunterDto HunterDto(Ctx c, Booking b)
    {
        var photo = c.S.UserById(b.HunterUserId)?.PhotoUrl;
        return new BookingHunterDto { FirstName = b.FirstName, LastName = b.LastName, Phone = b.Phone, Email = b.Email, Photo = c.ImgV2(photo), PhotoImageUri = c.Url(photo) };
    }

    static BookingOutfitterDto OutfitterDto(Ctx c, Outfitter o) => new()
    {
        CompanyName = o.CompanyName, ContactName = o.ContactName, PhoneNumber = o.Phone, StaffMemberDetails = o.StaffDetails, Email = c.S.UserById(o.UserId)?.Email,
        Photo = c.ImgV2(o.PhotoUrl), BankDetailsRequisites = o.BankRequisites, OnlinePaymentsEnabled = o.OnlinePayments, DepositPaymentMethods = o.DepositMethods,
        FinalPaymentMethods = o.FinalMethods, StaffMemberPhotoImageUri = c.Url(o.StaffPhotoUrl),
        FinancialDetails = new() { DepositPaymentMethods = o.DepositMethods, FinalPaymentMethods = o.FinalMethods, BankRequisites = o.BankRequisites, OnlinePaymentsEnabled = o.OnlinePayments },
    };

    static BookingAccommodationOrderDto AccOrder(Ctx c, Booking b, Hunt h)
    {
        var acc = c.S.Territory(h.TerritoryId).Accommodations.FirstOrDefault(a => a.Id == b.AccommodationId);
        return new BookingAccommodationOrderDto
        {
            ArrivalDate = b.Arrival, DepartureDate = b.Departure, HuntersCount = b.Hunters, GuestsCount = b.Guests, HuntersAccommodationRate = acc?.HunterRate,
            GuestsAccommodationRate = acc?.GuestRate, HuntersDailyRate = h.HunterRate, GuestsDailyRate = h.GuestRate, HunterDailyRatePercentDiscount = h.HunterRateDiscount, GuestDailyRatePercentDiscount = h.HunterRateDiscount,
        };
    }

    static List<BookingSpeciesOrderDto> SpeciesOrder(Booking b, Hunt h) => b.Species.Select(kv => (sp: h.Species.FirstOrDefault(s => s.Id == kv.Key), n: kv.Value)).Where(x => x.sp != null)
        .Select(x => new BookingSpeciesOrderDto { HuntAnimalId = x.sp.Id, DisplayName = x.sp.Name, Count = x.n, LicenseFee = x.sp.LicenseFee, TrophyFee = x.sp.TrophyFee, PercentDiscount = x.sp.Discount }).ToList();

    static BookingDatesMoveRequestDto MoveDto(Booking b) => b.Move == null ? null : new()
    {
        VersionState = b.Move.State, Author = b.Move.Author, HunterRemarks = b.Move.HunterRemarks, OutfitterRemarks = b.Move.OutfitterRemarks, ArrivalDate = b.Move.Arrival, DepartureDate = b.Move.Departure,
    };

    static Payment Pay(Ctx c, Booking b, PaymentType type) => c.S.Payments.FirstOrDefault(p => p.BookingId == b.Id && p.Type == type);

    static T PayDto<T>(Ctx c, Payment p) where T : PaymentDto, new() => p == null ? null : new T
    {
        PublicId = p.Id, Type = p.Type, Description = $"{p.Type} for booking {p.BookingId}", Currency = new SelrerixCurrency(p.Currency.GetIso4217Alpha3Code()),
        EstAmount = p.Amount, EstAmountUsd = Store.Conv(p.Amount, p.Currency, Currency.UsDollar), EstDate = p.EstDate, IsPaid = p.IsPaid, PaidAmount = p.PaidAmount, PaidDate = p.PaidDate,
        RemainingUnpaidAmount = p.Amount - p.PaidAmount, BookingPublicId = p.BookingId, BaseAmountCurrency = new SelrerixCurrency(p.Currency.GetIso4217Alpha3Code()),
        // A commission is a share of the booking's deposit or final payment.
        BaseAmount = p.Type switch
        {
            PaymentType.DepositSelrerixCommission => c.S.Bookings.First(b => b.Id == p.BookingId).Price.Deposit,
            PaymentType.FinalPaymentSelrerixCommission => c.S.Bookings.First(b => b.Id == p.BookingId).Price.Final,
            _ => null
        },
        PendingTransactions = c.S.Transactions.Where(t => t.State == TransactionState.InProgress && t.PaymentIds.Contains(p.Id)).Select(t => new TransactionDto { PublicId = t.Id, State = t.State, Amount = p.Amount }).ToList(),
    };

    static T Structure<T>(Ctx c, Booking b) where T : BookingPaymentStructureDto, new()
    {
        var (d, f) = (Pay(c, b, PaymentType.Deposit), Pay(c, b, PaymentType.FinalPayment));
        var (dp, fp) = (Pay(c, b, PaymentType.DepositPayout), Pay(c, b, PaymentType.FinalPaymentPayout));
        return new T
        {
            TotalBilledWithDiscountAmount = b.Price.TotalWD, SubtotalBilledWithDiscountAmount = b.Price.Subtotal, TotalBilledAmount = b.Price.Total,
            DepositBilledAmount = b.Price.Deposit, FinalPaymentBilledAmount = b.Price.Final, PayDepositTill = d?.EstDate, PayFinalPaymentTill = f?.EstDate,
            DepositIsPaid = d?.IsPaid ?? true, FinalPaymentIsPaid = f?.IsPaid ?? true, DepositPaidAmount = d?.PaidAmount ?? 0, FinalPaymentPaidAmount = f?.PaidAmount ?? 0,
            DepositDate = d?.PaidDate, FinalPaymentDate = f?.PaidDate, DepositPayoutIsPaid = dp?.IsPaid ?? false, FinalPaymentPayoutIsPaid = fp?.IsPaid ?? false,
            DepositPayoutExpectedAmount = dp?.Amount ?? 0, FinalPaymentPayoutExpectedAmount = fp?.Amount ?? 0, PromoCodeDiscountInTourCurrency = b.Price.VoucherDiscount,
            Cancellation = c.S.Hunt(b.HuntId).CancellationTerms,
        };
    }

    static BookingHuntDescriptionDto Description(Ctx c, Booking b, Hunt h)
    {
        var t = c.S.Territory(h.TerritoryId);
        return new BookingHuntDescriptionDto
        {
            CurrencyName = h.Currency.GetIso4217Alpha3Code(), HuntName = h.Name, TerritoryName = t.Name, TerritoryCountryName = t.Country, TerritoryCountryRegionName = t.Region,
            AccommodationName = t.Accommodations.FirstOrDefault(a => a.Id == b.AccommodationId)?.Name, NearestAirport = t.NearestAirport, NavigationGuidelines = t.Navigation,
            ServicesIncludedInPrice = string.Join(", ", h.ServicesIn), ServicesNotIncludedInPrice = string.Join(", ", h.ServicesOut), Wounding = h.Wounding,
            FinalPaymentPeriod = h.FinalPeriod, TourType = h.Methods, Currency = h.Currency,
        };
    }

    static void FillReceipt(Ctx c, BookingReceiptDto r, Booking b, Currency? cur)
    {
        var h = c.S.Hunt(b.HuntId);
        var acc = c.S.Territory(h.TerritoryId).Accommodations.FirstOrDefault(a => a.Id == b.AccommodationId);
        r.HuntId = h.Id;
        r.Hunt = HuntDto(c, h);
        r.Accommodation = acc == null ? null : new AccommodationItemDto { Id = acc.Id, Name = acc.Name };
        r.AccommodationOrder = AccOrder(c, b, h);
        r.SpeciesOrder = SpeciesOrder(b, h);
        r.Price = HuntsEndpoints.PriceDto<HuntPriceDto>(b.Price, h, h.Currency);
        r.UserPrice = cur is { } x && x != 0 && x != h.Currency ? HuntsEndpoints.PriceDto<HuntPriceDto>(b.Price, h, x) : r.Price;
    }

#pragma warning disable CS0618
    static H.GetBookingDetailsResponse HunterDetails(Ctx c, Booking b, Currency? cur)
    {
        var h = c.S.Hunt(b.HuntId);
        var r = new H.GetBookingDetailsResponse
        {
            PublicId = b.Id, Type = BookingType.Regular, BookingState = b.State, BookingStateChangeReason = b.StateReason, IsInstant = b.Instant, HunterRemarks = b.Remarks,
            NumberOfPackages = h.Package ? b.Packages : null, Hunter = HunterDto(c, b), Outfitter = OutfitterDto(c, c.S.OutfitterOf(h)), ExtraPaidServices = [],
            LastMoveDatesRequest = MoveDto(b), LastVersion = MoveDto(b), Deposit = PayDto<HunterDepositPaymentDto>(c, Pay(c, b, PaymentType.Deposit)),
            FinalPayment = PayDto<HunterFinalPaymentDto>(c, Pay(c, b, PaymentType.FinalPayment)), CreatedOn = b.Created, CreateDate = b.Created, CustomerRemarks = b.Remarks,
            DepositDeadlineInDaysAfterBooking = h.DepositDays, Customer = HunterDto(c, b), HuntDescription = Description(c, b, h), PaymentStructure = Structure<BookingPaymentStructureDto>(c, b),
        };
        FillReceipt(c, r, b, cur);
        return r;
    }

    static H.GetBookingsResponse.Item HunterItem(Ctx c, Booking b)
    {
        var h = c.S.Hunt(b.HuntId);
        var t = c.S.Territory(h.TerritoryId);
        var o = c.S.OutfitterOf(h);
        var review = c.S.Reviews.FirstOrDefault(r => r.BookingId == b.Id);
        return new H.GetBookingsResponse.Item
        {
            PublicId = b.Id, Type = BookingType.Regular, BookingState = b.State, BookingStateChangeReason = b.StateReason, Currency = h.Currency, Outfitter = OutfitterDto(c, o),
            AccommodationOrder = AccOrder(c, b, h), SpeciesOrder = SpeciesOrder(b, h), HuntId = h.Id, Hunt = HuntDto(c, h),
            Accommodation = t.Accommodations.FirstOrDefault(a => a.Id == b.AccommodationId) is { } a ? new AccommodationItemDto { Id = a.Id, Name = a.Name } : null,
            Deposit = PayDto<HunterDepositPaymentDto>(c, Pay(c, b, PaymentType.Deposit)), FinalPayment = PayDto<HunterFinalPaymentDto>(c, Pay(c, b, PaymentType.FinalPayment)),
            LastMoveDatesRequest = MoveDto(b), CanReview = b.State == BookingState.Completed && review == null,
            Review = review == null ? null : new ReviewItemDto { PublicId = review.PublicId, TotalRating = review.Total, ReviewDate = review.Date },
            ArrivalDate = b.Arrival, DepartureDate = b.Departure, HuntersCount = b.Hunters, GuestsCount = b.Guests, FinalPaymentPeriod = h.FinalPeriod, OutfitterCompanyName = o.CompanyName,
            CurrencyName = h.Currency.GetIso4217Alpha3Code(), LastVersionVersionState = b.Move?.State, LastVersionAuthor = b.Move?.Author, LastVersionArrivalDate = b.Move?.Arrival,
            LastVersionDepartureDate = b.Move?.Departure, PaymentStructure = Structure<BookingPaymentStructureDto>(c, b), HuntName = h.Name, HuntImages = h.Images.Select(c.ImgV2).ToList(),
            TerritoryCountryName = t.Country, TerritoryCountryRegionName = t.Region, AccommodationName = t.Accommodations.FirstOrDefault(x => x.Id == b.AccommodationId)?.Name,
        };
    }

    static O.GetBookingsResponse.Item OutfitterItem(Ctx c, Booking b)
    {
        var h = c.S.Hunt(b.HuntId);
        var (d, f) = (Pay(c, b, PaymentType.Deposit), Pay(c, b, PaymentType.FinalPayment));
        return new O.GetBookingsResponse.Item
        {
            PublicId = b.Id, Type = BookingType.Regular, BookingState = b.State, OuBookingState = b.State.ToString(), StateUpdateNeeded = b.State == BookingState.New,
            AccommodationOrder = AccOrder(c, b, h), Hunter = HunterDto(c, b), Currency = h.Currency, HuntId = h.Id, Hunt = HuntDto(c, h),
            Deposit = PayDto<PaymentDto>(c, d), FinalPayment = PayDto<PaymentDto>(c, f), Voucher = Voucher(b), LastMoveDatesRequest = MoveDto(b),
            ArrivalDate = b.Arrival, DepartureDate = b.Departure, HuntersCount = b.Hunters, GuestsCount = b.Guests, TotalBilledAmount = b.Price.TotalWD, CurrencyName = h.Currency.GetIso4217Alpha3Code(),
            DepositBilledAmount = b.Price.Deposit, DepositPaidAmount = d?.PaidAmount ?? 0, DepositIsPaid = d?.IsPaid ?? true, FinalPaymentBilledAmount = b.Price.Final,
            FinalPaymentPaidAmount = f?.PaidAmount ?? 0, FinalPaymentIsPaid = f?.IsPaid ?? true, LastVersionVersionState = b.Move?.State, LastVersionAuthor = b.Move?.Author,
            LastVersionArrivalDate = b.Move?.Arrival, LastVersionDepartureDate = b.Move?.Departure, HuntName = h.Name, HuntImages = h.Images.Select(c.ImgV2).ToList(),
            CustomerFirstName = b.FirstName, CustomerLastName = b.LastName, CustomerPhotoImageUri = c.Url(c.S.UserById(b.HunterUserId)?.PhotoUrl),
        };
    }

    static VoucherOutfitterDto Voucher(Booking b) => b.Price.Voucher is not { } v ? null : new VoucherOutfitterDto
    {
        PercentageDiscount = v.Percent, AbsoluteDiscount = v.Absolute, AbsoluteDiscountCurrency = v.Absolute.HasValue ? v.Currency : null, IssuerType = v.Issuer, VoucherType = v.Type,
    };

    static O.GetBookingDetailsResponse OutfitterDetails(Ctx c, Booking b)
    {
        var h = c.S.Hunt(b.HuntId);
        var ev = c.S.CalendarEvents.FirstOrDefault(e => e.Id == b.EventId);
        var st = Structure<Selrerix.Hunt.Dto.Bookings.Outfitter.BookingOutfitterPaymentStructureDto>(c, b);
        var (dc, fc) = (Pay(c, b, PaymentType.DepositSelrerixCommission), Pay(c, b, PaymentType.FinalPaymentSelrerixCommission));
        (st.DepositCommissionIsPaid, st.FinalPaymentCommissionIsPaid) = (dc?.IsPaid ?? true, fc?.IsPaid ?? true);
        (st.DepositCommissionExpectedAmount, st.FinalPaymentCommissionExpectedAmount) = (dc?.Amount ?? 0, fc?.Amount ?? 0);
        (st.DepositCommissionAmount, st.FinalPaymentCommissionAmount) = (dc?.PaidAmount ?? 0, fc?.PaidAmount ?? 0);
        st.HunterPaidAmount = st.DepositPaidAmount + st.FinalPaymentPaidAmount;
        st.HunterOutstandingAmount = b.Price.TotalWD - st.HunterPaidAmount;
        var r = new O.GetBookingDetailsResponse
        {
            PublicId = b.Id, Type = BookingType.Regular, BookingState = b.State, OuBookingState = b.State.ToString(), BookingStateChangeReason = b.StateReason,
            StateUpdateNeeded = b.State == BookingState.New, IsInstant = b.Instant, HunterRemarks = b.Remarks, OutfitterRemarks = b.OutfitterRemarks,
            NumberOfPackages = h.Package ? b.Packages : null, CalendarEventId = ev?.Id, CalendarEventBlockingType = ev?.Blocking, Hunter = HunterDto(c, b), ExtraPaidServices = [],
            LastMoveDatesRequest = MoveDto(b), LastVersion = MoveDto(b), HunterOutstandingAmount = st.HunterOutstandingAmount,
            Deposit = PayDto<PaymentDto>(c, Pay(c, b, PaymentType.Deposit)), DepositCommission = PayDto<PaymentDto>(c, dc), DepositPayout = PayDto<PaymentDto>(c, Pay(c, b, PaymentType.DepositPayout)),
            FinalPayment = PayDto<PaymentDto>(c, Pay(c, b, PaymentType.FinalPayment)), FinalPaymentCommission = PayDto<PaymentDto>(c, fc),
            FinalPaymentPayout = PayDto<PaymentDto>(c, Pay(c, b, PaymentType.FinalPaymentPayout)), Voucher = Voucher(b), CreatedOn = b.Created,
            IsOutfitterActivated = true, CustomerRemarks = b.Remarks, PromoCode = b.Price.Voucher == null ? null : HuntsEndpoints.Voucher<VoucherDto>(b.Price.Voucher),
            DepositDeadlineInDaysAfterBooking = h.DepositDays, CreateDate = b.Created, Customer = HunterDto(c, b), PaymentStructure = st, HuntDescription = Description(c, b, h),
        };
        FillReceipt(c, r, b, null);
        return r;
    }
#pragma warning restore CS0618

    static BookingReceipt Receipt(Ctx c, Booking b)
    {
        var h = c.S.Hunt(b.HuntId);
        var t = c.S.Territory(h.TerritoryId);
        var o = c.S.OutfitterOf(h);
        var (d, f) = (Pay(c, b, PaymentType.Deposit), Pay(c, b, PaymentType.FinalPayment));
        return new BookingReceipt
        {
            BookingId = b.Id, TourName = h.Name, TerritoryCountry = t.Country, OutfitterName = o.CompanyName, State = b.State, StateDetails = b.StateReason,
            IsActive = b.State is BookingState.New or BookingState.InProgress, CancellationReason = b.State == BookingState.Cancelled ? b.StateReason : null,
            ArrivalDate = b.Arrival, DepartureDate = b.Departure, DurationInDays = (b.Departure - b.Arrival).Days + 1, CurrencyName = h.Currency.GetIso4217Alpha3Code(),
            FullPayment = b.Price.TotalWD, DepositAmount = b.Price.Deposit, FinalPaymentAmount = b.Price.Final, PayDepositTill = d?.EstDate, PayFinalPaymentTill = f?.EstDate,
            DepositPaymentDate = d?.PaidDate, FinalPaymentDate = f?.PaidDate, DaysUntilHunt = Math.Max((b.Arrival - Store.Today).Days, 0),
            IsDepositPaid = d?.IsPaid ?? true, IsFinalPaymentPaid = f?.IsPaid ?? true, TourId = h.Id, PromoCode = b.VoucherCode,
            AccommodationName = t.Accommodations.FirstOrDefault(a => a.Id == b.AccommodationId)?.Name, HuntersCount = b.Hunters, GuestsCount = b.Guests,
            Species = SpeciesOrder(b, h).Select(s => new BookedSpecies { Name = s.DisplayName, Count = s.Count }).ToList(), OnlinePaymentsEnabled = o.OnlinePayments,
            OutfitterCountry = o.Country, NearestAirport = t.NearestAirport, NavigationGuidelines = t.Navigation, ContactName = o.ContactName, PhoneNumber = o.Phone,
            Email = c.S.UserById(o.UserId)?.Email, HunterName = $"{b.FirstName} {b.LastName}".Trim(), HunterEmail = b.Email, HunterPhoneNumber = b.Phone, HunterSpecialRequest = b.Remarks,
            BankAccountRequisites = o.BankRequisites, Cancellation = [h.CancellationTerms], Wounding = [h.Wounding], ServicesIncludedInPrice = h.ServicesIn, ServicesNotIncludedInPrice = h.ServicesOut,
        };
    }

    // ---- calendar

    static CalendarEvent MyEvent(Ctx c)
    {
        var o = c.NeedOutfitter();
        return c.S.CalendarEvents.FirstOrDefault(e => e.Id == c.RInt("id") && c.S.Territory(e.TerritoryId).OutfitterId == o.Id) ?? throw ApiError.NotFound("Event");
    }

    static void FillEvent(Ctx c, CalendarEvent e, string name, DateTime from, DateTime to, CalendarLockType blocking, int? territoryId, int? huntId, Selrerix.Hunt.Dto.Calendar.ExternalBookingDetailsDto external)
    {
        var o = c.NeedOutfitter();
        var t = c.S.Territory(territoryId ?? 0);
        if (t == null || t.OutfitterId != o.Id) throw ApiError.Field("TerritoryId", "Please select your hunt territory first");
        if (huntId != null && c.S.Hunt(huntId.Value)?.TerritoryId != t.Id) throw ApiError.Field("HuntId", "The hunt is not on this territory");
        if (from == default) throw ApiError.Field("From", "Please select at least the start date");
        if (to == default || to < from) to = from;
        if (external == null && string.IsNullOrWhiteSpace(name)) throw ApiError.Field("Name", "Please give a name to your block");
        if (external != null && string.IsNullOrWhiteSpace(external.ContactName)) throw ApiError.Field("ContactName", "Please fill in the customer's contact name");
        (e.Name, e.From, e.To, e.Blocking, e.TerritoryId, e.HuntId, e.External) = (name ?? external?.ContactName, from.Date, to.Date, blocking, t.Id, huntId, external);
    }

    // ---- finance

    /// <summary>Unpaid commissions of the outfitter's confirmed bookings.</summary>
    public static IEnumerable<Payment> OutfitterDebts(Store s, Outfitter o) => s.Payments.Where(p =>
        !p.IsPaid && p.Type is PaymentType.DepositSelrerixCommission or PaymentType.FinalPaymentSelrerixCommission or PaymentType.FullSelrerixCommission
        && s.Bookings.FirstOrDefault(b => b.Id == p.BookingId) is { State: BookingState.InProgress or BookingState.Completed } b && s.OutfitterOf(s.Hunt(b.HuntId)).Id == o.Id);

    static GetOutstandingBalanceResponse Balance(Ctx c, Outfitter o, string bookingId)
    {
        const int critical = 2;
        int? Overdue(Payment p) => p.EstDate < Store.Today ? (Store.Today.Year - p.EstDate.Year) * 12 + Store.Today.Month - p.EstDate.Month : null;
        var debts = OutfitterDebts(c.S, o).Where(p => bookingId == null || p.BookingId == bookingId).ToList();
        var owed = c.S.Payments.Where(p => !p.IsPaid && p.Type is PaymentType.DepositPayout or PaymentType.FinalPaymentPayout or PaymentType.FullPayout
                                           && (bookingId == null || p.BookingId == bookingId) && c.S.OutfitterOf(c.S.Hunt(c.S.Bookings.First(b => b.Id == p.BookingId).HuntId)).Id == o.Id).ToList();
        IDictionary<string, decimal> Sum(IEnumerable<Payment> ps) => ps.GroupBy(p => p.Currency.GetIso4217Alpha3Code()).ToDictionary(g => g.Key, g => g.Sum(p => p.Amount - p.PaidAmount));
        OutstandingBalanceDto.UnpaidBookingDto Item(Payment p)
        {
            var b = c.S.Bookings.First(x => x.Id == p.BookingId);
            return new()
            {
                Payment = PayDto<PaymentDto>(c, p), OverdueInMonths = Overdue(p),
                Booking = new OutstandingBalanceDto.BookingDto
                {
                    PublicId = b.Id, HuntId = b.HuntId, HuntName = c.S.Hunt(b.HuntId).Name, ArrivalDate = b.Arrival, DepartureDate = b.Departure, SelrerixFeePercent = Store.CommissionPercent,
                    CustomerFirstName = b.FirstName, CustomerLastName = b.LastName, DepositCommissionPublicId = Pay(c, b, PaymentType.DepositSelrerixCommission)?.Id,
                    FinalPaymentCommissionPublicId = Pay(c, b, PaymentType.FinalPaymentSelrerixCommission)?.Id, DepositPayoutPublicId = Pay(c, b, PaymentType.DepositPayout)?.Id,
                    FinalPaymentPayoutPublicId = Pay(c, b, PaymentType.FinalPaymentPayout)?.Id,
                },
            };
        }
        return new GetOutstandingBalanceResponse
        {
            TotalOutstandingCommissions = Sum(debts), OutfitterDebts = Sum(debts.Where(p => p.EstDate <= Store.Today)), CriticalOutfitterDebts = Sum(debts.Where(p => Overdue(p) >= critical)),
            MinCriticalOverdueInMonths = critical, SelrerixDebts = Sum(owed), OutfitterDebtsList = debts.Select(Item).ToList(), SelrerixDebtsList = owed.Select(Item).ToList(),
        };
    }

    /// <summary>The unpaid payments the caller may pay: the hunter's own booking payments, the outfitter's commissions.</summary>
    static List<Payment> Payable(Ctx c, User u, IList<string> ids, string invoiceId)
    {
        if (invoiceId != null) ids = c.S.Invoices.TryGetValue(invoiceId, out var inv) ? inv : throw ApiError.NotFound("Invoice");
        var pays = c.S.Payments.Where(p => ids?.Contains(p.Id) == true).ToList();
        if (pays.Count == 0 || pays.Count != ids.Distinct().Count()) throw ApiError.Field("PaymentIds", "Unknown payments");
        foreach (var p in pays)
        {
            var b = c.S.Bookings.First(x => x.Id == p.BookingId);
            var mine = p.Type switch
            {
                PaymentType.Deposit or PaymentType.FinalPayment or PaymentType.FullPayment => b.HunterUserId == u.Id,
                PaymentType.DepositSelrerixCommission or PaymentType.FinalPaymentSelrerixCommission or PaymentType.FullSelrerixCommission => c.S.OutfitterOf(c.S.Hunt(b.HuntId)).Id == u.OutfitterId,
                _ => false,
            };
            if (!mine) throw ApiError.Field("PaymentIds", $"Payment {p.Id} is not yours to pay");
            if (p.IsPaid) throw ApiError.Field("PaymentIds", $"Payment {p.Id} is already paid");
        }
        return pays;
    }

    static Transaction StartTransaction(Ctx c, List<Payment> pays, User u)
    {
        if (pays.Any(p => c.S.Transactions.Any(t => t.State == TransactionState.InProgress && t.PaymentIds.Contains(p.Id))))
            throw ApiError.Bad("A payment for this is already in progress");
        if (pays.Any(p => p.Type is PaymentType.Deposit or PaymentType.FinalPayment && !c.S.OutfitterOf(c.S.Hunt(c.S.Bookings.First(b => b.Id == p.BookingId).HuntId)).OnlinePayments))
            throw ApiError.Bad("The outfitter doesn't take online payments");
        var t = new Transaction { Id = c.S.PublicId("TX"), UserId = u.Id, PaymentIds = pays.Select(p => p.Id).ToList() };
        c.S.Transactions.Add(t);
        return t;
    }

    /// <summary>The billing stand-in answers unpaid unless the test hook has marked the transaction paid.</summary>
    static Transaction Process(Ctx c, string id)
    {
        var t = c.S.Transactions.FirstOrDefault(x => x.Id == id) ?? throw ApiError.NotFound("Transaction");
        if (t.State == TransactionState.InProgress) t.State = TransactionState.NotPaid;
        return t;
    }

    static GetAvailablePaymentMethodsResponse Methods(Ctx c, List<Payment> pays)
    {
        var hunterPays = pays.Any(p => p.Type is PaymentType.Deposit or PaymentType.FinalPayment or PaymentType.FullPayment);
        var o = c.S.OutfitterOf(c.S.Hunt(c.S.Bookings.First(b => b.Id == pays[0].BookingId).HuntId));
        var list = new List<GetAvailablePaymentMethodsResponse.PaymentMethodDto>();
        if (!hunterPays || o.OnlinePayments)
        {
            list.Add(new() { PaymentMethod = PaymentMethod.Card, Title = "Credit or debit card", Fee = new() { PercentFee = 2.9m, FixedFee = 0.3m } });
            if (pays.All(p => p.Currency == Currency.UsDollar))
                list.Add(new() { PaymentMethod = PaymentMethod.ACH, Title = "ACH direct debit", Fee = new() { PercentFee = 0.8m, MaxAmount = 5 } });
        }
        var bank = hunterPays ? o.BankRequisites : "Trailmark Payments Ltd, IBAN XX00 0000 0000 0000, reference: " + string.Join(", ", pays.Select(p => p.Id));
        if (!string.IsNullOrWhiteSpace(bank))
            list.Add(new()
            {
                PaymentMethod = PaymentMethod.BankTransfer, Title = "Bank transfer", Fee = new() { PercentFee = 0 },
                Details = [new() { Title = "Bank details", Details = [new("Account", bank), new("Amount", $"{pays.Sum(p => p.Amount - p.PaidAmount):0.00} {pays[0].Currency.GetIso4217Alpha3Code()}")] }],
            });
        return new GetAvailablePaymentMethodsResponse { PaymentMethods = list };
    }

    /// <summary>A one-page PDF with the given lines (ASCII).</summary>
    static byte[] Pdf(IEnumerable<string> lines)
    {
        static string Esc(string s) => new string(s.Select(ch => ch < 128 ? ch : '?').ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var text = string.Concat(lines.Select((l, i) => $"BT /F1 11 Tf 50 {780 - i * 16} Td ({Esc(l)}) Tj ET\n"));
        string[] objs =
        [
            "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
            $"<< /Length {text.Length} >>\nstream\n{text}endstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        ];
        var sb = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objs.Length; i++)
        {
            offsets.Add(sb.Length);
            sb.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n");
        }
        var xref = sb.Length;
        sb.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
        foreach (var o in offsets) sb.Append($"{o:D10} 00000 n \n");
        sb.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(sb.ToString());
    }

    // ---- chats: participant ids are user ids; support is Store.SupportId

    public static IEnumerable<Chat> MyChats(Ctx c, User u) => c.S.Chats.Where(ch => ch.UserId == u.Id || ch.OutfitterId != null && ch.OutfitterId == u.OutfitterId);
    public static int Unread(Chat ch, int me) => ch.Messages.Count(m => m.SenderId != me && !m.ReadBy.Contains(me));
    public static int Me(Ctx c, User u, Chat ch) => u.Id;

    static Chat MyChat(Ctx c)
    {
        var u = c.Need();
        return MyChats(c, u).FirstOrDefault(ch => ch.Id == c.RInt("id")) ?? throw ApiError.NotFound("Chat");
    }

    static Chat SupportChat(Ctx c, User u) => c.S.Chats.FirstOrDefault(ch => ch.OutfitterId == null && ch.UserId == u.Id) ?? NewChat(c, u.Id, null, null, null, null);

    static Chat NewChat(Ctx c, int userId, int? outfitterId, int? huntId, int? territoryId, string bookingId)
    {
        var ch = new Chat { Id = c.S.NextId(), UserId = userId, OutfitterId = outfitterId, HuntId = huntId, TerritoryId = territoryId, BookingId = bookingId };
        c.S.Chats.Add(ch);
        return ch;
    }

    static Chat FindHunterChat(Ctx c, User u, string bookingId, int? huntId, int? territoryId, int? outfitterId, bool create)
    {
        if (bookingId == null && huntId == null && territoryId == null && outfitterId == null)
            return create ? SupportChat(c, u) : c.S.Chats.FirstOrDefault(ch => ch.OutfitterId == null && ch.UserId == u.Id);
        var b = bookingId == null ? null : c.S.Bookings.FirstOrDefault(x => x.Id == bookingId && x.HunterUserId == u.Id) ?? throw ApiError.NotFound("Booking");
        huntId ??= b?.HuntId;
        var t = c.S.Territory(territoryId ?? (huntId is { } h ? c.S.Hunt(h)?.TerritoryId ?? 0 : 0));
        var o = c.S.Outfitter(outfitterId ?? t?.OutfitterId) ?? throw ApiError.NotFound("Outfitter");
        var ch = c.S.Chats.FirstOrDefault(x => x.UserId == u.Id && x.OutfitterId == o.Id && x.BookingId == bookingId
                                               && (bookingId != null || x.HuntId == huntId && x.TerritoryId == (huntId == null ? territoryId : null)));
        return ch ?? (create ? NewChat(c, u.Id, o.Id, huntId, huntId == null ? territoryId : null, bookingId) : null);
    }

    static Outfitter LeadsOutfitter(Ctx c, Guid id)
    {
        var o = c.NeedOutfitter();
        return o.LeadsReportId == id || id == Guid.Empty ? o : throw ApiError.NotFound("Chat leads report");
    }

    static ChatContext Context(Chat ch) => ch.HuntId != null ? ChatContext.Tour : ch.TerritoryId != null ? ChatContext.Territory : ch.OutfitterId != null ? ChatContext.Outfitter : ChatContext.General;

    static Message Say(Ctx c, Chat ch, int sender, string text, IList<ChatFile> files, bool summonSupport)
    {
        if (string.IsNullOrWhiteSpace(text) && (files == null || files.Count == 0)) throw ApiError.Field("Text", "The message is empty");
        var m = new Message { Id = c.S.NextId(), SenderId = sender, Time = DateTime.UtcNow, Text = text ?? "", Files = files?.ToList() ?? [], SummonSupport = summonSupport, ReadBy = [sender] };
        ch.Messages.Add(m);
        if (sender == ch.UserId && ch.OutfitterId is { } oid && c.S.Outfitter(oid) is { } o) o.LeadsReported = false; // a new lead to report
        return m;
    }

    static (ChatParticipant User, ChatParticipant Other) Participants(Ctx c, Chat ch)
    {
        var u = c.S.UserById(ch.UserId);
        var o = c.S.Outfitter(ch.OutfitterId);
        var user = new ChatParticipant { Id = ch.UserId, Name = u?.Name ?? "Deleted user", PhotoUrl = c.Url(u?.PhotoUrl), Role = o == null && u?.Roles.Contains(Roles.Outfitter) == true ? "Outfitter" : "Hunter" };
        var other = o == null
            ? new ChatParticipant { Id = Store.SupportId, Name = "Support", Role = "Support" }
            : new ChatParticipant { Id = o.UserId, Name = o.CompanyName, PhotoUrl = c.Url(o.PhotoUrl), Role = "Outfitter" };
        return (user, other);
    }

    static ApiChat ChatFor(Ctx c, Chat ch, User viewer)
    {
        var (user, other) = Participants(c, ch);
        var mine = viewer.Id == ch.UserId;
        var about = ch.HuntId is { } h ? c.S.Hunt(h)?.Name : ch.TerritoryId is { } t ? c.S.Territory(t)?.Name : ch.BookingId;
        return new ApiChat
        {
            Id = ch.Id, Title = (mine ? other.Name : user.Name) + (about == null ? "" : $" · {about}"), QuestionPageUrl = ch.HuntId is { } id ? $"{c.Origin}/hunts/{id}" : null,
            CurrentParticipant = mine ? user : other, Interlocutor = mine ? other : user, Messages = ch.Messages.Select(m => MessageFor(c, ch, m, viewer.Id)).ToList(),
        };
    }

    static Selrerix.Hunt.Api.Models.Chats.ChatMessage MessageFor(Ctx c, Chat ch, Message m, int viewer)
    {
        var (user, other) = Participants(c, ch);
        return new()
        {
            Id = m.Id, ChatId = ch.Id, Sender = m.SenderId == user.Id ? user : other, SendTime = m.Time, Text = m.Text, SummonSupport = m.SummonSupport,
            IsNew = m.SenderId != viewer && !m.ReadBy.Contains(viewer), IsSystemMessage = m.System, Files = m.Files,
        };
    }

    static FindChatResponse FindResponse(Ctx c, Chat ch, User viewer)
    {
        if (ch == null) return new FindChatResponse();
        var (user, other) = Participants(c, ch);
        var them = viewer.Id == ch.UserId ? other : user;
        return new FindChatResponse { Id = ch.Id, Interlocutor = new UserDto { Name = them.Name, PhotoUrl = them.PhotoUrl } };
    }
}
