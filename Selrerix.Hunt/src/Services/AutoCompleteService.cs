/*
 * Keeps search autocomplete dictionaries (destinations, species, outfitters, game classifications)
 * in memory, filling them lazily from the local database or on demand from the web API.
 * GetAutoCompleteData returns the cached copy and reads storage only while the cache is null.
 * ReloadAutoCompleteData fetches fresh data, writes it back as flat typed units and records its
 * update date in settings. It also publishes reload events around that work so subscribers can
 * track progress and failure.
 */
using MvvmCross.Plugin.Messenger;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Hunt.Models;
using Microsoft.Extensions.Logging;

namespace Selrerix.Hunt.Services
{
    public class AutoCompleteService : IAutoCompleteService
    {
        /// <summary>
        /// Stays null until a load finds stored rows or a reload succeeds.
        /// </summary>
        private GetSearchDictionariesResponse _cache;

        private readonly IWebApiService _webApiService;
        private readonly IDatabaseService _databaseService;

        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        private readonly ILogger _logger;

        public AutoCompleteService(
            IWebApiService webApiService,
            IDatabaseService databaseService,
            ISettingsService settingsService,
            IMvxMessenger messenger,
            ILogger<AutoCompleteService> logger)
        {
            _webApiService = webApiService;
            _databaseService = databaseService;
            _settingsService = settingsService;
            _messenger = messenger;
            _logger = logger;
        }

        public async Task<GetSearchDictionariesResponse> GetAutoCompleteData()
        {
            // Empty storage leaves the cache null, so every later call queries the database again
            // until a reload fills it.
            if (_cache == null)
            {
                _cache = await GetAutoCompleteDataFromStorage();
            }

            return _cache;
        }

        public async Task<GetSearchDictionariesResponse> ReloadAutoCompleteData()
        {
            // The true event marks a reload in progress; every exit path publishes a matching
            // false event, carrying the exception when the reload fails.
            _messenger.Publish(new AutoCompleteDataReloadEvent(this, true));
            try
            {
                // The cache is assigned before saving, so if the storage write throws, memory
                // already holds the new data while storage and settings keep the old values.
                _cache = await _webApiService.GetSearchDictionaries();
                await UpdateAutoCompleteDataInStorage(_cache);
            }
            catch (Exception e)
            {
                // The last update date is logged in the long date pattern "D", or as "Never" when
                // settings hold none.
                _logger.LogWarning(e, "AutoCompleteData failed to reload. Last reload date {0}", _settingsService.LastAutocompleteDataUpdate?.ToString("D") ?? "Never");
                _messenger.Publish(new AutoCompleteDataReloadEvent(this, false, e));
                // Rethrown after the failure event so callers still see the exception.
                throw;
            }

            _messenger.Publish(new AutoCompleteDataReloadEvent(this, false));
            return _cache;
        }


        private async Task<GetSearchDictionariesResponse> GetAutoCompleteDataFromStorage()
        {
            var dataUnits = await _databaseService.AutocompleteData.All();

            // An empty table yields null rather than an empty response.
            if (dataUnits.IsEmpty())
                return null;
            
            var autoCompleteData = new GetSearchDictionariesResponse
            {
                UpdateDate = _settingsService.LastAutocompleteDataUpdate ?? DateTime.MinValue,
                Destinations = dataUnits
                    .Where(x => x.Type == AutocompleteDataType.Destination)
                    .Select(x => x.Value).ToList(),
                Species = dataUnits
                    .Where(x => x.Type == AutocompleteDataType.Species)
                    .Select(x => x.Value).ToList(),
                Outfitters = dataUnits
                    .Where(x => x.Type == AutocompleteDataType.Outfitters)
                    .Select(x => x.Value).ToList(),
                GameClassifications = dataUnits
                    .Where(x => x.Type == AutocompleteDataType.GameClassifications)
                    .Select(x => x.Value).ToList()
            };

            return autoCompleteData;
        }

        private async Task UpdateAutoCompleteDataInStorage(GetSearchDictionariesResponse data)
        {
            // Each list becomes units tagged with its type and the lists are concatenated in a
            // fixed order; a null list adds nothing. For example, Destinations ["a", "b"] and
            // Species ["c"] give three units, which storage later splits back into the same two
            // lists.
            var dataToSave =
                (data?.Destinations?.Select(x => new AutocompleteUnit() {Value = x, Type = AutocompleteDataType.Destination}) ?? Array.Empty<AutocompleteUnit>()).Concat(
                    (data?.Species?.Select(x => new AutocompleteUnit() {Value = x, Type = AutocompleteDataType.Species}) ?? Array.Empty<AutocompleteUnit>())).Concat(
                    (data?.Outfitters?.Select(x => new AutocompleteUnit() {Value = x, Type = AutocompleteDataType.Outfitters}) ?? Array.Empty<AutocompleteUnit>())).Concat(
                    (data?.GameClassifications?.Select(x => new AutocompleteUnit() {Value = x, Type = AutocompleteDataType.GameClassifications}) ?? Array.Empty<AutocompleteUnit>()));
            
            await _databaseService.AutocompleteData.ReplaceAll(dataToSave);
            // The date is saved only after ReplaceAll completes, so a failed write keeps the
            // previous date.
            _settingsService.LastAutocompleteDataUpdate = data.UpdateDate;
        }
        
    }
}
