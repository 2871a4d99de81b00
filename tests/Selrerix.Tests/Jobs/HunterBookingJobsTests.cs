// Jobs J25-J32: the hunter reserves a hunt, applies a coupon, sees the bookings and their details, pays the deposit or shares
// an invoice, changes the dates, cancels, and answers the outfitter's date-change request.
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using DeviceHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Selrerix.Tests.Jobs;

/// <summary>
/// Drives the app's hunter screens for booking a hunt, from reservation and coupon through payment,
/// date changes, cancellation and replies to the outfitter's date change, and checks each step
/// against the text dump that Screen returns. Each test logs in as the same hunter and moves by
/// taps, so screen labels such as "Reserve" or "Pay deposit by card" are the contract being tested.
/// OpenBooking, ToReservation and Checkout are shared navigation steps that end on a known
/// activity, and Checkout dismisses the feedback dialog when it appears. OutfitterProposesNewDates
/// skips the UI and calls the server's HTTP API as the outfitter, creating the pending request that
/// both J32 tests then answer on BK4. New reservations use arrival dates that differ from test to
/// test, so bookings made on the shared server stay apart.
/// </summary>
public sealed class HunterBookingJobsTests(ServerFixture server) : AppTest(server)
{
    [Fact]
    public void J25_ReservesAHuntAndOpensItsBookingDetails()
    {
        // Arrival 10 May 2027 and the minimum of 5 days, both end days counted: 10-14 May everywhere.
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Home");
        Tap("Kalahari Plains Game Safari");
        Tap("Calculate price");
        PickDate("arrivalDate", "2027-05-10");
        // Without this tap, Reserve on this hunt stops with the species error that the next test
        // checks, after only a date is picked.
        Tap("+");
        Tap("Reserve");
        // The shared helper is used because a feedback dialog may cover the details screen after
        // checkout.
        Checkout();
        // Screen is read once so that all the assertions below check the same dump.
        var screen = Screen;
        Assert.Contains("== HunterBookingDetailsActivity", screen);
        // In the C# literal "\\n" is a backslash and an n, because the dump escapes line breaks
        // inside a text view.
        Assert.Contains("Thank you John Walker.\\nYour booking will be confirmed soon!", screen);
        Assert.Contains("Waiting confirmation", screen);
        Assert.Contains("Kalahari Plains Game Safari located in Omaheke, Namibia for 1 hunter.\\nAccommodation in Main Lodge.\\nDates of visit from 10 May 2027 to 14 May 2027.", screen);
        Assert.Contains("Payments open once the outfitter confirms your booking.", screen);
        // The card button stays hidden until the outfitter confirms, matching the notice asserted
        // just above.
        Assert.DoesNotContain("Pay deposit by card", screen);
        Tap("Receipt");
        Assert.Contains("\"10 May 2027 - 14 May 2027\"", Screen);
        Assert.Contains("\"5 days\"", Screen);
        // Two Backs, one leaving the receipt and one leaving the details, return to the screen
        // with the Bookings tab.
        Back();
        Back();
        Tap("Bookings");
        // The list row joins status, dates with day count, place, outfitter and total with " | ",
        // so the whole row is matched at once.
        Assert.Contains("Waiting confirmation | 10 May 2027 - 14 May 2027 (5 days) | Omaheke, Namibia | Kalahari Safaris | USD4,025", Screen);
    }

    [Fact]
    public void J25_ReserveAsksForDatesSpeciesAndFullContacts()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Home");
        Tap("Kalahari Plains Game Safari");
        Tap("Calculate price");
        // Reserve with no date gives the first check, the date, before the species is looked at.
        Tap("Reserve");
        Assert.Contains("notice Error: Please select dates of your trip", Screen);
        Tap("close");
        PickDate("arrivalDate", "2028-03-01");
        Tap("Reserve");
        Assert.Contains("notice Error: Please select species from the list", Screen);
        Tap("close");

