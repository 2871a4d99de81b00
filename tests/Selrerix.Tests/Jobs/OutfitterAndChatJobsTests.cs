// J33-J49: the outfitter's bookings, calendar and finance, and the chats, run on the device as a user does.
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Selrerix.Tests;

/// <summary>
/// The primary constructor keeps server for the HTTP helpers below, and Shown writes to output;
/// both come from xUnit, which gives each test a new instance while the ServerFixture is shared by
/// the whole collection.
/// </summary>
public sealed class OutfitterAndChatJobsTests(ServerFixture server, ITestOutputHelper output) : AppTest(server)
{
    // A booking request from a hunter without an account (the public booking form), for Nordic Hunts' Driven Boar Hunt (hunt 5).
    // Each test books its own week, so tests sharing the server do not meet.
    private (string Id, string Key) Book(string firstName, string arrival)
    {
        // The base class keeps its HttpClient private, so each helper makes its own against the
        // same server and disposes it when the method returns.
        using var http = new HttpClient { BaseAddress = new Uri(server.Url) };
        var body = new JObject { ["HuntId"] = 5, ["FirstName"] = firstName, ["LastName"] = "Lind", ["Phone"] = "+46 70 555 0300", ["Email"] = $"{firstName.ToLowerInvariant()}@example.org", ["ArrivalDate"] = arrival };
        var response = http.PostAsync("/Bookings", new StringContent(body.ToString(), Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
        // The body is parsed before the status check so that a failed booking shows the server's
        // JSON in the assertion message; a body that is not JSON makes Parse throw first.
        var json = JObject.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        Assert.True(response.IsSuccessStatusCode, json.ToString());
        // Key is the value HunterMoves must send later to act on this booking as its hunter.
        return ((string)json["BookingId"], (string)json["Key"]);
    }

    // What the hunter's own device sends with the booking's key (J30).
    private void HunterMoves((string Id, string Key) booking, string arrival)
    {
        using var http = new HttpClient { BaseAddress = new Uri(server.Url) };
        // The hunter side sends no login; the booking key in the body authorizes the move.
        var body = new JObject { ["Key"] = booking.Key, ["NewArrivalDate"] = arrival, ["Remarks"] = "Our flight moved" };
        // EnsureSuccessStatusCode throws on any non-success status, so a rejected move fails the
        // test at this step and not at a later screen check.
        http.PostAsync($"/Hunter/Bookings/{booking.Id}/Move", new StringContent(body.ToString(), Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();
    }

    /// <summary>
    /// With the defaults, the Bookings list shows the requests Book makes, which the J33-J35 tests
    /// rely on; calendar and finance tests pass a second outfitter account that has territories and
    /// debts.
    /// </summary>
    private static void AsOutfitter(string email = "nordic@example.com", string password = "Nordic123")
    {
        // ToHome has to come first because a fresh start puts the theme prompt over the login
        // screen, and LogIn begins from the tab bar.
        ToHome();
        LogIn(email, password);
    }

    private static void OpenBooking(string hunterName)
    {
        Tap("Bookings");
        Tap(hunterName);
        // A line starting with "== " names the activity now in front, so this confirms the tap
        // opened the booking and not some other screen.
        Assert.Contains("== OutfitterBookingDetailsActivity", Screen);
    }

    /// <summary>
    /// Screen is read again on every call; the copy written to output makes the state visible
    /// whenever a later assertion on it fails.
    /// </summary>
    private string Shown()
    {
        var screen = Screen;
        output.WriteLine(screen);
        return screen;
    }

    [Fact]
    public void J33_BookingsListFiltersByState()
    {
        // The state filter opens from its button, which shows the current filter ("All" at first);
        // after choosing Confirmed the button reads "Confirmed", so that label is tapped to switch
        // back to waiting requests.
        Book("Astrid", "2028-03-06");
        AsOutfitter();
        Tap("Bookings");
        Assert.Contains("Astrid Lind | Waiting confirmation", Shown());
        Tap("All");
        Tap("Confirmed");
        Tap("Select");
        var confirmed = Shown();
        Assert.Contains("- Button \"Confirmed\"", confirmed);
        Assert.DoesNotContain("Astrid Lind", confirmed);
        Tap("Confirmed");
        Tap("Waiting for confirmation");
        Tap("Select");
        Assert.Contains("Astrid Lind | Waiting confirmation", Shown());
    }

    [Fact]
    public void J34_OutfitterAcceptsBookingRequest()
    {
        Book("Bo", "2028-03-13");
        AsOutfitter();
        OpenBooking("Bo Lind");
        Assert.Contains("Bo Lind would like to book this hunt.", Shown());
        // Accepting shows the confirmed heading and an info notice together on one screen, and
        // both are checked in a single read.
        Tap("Accept");
        var screen = Shown();
        Assert.Contains("\"Booking is confirmed\"", screen);
        Assert.Contains("notice Info: Booking has been confirmed.", screen);
    }

    [Fact]
    public void J34_DeclineNeedsAReason()
    {
        Book("Cecilia", "2028-03-20");
        AsOutfitter();
        OpenBooking("Cecilia Lind");
        // Validation runs in order: no reason gives one error, then "Other reason" with empty text
        // gives another; each notice is closed before the next tap, since it sits over the form.
        Tap("Decline");
        Tap("Submit");
        Assert.Contains("notice Error: Please select a reason", Shown());
        Tap("close");
        Tap("reasonSpinner");
        Tap("Other reason");
        Tap("Submit");
        Assert.Contains("notice Error: Please describe your reason", Shown());
        Tap("close");
        Type("Other reason", "Our guides are away");
        Tap("Submit");
        var screen = Shown();
        Assert.Contains("The booking was declined with the following reason: Our guides are away", screen);
        Assert.Contains("notice Info: Booking has been declined.", screen);
    }

    [Fact]
    public void J35_OutfitterUnblocksMovesAndCancels()
    {
        Book("David", "2028-03-27");
        AsOutfitter();
        OpenBooking("David Lind");
        // Accepting turns on territory blocking by default, and a single tap on the checkbox
        // clears it.
        Tap("Accept");
        Tap("close");
        Assert.Contains("CheckBox \"Block territory\" [checked]", Shown());
        Tap("Block territory");
        Assert.Contains("CheckBox \"Block territory\" [unchecked]", Shown());

        // Submitting without a date fails first; the picked 29 Mar arrival is then shown as the
        // range 29 Mar 2028 - 30 Mar 2028.
        Tap("Change dates");
        Tap("Submit");
        Assert.Contains("notice Error: Please select a new arrival date", Shown());
        Tap("close");
        PickDate("newArrivalDate", "2028-03-29");
        Type("Comment", "Drive moved");
        Tap("Submit");
        var moved = Shown();
        Assert.Contains("Requested dates: 29 Mar 2028 - 30 Mar 2028.", moved);
        Assert.Contains("Request to change dates has been sent to the hunter.", moved);
        Tap("close");

        // The cancel form uses the same reason spinner as decline, and a listed reason needs no
        // extra text.
        Tap("Cancel booking");
        Tap("reasonSpinner");
        Tap("The hunt is no longer available");
        Tap("Submit");
        Assert.Contains("The booking was cancelled with the following reason: The hunt is no longer available", Shown());
    }

    [Fact]
    public void J35_OutfitterAcceptsHuntersNewDates()
    {
        var booking = Book("Elsa", "2028-04-03");
        AsOutfitter();
        OpenBooking("Elsa Lind");
        Tap("Accept");
        Tap("close");
        // The hunter's move reaches the server while the details screen is open; Back and opening
        // again reload the booking so that the request shows.
        HunterMoves(booking, "2028-04-05");
        Back();
        OpenBooking("Elsa Lind");
        Assert.Contains("Hunter requested a change of the trip date to April 5, 2028.", Shown());
        Tap("Accept");
        var screen = Shown();
        // Accepting the hunter's 5 Apr arrival gives 5 Apr to 6 Apr, the same one-day range as the
        // 29-30 Mar move in J35.
        Assert.Contains("Dates of visit from 5 Apr 2028 to 6 Apr 2028.", screen);
        Assert.Contains("notice Info: New booking dates has been accepted.", screen);
    }

    [Fact]
    public void J36_CalendarShowsEventsPerTerritory()
    {
        // This outfitter owns Kalahari Ranch and Etosha Border Concession; two taps on next move
        // the calendar two months ahead before the list view is read.
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Calendar");
        Tap("next");
        Tap("next");
        Tap("list");
        var february = Shown();
        Assert.Contains("\"Kalahari Ranch\"", february);
        Assert.Contains("Ranch maintenance | 1 Feb - 14 Feb, 2027 (14 days)", february);
        // Tapping the current territory name opens the territory picker; choosing Etosha and
        // Select reloads the list for that territory only.
        Tap("Kalahari Ranch");
        Tap("Etosha Border Concession");
        Tap("Select");
        var etosha = Shown();
        Assert.Contains("\"Etosha Border Concession\"", etosha);
        Assert.DoesNotContain("Ranch maintenance", etosha);
    }

    [Fact]
    public void J37_BlockDatesOnTheCalendar()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Calendar");
        Tap("Add event");
        // Saving a block without a name fails; once it is named, the save returns to the calendar.
        Tap("Save");
        Assert.Contains("notice Error: Please give a name to your block", Shown());
        Tap("close");
        Type("Give a name", "Fence repair");
        Tap("Save");
        var screen = Shown();
        Assert.Contains("fragment CalendarFragment", screen);
        // A new block starts on today's date, so on 7 March 2028 the row would read "Fence repair
        // | 7 Mar, 2028".
        Assert.Contains($"Fence repair | {DateTime.Today:d MMM, yyyy}", screen);
    }

    [Fact]
    public void J39_EditAndDeleteACalendarEvent()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Calendar");
        // The event is created under Etosha Border Concession, and Item("events", 0) then opens
        // the first row of that territory's list, which must be the new event.
        Tap("Kalahari Ranch");
        Tap("Etosha Border Concession");
        Tap("Select");
        Tap("Add event");
        Type("Give a name", "Road works");
        Tap("Save");
        Tap("list");
        Item("events", 0);
        // The edit form opens with the saved name, and Type replaces it.
        Assert.Contains("Block name* | Road works", Shown());
        Type("Give a name", "Road grading");
        Tap("Save");
        Assert.Contains("Road grading |", Shown());
        Item("events", 0);
        // The first Delete only asks for confirmation; the second, in the dialog, removes the
        // event and returns to the calendar.
        Tap("Delete");
        Assert.Contains("Are you sure you want to delete this event?", Shown());
        Tap("Delete");
        var screen = Shown();
        Assert.Contains("fragment CalendarFragment", screen);
        Assert.DoesNotContain("Road grading", screen);
    }

    [Fact]
    public void J40_ChatListSearchesLocally()
    {
        ToHome();
        LogIn("hunter@example.com", "Hunter123");
        Tap("Chat");
        Assert.Contains("Kalahari Safaris · Kalahari Plains Game Safari", Shown());
        // Typing "support" leaves only the Support chat, at list position [0], and hides the hunt
        // chat.
        Type("Search chats", "support");
        var screen = Shown();
        Assert.Contains("[0] Support | Support | Settings > Edit profile > Change email.", screen);
        Assert.DoesNotContain("Kalahari Safaris · Kalahari Plains Game Safari", screen);
    }

    [Fact]
    public void J40_ChatListAsksAnonymousUsersToLogIn()
    {
        // Without LogIn the Chat tab shows a login prompt instead of a list.
        ToHome();
        Tap("Chat");
        Assert.Contains("Log in to view your chats", Shown());
    }

    [Fact]
    public void J41_ReadAndReplyInAChat()
    {
        ToHome();
        LogIn("anna@example.com", "Anna1234");
        Tap("Chat");
        Tap("Kalahari Safaris · Kudu Trophy Package");
        Assert.Contains("Can my husband join as a guest?", Shown());
        // Send stays disabled while the message field is empty.
        Assert.Contains("- Button \"Send\" [disabled]", Screen);
        Type("messageText", "He would hunt too");
        Tap("Send");
        var screen = Shown();
        Assert.Contains("| He would hunt too |", screen);
        // After sending, the field's line ends right after "messageText EditText", so the field
        // was cleared; "\r" is removed so the check works with either line ending.
        Assert.Contains("messageText EditText\n", screen.Replace("\r", ""));
    }

    [Fact]
    public void J42_SendAFileAfterTextAndPreviewIt()
    {
        // A temporary file, given a PDF header so it looks like a PDF, is what the file picker
        // returns.
        var file = Path.Combine(Directory.CreateTempSubdirectory("j42-").FullName, "licence.pdf");
        File.WriteAllText(file, "%PDF-1.4 hunting licence");
        ToHome();
        LogIn("developer@hunting-app.example", "Developer1");
        Tap("Home");
        Tap("Kudu Trophy Package");
        Tap("Ask a question");
        // NextPicks feeds the picker one queued path per pick, so the file is queued again before
        // the second upload.
        Microsoft.Maui.Storage.FilePicker.NextPicks.Enqueue(file);
        Tap("sendFileButton");
        Tap("Upload file");
        // A file cannot start a chat with an outfitter; the upload is refused until a text message
        // has been sent.
        Assert.Contains("notice Error: Send text as first message to outfitter!", Shown());
        Tap("close");
        Type("messageText", "My licence follows");
        Tap("Send");
        Microsoft.Maui.Storage.FilePicker.NextPicks.Enqueue(file);
        Tap("sendFileButton");
        Tap("Upload file");
        var sent = Shown();
        // After the upload the conversation lists licence.pdf at positions [1] and [2]; tapping it
        // hands the file to another app with a VIEW intent.
        Assert.Contains("[1] licence.pdf |", sent);
        Assert.Contains("[2] licence.pdf |", sent);
        Tap("licence.pdf");
        Assert.Contains("-- sent to another app: android.intent.action.VIEW", Shown());
    }

    [Fact]
    public void J43_AskAnOutfitterAboutAHunt()
    {
        ToHome();
        LogIn("developer@hunting-app.example", "Developer1");
        Tap("Home");
        Tap("Driven Boar Hunt");
        Tap("Ask a question");
        // Ask a question opens a chat with this hunt's outfitter, and it starts with the prompt
        // text.
        Assert.Contains("Any questions about the hunt? Just ask!", Shown());
        Type("messageText", "Are dogs allowed?");
        Tap("Send");
        Assert.Contains("| Are dogs allowed? |", Shown());
        // Two Backs return to the tab bar; the new chat then appears in the list as outfitter name
        // · hunt title.
        Back();
        Back();
        Tap("Chat");
        Assert.Contains("Nordic Hunts · Driven Boar Hunt", Shown());
    }

    [Fact]
    public void J43_OutfittersCannotAskOutfitters()
    {
        AsOutfitter();
        Tap("Home");
        Tap("Kudu Trophy Package");
        Tap("Ask a question");
        // An outfitter account gets this notice instead of a chat.
        Assert.Contains("Sorry, option is available only for hunters", Shown());
    }

    [Fact]
    public void J44_ContactSupport()
    {
        AsOutfitter();
        Tap("Chat");
        Tap("Support");
        // The support chat opens with its own title and prompt, which both come from one screen
        // state, so the second read uses Screen without logging it again.
        Assert.Contains("\"Contact Trailmark\"", Shown());
        Assert.Contains("Any questions - just ask!", Screen);
        Type("messageText", "How do I add a territory?");
        Tap("Send");
        Assert.Contains("| How do I add a territory? |", Shown());
    }

    [Fact]
    public void J45_FinanceHubShowsCategoriesWithBadges()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Finance");
        var screen = Shown();
        Assert.Contains("== FinanceCategoriesActivity", screen);
        // The number after each category name is its badge count.
        Assert.Contains("[0] Outstanding balances | 1", screen);
        Assert.Contains("[1] Chat leads report | 1", screen);
    }

    [Fact]
    public void J45_HuntersHaveNoFinance()
    {
        ToHome();
        LogIn("anna@example.com", "Anna1234");
        // The whole screen is checked, so "Finance" must appear nowhere for a hunter.
        Assert.DoesNotContain("Finance", Shown());
    }

    [Fact]
    public void J46_OutstandingBalancesListTotalsAndDebts()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Finance");
        Tap("Outstanding balances");
        var screen = Shown();
        Assert.Contains("Critical overdue |", screen);
        Assert.Contains("Total outstanding commission |", screen);
        // The commission is 10% of $1,780.5, which is $178.05, shown rounded as $178.
        Assert.Contains("Critical | Kalahari Plains Game Safari | John Walker | Jun 10, 2026 - Jun 16, 2026 | BK1 | $178 | 10% of $1,780.5 | Deposit SELRERIX commission", screen);
    }

