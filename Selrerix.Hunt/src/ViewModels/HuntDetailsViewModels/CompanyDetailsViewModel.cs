/*
 * Holds a company's optional foundation year and its territory count; both are set once in the
 * constructor and cannot be changed from outside.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels;

public class CompanyDetailsViewModel
{
    public int? FoundationYear { get; private set; }
    
    public int TerritoriesCount { get; private set; }

    public CompanyDetailsViewModel(int? foundationYear, int territoriesCount)
    {
        FoundationYear = foundationYear;
        TerritoriesCount = territoriesCount;
    }
}
