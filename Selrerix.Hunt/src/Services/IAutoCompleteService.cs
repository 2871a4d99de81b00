/*
 * Gets or reloads the search dictionaries for autocomplete; both calls return the same response
 * type.
 */
using Selrerix.Hunt.Commands.Dictionaries;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IAutoCompleteService
{
    Task<GetSearchDictionariesResponse> GetAutoCompleteData();
        
    Task<GetSearchDictionariesResponse> ReloadAutoCompleteData();
}