    [Fact]
    public void J47_PayOneDebtOpensThePaymentPage()
    {
        AsOutfitter();
        Tap("Finance");
        Tap("Outstanding balances");
        Tap("Pay");
        Assert.Contains("PaymentOptionsBottomFragment", Shown());
        Tap("Credit or debit card");
        Assert.Matches(@"-- sent to another app: android\.intent\.action\.VIEW http://127\.0\.0\.1:\d+/test/stripe/TX\d+", Shown());
    }

    [Fact]
    public void J48_CombineDebtsIntoOneInvoice()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Finance");
        Tap("Outstanding balances");
        Tap("Combine payments");
        // In combine mode Pay stays disabled until a debt is selected; Select all turns its menu
        // item into "Deselect all" and enables Pay.
        Assert.Contains("- Button \"Pay\" [disabled]", Shown());
        Tap("Select all");
        var selected = Shown();
        Assert.Contains("option menu_select_combine_payment_action \"Deselect all\"", selected);
        Assert.DoesNotContain("- Button \"Pay\" [disabled]", selected);
        Tap("Pay");
        Tap("Credit or debit card");
        Assert.Contains("/test/stripe/TX", Shown());
    }

    [Fact]
    public void J49_ReportChatLeads()
    {
        AsOutfitter("outfitter@example.com", "Outfitter1");
        Tap("Finance");
        Tap("Chat leads report");
        // Row [1] is Anna Berg's chat lead, and Submit stays disabled until a decision is chosen.
        Assert.Contains("[1] Chat with Anna Berg | Kudu Trophy Package | Last message: 9 Dec 26", Shown());
        Assert.Contains("- Button \"Submit\" [disabled]", Screen);
        // Item targets the decisionSpinner inside row 1, and "Booked" is then picked from the
        // spinner.
        Item("articleFeedbacksRecycler", 1, "decisionSpinner");
        Tap("Booked");
        Tap("Submit");
        // Back and reopening the report read it again, so the trailing "| Booked" shows the
        // decision was stored.
        Back();
        Tap("Chat leads report");
        Assert.Contains("[1] Chat with Anna Berg | Kudu Trophy Package | Last message: 9 Dec 26 | Booked", Shown());
    }

    [Fact]
    public void J38_RecordAnExternalBooking()
    {
        AsOutfitter();
        Tap("Calendar");
        Tap("Add event");
        Tap("Add booking");
        Tap("Hunt");
        Tap("Driven Boar Hunt");
        Tap("Select");
        // Non-numeric text in the guest field fails validation; once the count is valid, the
        // amount field is checked next.
        Type("Enter guests number", "three");
        Tap("Save");
        Assert.Contains("notice Error: Please fill in valid customers count", Shown());
        Tap("close");
        Type("Enter guests number", "3");
        Type("Enter primary contact name", "Erik Larsson");
        Type("Enter outstanding amount", "lots");
        Tap("Save");
        Assert.Contains("notice Error: Please fill in valid amount outstanding", Shown());
        Tap("close");
        // A decimal amount is accepted and shown unchanged, as 1250.75.
        Type("Enter outstanding amount", "1250.75");
        Tap("Save");
        Tap("list");
        // The list row puts the contact name, the hunt, then a literal "\n" and today's day and
        // month, so on 7 March 2028 it reads "Erik Larsson | Driven Boar Hunt\n7 Mar".
        Assert.Contains($"[0] Erik Larsson | Driven Boar Hunt\\n{DateTime.Today:d MMM}", Shown());
        Item("events", 0);
        var saved = Shown();
        // Reopening the event shows the saved values at form rows [3] and [7].
        Assert.Contains("[3] Number of guests* | 3", saved);
        Assert.Contains("[7] Amount outstanding | 1250.75", saved);
    }
}
