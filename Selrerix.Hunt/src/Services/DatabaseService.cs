/*
 * Opens one SQLite database file in the configured storage folder and hands out a typed table
 * wrapper for each data unit type, each built lazily on first access. The async connection and
 * every table share one Lazy connection. Building a table first runs CREATE TABLE, so the schema
 * exists before any query. UpgradeDatabaseIfNeeded works separately on a short-lived synchronous
 * connection: it reads SQLite's user_version, applies each step migration in turn and then writes
 * the final version. Running it before any table property is read lets a table dropped by a
 * migration be recreated on its first access.
 */
using System;
using SQLite;
using Selrerix.Hunt.Infrastructure.DataUnits;
using System.IO;

namespace Selrerix.Hunt.Services
{
    public class DatabaseService : IDatabaseService
    {
        /// <summary>
        /// Created on the first use of _database, so nothing touches the file until a table or
        /// query needs it. The factory reads _configurationService, which the constructor assigns
        /// before any Lazy can run.
        /// </summary>
        private readonly Lazy<SQLiteAsyncConnection> _databaseConnection;
        private SQLiteAsyncConnection _database => _databaseConnection.Value;

        private readonly Lazy<IDatabaseTable<ChatUnit>> _chats;
        private readonly Lazy<IDatabaseTable<HunterBookingUnit>> _hunterBookings;
        private readonly Lazy<IDatabaseTable<VoucherUnit>> _hunterVouchers;
        private readonly Lazy<IDatabaseTable<SubscriptionUnit>> _hunterSubscriptions;
        private readonly Lazy<IDatabaseTable<OutfitterBookingUnit>> _outfitterBookings;
        private readonly Lazy<IDatabaseTable<CalendarEventUnit>> _calendarEvents;
        private readonly Lazy<IDatabaseTable<TerritoryUnit>> _outtfitterTerritories;
        private readonly Lazy<IDatabaseTable<HuntUnit>> _outtfitterHunts;
        private readonly Lazy<IDatabaseTable<AutocompleteUnit>> _autocompleteData;

        // When a table is added or removed, new destructive migration must be also added
        // in UpgradeDatabase method.
        private const int LastDatabaseVersion = 1;

        private readonly IConfigurationService _configurationService;

        public DatabaseService(IConfigurationService configurationService)
        {
            _databaseConnection = new Lazy<SQLiteAsyncConnection>(() => GetDatabaseAsyncConnection());

            // Each table is built only when its property is first read, and building it blocks on
            // CREATE TABLE through the shared connection.
            _chats = new Lazy<IDatabaseTable<ChatUnit>>(() => GetDatabaseTable<ChatUnit>());
            _hunterBookings = new Lazy<IDatabaseTable<HunterBookingUnit>>(() => GetDatabaseTable<HunterBookingUnit>());
            _hunterVouchers = new Lazy<IDatabaseTable<VoucherUnit>>(() => GetDatabaseTable<VoucherUnit>());
            _hunterSubscriptions = new Lazy<IDatabaseTable<SubscriptionUnit>>(() => GetDatabaseTable<SubscriptionUnit>());
            _outfitterBookings = new Lazy<IDatabaseTable<OutfitterBookingUnit>>(() => GetDatabaseTable<OutfitterBookingUnit>());
            _calendarEvents = new Lazy<IDatabaseTable<CalendarEventUnit>>(() => GetDatabaseTable<CalendarEventUnit>());
            _outtfitterTerritories = new Lazy<IDatabaseTable<TerritoryUnit>>(() => GetDatabaseTable<TerritoryUnit>());
            _outtfitterHunts = new Lazy<IDatabaseTable<HuntUnit>>(() => GetDatabaseTable<HuntUnit>());
            _autocompleteData = new Lazy<IDatabaseTable<AutocompleteUnit>>(() => GetDatabaseTable<AutocompleteUnit>());

            _configurationService = configurationService;
        }

        public IDatabaseTable<ChatUnit> Chats => _chats.Value;
        public IDatabaseTable<HunterBookingUnit> HunterBookings => _hunterBookings.Value;
        public IDatabaseTable<VoucherUnit> HunterVouchers => _hunterVouchers.Value;
        public IDatabaseTable<SubscriptionUnit> HunterSubscriptions => _hunterSubscriptions.Value;
        public IDatabaseTable<OutfitterBookingUnit> OutfitterBookings => _outfitterBookings.Value;
        public IDatabaseTable<CalendarEventUnit> CalendarEvents => _calendarEvents.Value;
        public IDatabaseTable<TerritoryUnit> OuttfitterTerritories => _outtfitterTerritories.Value;
        public IDatabaseTable<HuntUnit> OuttfitterHunts => _outtfitterHunts.Value;
        public IDatabaseTable<AutocompleteUnit> AutocompleteData => _autocompleteData.Value;

        /// <summary>
        /// Migrates step by step from the stored version to LastDatabaseVersion. Example: a
        /// database at user_version 0 runs UpgradeDatabase(0, 1) once, then user_version is set to
        /// 1, while a database already at 1 or above returns unchanged. The version is written only
        /// after all steps finish, so an exception in a step leaves the old version in place for
        /// the next attempt.
        /// </summary>
        public void UpgradeDatabaseIfNeeded()
        {
            using (var dbConnection = GetDatabaseConnection())
            {
                int currentVersion = GetDatabaseVersion(dbConnection);
                if (currentVersion >= LastDatabaseVersion)
                {
                    return;
                }

                // CurrentVersion + 1 is target version.
                for (int version = currentVersion; version < LastDatabaseVersion; version++)
                {
                    UpgradeDatabase(dbConnection, version, version + 1);
                }

                SetDatabaseToVersion(dbConnection, LastDatabaseVersion);
            }
        }

        private SQLiteConnection GetDatabaseConnection()
        {
            return new SQLiteConnection(GetDatabasePath());
        }
        private SQLiteAsyncConnection GetDatabaseAsyncConnection()
        {
            return new SQLiteAsyncConnection(GetDatabasePath());
        }
        /// <summary>
        /// Blocks on CreateTableAsync because it runs inside a synchronous Lazy factory. Creating
        /// the table when it is missing lets the returned wrapper query it at once. The wrapper
        /// keeps the connection for writes and key lookups, and the table query for filtered reads.
        /// </summary>
        private IDatabaseTable<T> GetDatabaseTable<T>() where T : DataUnit, new()
        {
            _database.CreateTableAsync<T>().GetAwaiter().GetResult();
            var table = _database.Table<T>();
            return new DatabaseTable<T>(_database, table);
        }

        private string GetDatabasePath()
        {
            string filesDir = _configurationService.StorageFolderPath;
            var dbPath = Path.Combine(filesDir, "huntmobile_sqlite.db");

            return dbPath;
        }

        private int GetDatabaseVersion(SQLiteConnection dbConnection)
        {
            // user_version is an integer SQLite keeps in the database header; a new file reads as
            // 0, which selects the first migration step.
            int currentVersion = dbConnection.ExecuteScalar<int>("PRAGMA user_version");

            return currentVersion;
        }
        private void SetDatabaseToVersion(SQLiteConnection dbConnection, int version)
        {
            dbConnection.Execute($"PRAGMA user_version = {version}");
        }

        private void UpgradeDatabase(SQLiteConnection dbConnection, int oldVersion, int newVersion)
        {
            // Version 1 drops the hunter booking table with its rows. The next read of
            // HunterBookings recreates it through CreateTableAsync from the current class mapping.
            if (oldVersion == 0 && newVersion == 1)
            {
                dbConnection.DropTable<HunterBookingUnit>();
            }
        }
    }
}
