/*
 * Declares paged reads of outfitter territories and hunts, each taking a read mode, page index and
 * size, and an optional query; hunts may also be narrowed to one territory.
 */
using System.Threading.Tasks;

using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Commands.Territories.Outfitter;
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services
{
    public interface ITerritoriesService
    {
        Task<GetTerritoriesResponse> GetTerritories(DataReadMode readMode, int index, int size, string query = null);

        Task<GetHuntsResponse> GetHunts(DataReadMode readMode, int index, int size, int? territoryId = null, string query = null);
    }
}