        // Kudu Trophy Package is reserved with only a date, which shows that the species check
        // belongs to the Kalahari hunt.
        Back();
        Back();
        Tap("Kudu Trophy Package");
        Tap("Calculate price");
        PickDate("arrivalDate", "2028-03-01");
        Tap("Reserve");
        // "john@" has no domain, so Checkout gives the contact error and the app stays on
        // HuntReserveActivity.
        Type("emailInput", "john@");
        Tap("Checkout");
        Assert.Contains("notice Error: Please, provide full contact information to proceed", Screen);
        Assert.Contains("== HuntReserveActivity", Screen);

        // A top-level domain of more than three letters is a full address.
        Tap("close");
        Type("emailInput", "john@walker.travel");
        Checkout();
        Assert.Contains("== HunterBookingDetailsActivity", Screen);
    }

    [Fact]
    public void J26_AppliesACouponAndAsksForACode()
    {
        ToReservation("2028-04-01");
        Tap("I have a promo code or coupon");
        // Apply with an empty code and no coupon picked must fail before any price changes.
        Tap("Apply");
        Assert.Contains("notice Error: Please enter promo-code or select coupon to apply your discount", Screen);
        Tap("close");
        // Two prices are shown with an escaped line break between them; only the first one changes
        // when a discount is applied.
        Assert.Contains("$6,175\\n$6,500", Screen);
        // Picking the first row of the voucher list copies its code into the text field, so no
        // code is typed.
        Item("vouchersRecyclerView", 0);
        Assert.Contains("EditText \"KALAHARI10\"", Screen);
        Tap("Apply");
        var screen = Screen;
        Assert.Contains("notice Info: Promo-code or coupon has been applied! Check the price below.", screen);
        // The first price drops from $6,175 to $5,558, which matches 6,175 × 0.9 = 5,557.5 rounded
        // up, while $6,500 stays.
        Assert.Contains("$5,558\\n$6,500", screen);
    }

    [Fact]
    public void J27_ShowsMyBookingsOnceLoggedIn()
    {
        ToHome();
        // Before login the Bookings tab shows a login prompt and no list.
        Tap("Bookings");
        Assert.Contains("Log in to view your bookings", Screen);
        LogIn("hunter@example.com", "Hunter123");
        Tap("Bookings");
        var screen = Screen;
        Assert.Contains("fragment HunterBookingsFragment", screen);
        Assert.Contains("[0] My next hunt", screen);
        // The dates that follow are not pinned, so only the name and status are matched up to the
        // separator.
        Assert.Contains("Lapland Moose Hunt | Confirmed | ", screen);
        Assert.Contains("Kalahari Plains Game Safari | Completed | 10 Jun 2026 - 16 Jun 2026", screen);
        // Bookings of another account's hunter must not leak into this hunter's list.
        Assert.DoesNotContain("Anna", screen);
    }

    [Fact]
    public void J28_ShowsBookingDetailsReceiptTermsAndContacts()
    {
        OpenBooking("Kalahari Plains Game Safari");
        var screen = Screen;
        Assert.Contains("\"BK2\"", screen);
        Assert.Contains("for 2 hunters and 1 guest.\\nAccommodation in Bush Camp.\\nDates of visit from 3 May 2027 to 9 May 2027.", screen);
        Assert.Contains("Button \"+264 81 555 0111\"", screen);
        Tap("Receipt");
        Assert.Contains("== ReceiptActivity", Screen);
        Assert.Contains("1 x Kudu", Screen);
        Back();
        Tap("Hunt terms");
        Assert.Contains("\"Deposit is not refundable.\"", Screen);
        Back();
        Tap("Payment methods");
        // The real "\n" breaks between views in the dump, while "\\n" is an escaped break inside a
        // single TextView.
        Assert.Contains("\"Deposit\"\n  - TextView \"Bank transfer\\nCredit card\"", Screen);
        Assert.Contains("Kalahari Safaris, First Bank Windhoek, acc. 620 555 0111", Screen);
        Back();
        Tap("Cancellation policy");
        Assert.Contains("\"Cancellation policy\" \"Deposit is not refundable.\"", Screen);
    }

    [Fact]
    public void J29_SharesAnInvoiceAndPaysTheDepositOnlyOnceTheBillingMarksItPaid()
    {
        OpenBooking("Kalahari Plains Game Safari");
        // The card button opens a chooser of payment options; the third one shows the bank details
        // from which an invoice can be shared.
        Tap("Pay deposit by card");
        Item("-", 2);
        Assert.Contains("Bank details\\n\\nAccount   Kalahari Safaris", Screen);
        Tap("Share invoice");
        Assert.Contains("invoice.pdf", Screen);

        // The first option hands a payment page URL to another app; group 1 holds the full URL and
        // group 2 the transaction id after /test/stripe/.
        Item("-", 0);
        var page = Regex.Match(Screen, @"sent to another app: \S+ (\S+/test/stripe/(\S+))");
        var transaction = page.Groups[2].Value;
        Assert.NotEmpty(transaction);
        // The billing page's return link: the address the app gave (on the website), with the transaction's id.
        using var http = new HttpClient();
        // The link comes from the first href on the fetched page, and HTML decoding turns "&amp;"
        // in the attribute back into "&" before comparing.
        var link = WebUtility.HtmlDecode(Regex.Match(http.GetStringAsync(page.Groups[1].Value).GetAwaiter().GetResult(), "href=\"([^\"]+)\"").Groups[1].Value);
        Assert.EndsWith($"/mobileStripe?source=BookingDeposit&transactionId={transaction}", link);

        // The billing stand-in takes no payment: back in the app nothing is paid.
        AppHost.Link(link);
        // Opening the return link before the server records payment must leave the deposit unpaid
        // and the card button on screen.
        Assert.DoesNotContain("You transaction was successful", Screen);
        Assert.Contains("CardPayButton Button \"Pay deposit by card\"", Screen);

        // The test endpoint marks the transaction paid, and the same link is opened again so the
        // app reloads its state.
        ServerPost($"/test/transactions/{transaction}/paid");
        AppHost.Link(link);
        var screen = Screen;
        Assert.Contains("notice Info: You transaction was successful", screen);
        Assert.Contains("TextView \"Paid\"", screen);
        Assert.DoesNotContain("Pay deposit by card", screen);
    }

    [Fact]
    public void J30_AsksToChangeTheDatesOnceANewDateIsPicked()
    {
        OpenBooking("Kalahari Plains Game Safari");
        Tap("Change dates");
        Assert.Contains("toolbar Toolbar \"Move booking\"", Screen);
        // Submit with no date picked shows the error and stays on the move screen.
        Tap("Submit");
        Assert.Contains("notice Error: Please select a new arrival date", Screen);
        Tap("close");
        PickDate("newArrivalDate", "2027-05-20");
        Type("Comment", "Flights changed");
        Tap("Submit");
        var screen = Screen;
        Assert.Contains("== HunterBookingDetailsActivity", screen);
        Assert.Contains("notice Info: Request to change dates has been sent to the outfitter.", screen);
        // The request keeps the stay's length: 3–9 May is 7 days with both end days counted, so 20
        // May leads to 20–26 May.
        Assert.Contains("Requested dates: 20 May 2027 - 26 May 2027.", screen);
    }

    [Fact]
    public void J31_CancelsABookingWithAReason()
    {
        // A fresh booking is made here so that cancelling does not change the seeded bookings that
        // other tests open.
        ToReservation("2028-06-01");
        Checkout();
        Tap("Cancel booking");
        Tap("reasonSpinner");
        // With "Other reason" picked, Submit also needs the free-text description.
        Tap("Other reason");
        Tap("Submit");
        Assert.Contains("notice Error: Please describe your reason", Screen);
        Tap("close");
        Type("otherReasonInput", "Family matters");
        Tap("Submit");
        var screen = Screen;
        Assert.Contains("notice Info: Booking has been successfully cancelled.", screen);
        Assert.Contains("booking_status_text TextView \"Cancelled\"", screen);
        // Once a booking is cancelled, the cancel button, the pay button and the payment note are
        // all hidden.
        Assert.DoesNotContain("Button \"Cancel booking\"", screen);
        Assert.DoesNotContain("Pay deposit by card", screen);
        Assert.DoesNotContain("Payments open once", screen);
    }

    [Fact]
    public void J32_AcceptsTheOutfittersNewDates()
    {
        OutfitterProposesNewDates("2027-09-24");
        OpenBooking("Lapland Moose Hunt");
        var proposed = DateTime.Parse(Regex.Match(Screen, @"change of the trip date to (\w+ \d+, \d{4})").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        Tap("Accept");
        var screen = Screen;
        Assert.Contains("notice Info: New booking dates has been accepted.", screen);
        // The notice is closed and the booking reopened from the list, so the new dates are read
        // from a freshly loaded details screen.
        Tap("close");
        Back();
        Tap("Lapland Moose Hunt");
        Assert.Contains("== HunterBookingDetailsActivity", Screen);
        Assert.Contains($"Dates of visit from {proposed:d MMM yyyy} to ", Screen);
        Assert.DoesNotContain("Please confirm new trip date", Screen);
    }

    [Fact]
    public void J32_DeclinesTheOutfittersNewDatesWithAReason()
    {
        OutfitterProposesNewDates("2027-10-01");
        OpenBooking("Lapland Moose Hunt");
        // Decline opens a separate screen that requires a reason from the spinner.
        Tap("Decline");
        Assert.Contains("toolbar Toolbar \"Decline new dates\"", Screen);
        Tap("Submit");
        Assert.Contains("notice Error: Please select a reason", Screen);
        Tap("close");
        Tap("reasonSpinner");
        Tap("The new dates don't suit me");
        Tap("Submit");
        var screen = Screen;
        Assert.Contains("notice Info: New booking dates request has been declined.", screen);
        Assert.DoesNotContain("Please confirm new trip date", screen);
    }

    private static void OpenBooking(string hunt)
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Bookings");
        Tap(hunt);
        // Each caller starts from the booking details screen, which this assertion guarantees.
        Assert.Contains("== HunterBookingDetailsActivity", Screen);
    }

    /// <summary>Home, Kudu Trophy Package, Calculate price, arrival date, Reserve: the reservation screen.</summary>
    private static void ToReservation(string arrival)
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Home");
        Tap("Kudu Trophy Package");
        Tap("Calculate price");
        PickDate("arrivalDate", arrival);
        Tap("Reserve");
        Assert.Contains("== HuntReserveActivity", Screen);
    }

    /// <summary>Checkout on the reservation screen; the feedback question that may follow is put off.</summary>
    private static void Checkout()
    {
        Tap("Checkout");
        // The feedback dialog does not always appear, so "Not now" is tapped only when the dump
        // shows it.
        if (Screen.Contains("FeedbackDialogFragment")) Tap("Not now");
    }

    /// <summary>The outfitter of BK4 (Nordic Hunts) asks the hunter for new dates through the server, unless a request is pending.</summary>
    private void OutfitterProposesNewDates(string arrival)
    {
        // The instance field _url is used here, which is why this helper is not static like the
        // others.
        using var http = new HttpClient { BaseAddress = new Uri(_url) };
        var login = http.PostAsync("/api/Auth/Login", Json(new { Login = "nordic@example.com", Password = "Nordic123" })).GetAwaiter().GetResult();
        // The bearer token is read from the "Token" property of the login response.
        var token = (string)JObject.Parse(login.Content.ReadAsStringAsync().GetAwaiter().GetResult())["Token"];
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        // The response is not checked, so if the server refuses the move, the test fails later on
        // the booking screen.
        http.PostAsync("/Outfitter/Bookings/BK4/Move", Json(new { NewArrivalDate = arrival, Remarks = "The moose move later." })).GetAwaiter().GetResult();
    }

    /// <summary>
    /// JObject.FromObject keeps the anonymous type's property names as written, such as
    /// "NewArrivalDate", in the JSON body.
    /// </summary>
    private static StringContent Json(object body) => new(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");

    /// <summary>
    /// The server URL is copied from the primary-constructor parameter when the test class is
    /// created.
    /// </summary>
    private readonly string _url = server.Url;
}
