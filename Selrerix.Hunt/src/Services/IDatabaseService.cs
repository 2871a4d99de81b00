/*
 * Local database contract exposing nine typed tables: chats, hunter and outfitter bookings,
 * vouchers, subscriptions, calendar events, territories, hunts and autocomplete data. It also has
 * an upgrade step.
 */
using Selrerix.Hunt.Infrastructure.DataUnits;

namespace Selrerix.Hunt.Services
{
    public interface IDatabaseService
    {
        IDatabaseTable<ChatUnit> Chats { get; }
        
        IDatabaseTable<HunterBookingUnit> HunterBookings { get; }
        
        IDatabaseTable<VoucherUnit> HunterVouchers { get; }
        
        IDatabaseTable<SubscriptionUnit> HunterSubscriptions { get; }
        
        IDatabaseTable<OutfitterBookingUnit> OutfitterBookings { get; }
        
        IDatabaseTable<CalendarEventUnit> CalendarEvents { get; }
        
        IDatabaseTable<TerritoryUnit> OuttfitterTerritories { get; }
        
        IDatabaseTable<HuntUnit> OuttfitterHunts { get; }
        
        IDatabaseTable<AutocompleteUnit> AutocompleteData { get; }

        /// <summary>
        /// Takes no arguments and returns void, so it runs synchronously, unlike the async table
        /// calls.
        /// </summary>
        void UpgradeDatabaseIfNeeded();
    }
}
