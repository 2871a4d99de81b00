/*
 * Serves outfitter territory and hunt lists either from the web API or from a local database copy,
 * depending on the read mode. GetTerritories and GetHunts share one shape: ShouldReloadData picks
 * the source, a server fetch overwrites the stored table with the response, and a cache read maps
 * stored units back to response DTOs. A logged-out message clears both tables on a thread-pool
 * thread, so stored outfitter data does not carry over past a logout.
 */
using MvvmCross.Plugin.Messenger;

using Selrerix.ExternalTypeExtensions;

using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services
{
    public class TerritoriesService : ITerritoriesService
    {

        private readonly IWebApiService _webApiService;
        private readonly IDatabaseService _databaseService;
        /// <summary>
        /// MvvmCross messenger subscriptions are weak by default, so this token must stay
        /// referenced for the logout handler to keep firing.
        /// </summary>
        private readonly MvxSubscriptionToken _loggedOutEventToken;

        public TerritoriesService(IWebApiService webApiService, IDatabaseService databaseService, IMvxMessenger mvxMessenger)
        {
            _webApiService = webApiService;
            _databaseService = databaseService;

            _loggedOutEventToken = mvxMessenger.SubscribeOnThreadPoolThread<LoggedOutEvent>(async m => await ClearStorage());
        }

        #region ITerritoriesService

        public async Task<GetTerritoriesResponse> GetTerritories(DataReadMode readMode, int index, int size, string query = null)
        {
            GetTerritoriesResponse territories;

            // Server and RemoteRefreshCache go to the web API and rewrite the cache; every other
            // read mode is answered from storage alone.
            if (ShouldReloadData(readMode))
            {
                var request = new GetTerritoriesRequest { Query = query };

                territories = await _webApiService.GetOutfitterTerritories(request);

                // The stored table is replaced with this response, so a later cached read returns
                // what the last server call returned.
                await UpdateTerritoriesInStorage(territories);
            }
            else
            {
                var cachedTerritories = await GetTerritoriesFromStorage();

                // If storage yields null, Items becomes null and TotalCount 0; otherwise
                // TotalCount is the number of stored rows.
                territories = new GetTerritoriesResponse
                {
                    Items = cachedTerritories?.ToList(),
                    TotalCount = cachedTerritories?.Count() ?? 0
                };
            }

            return territories;
        }

        public async Task<GetHuntsResponse> GetHunts(DataReadMode readMode, int index, int size, int? territoryId = null, string query = null)
        {
            GetHuntsResponse hunts;

            if (ShouldReloadData(readMode))
            {
                var request = new GetHuntsRequest { TerritoryId = territoryId, Query = query };

                hunts = await _webApiService.GetOutfitterHunts(request);

                await UpdateHuntsInStorage(hunts);
            }
            else
            {
                var cachedHunts = await GetHuntsFromStorage();

                hunts = new GetHuntsResponse
                {
                    Items = cachedHunts?.ToList()
                };
            }

            return hunts;
        }

        #endregion

        #region Internal logic

        private bool ShouldReloadData(DataReadMode readMode)
        {
            return readMode == DataReadMode.Server || readMode == DataReadMode.RemoteRefreshCache;
        }

        private async Task<IEnumerable<GetTerritoriesResponse.TerritoryDto>> GetTerritoriesFromStorage()
        {
            var territoryUnits = await _databaseService.OuttfitterTerritories.All();

            return territoryUnits?.Select(x => x.ToModel());
        }

        /// <summary>
        /// A response with no items empties the table instead of calling ReplaceAll, so rows from
        /// an earlier response do not survive an empty result.
        /// </summary>
        private async Task UpdateTerritoriesInStorage(GetTerritoriesResponse territories)
        {
            if (territories.Items.IsEmpty())
                await _databaseService.OuttfitterTerritories.DeleteAll();
            else
                await _databaseService.OuttfitterTerritories.ReplaceAll(territories.Items.Select(x => x.ToUnit()));
        }

        private async Task<IEnumerable<GetHuntsResponse.HuntDto>> GetHuntsFromStorage()
        {
            var huntsUnits = await _databaseService.OuttfitterHunts.All();

            return huntsUnits?.Select(x => x.ToModel());
        }

        private async Task UpdateHuntsInStorage(GetHuntsResponse hunts)
        {
            if (hunts.Items.IsEmpty())
                await _databaseService.OuttfitterHunts.DeleteAll();
            else
                await _databaseService.OuttfitterHunts.ReplaceAll(hunts.Items.Select(x => x.ToUnit()));
        }

        /// <summary>
        /// Runs from the logout subscription; territories are cleared first, then hunts, each
        /// awaited before the next.
        /// </summary>
        private async Task ClearStorage()
        {
            await _databaseService.OuttfitterTerritories.DeleteAll();
            await _databaseService.OuttfitterHunts.DeleteAll();
        }

        #endregion
    }
}
