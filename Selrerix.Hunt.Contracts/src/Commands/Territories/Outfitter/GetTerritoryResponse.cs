/*
 * Holds a territory's general profile. Every property here reappears with the same name and type
 * in UpdateTerritoryRequest, so a result that was read can be edited and sent back.
 */
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto.Territories;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryResponse : ISelrerixResponse
  {
    public string Name { get; set; }
    /// <summary>
    /// Nullable, so an unknown start year stays distinct from any real year.
    /// </summary>
    public int? YearOperatingSince { get; set; }
    public string TerritorySize { get; set; }
    public bool HasGunRental { get; set; }
    [Selrerix.Serialization.SingleFlagValue]
    public FenceType FenceType { get; set; }
    public string FencedArea { get; set; }
    public StructureByElevationDto StructureByElevation { get; set; }
    public StructureByLandscapeDto StructureByLandscape { get; set; }
    public string AdditionalTerritoryDetails { get; set; }
    public ForeignLanguages LanguagesSpokenByStaff { get; set; }
    public bool IsVaccinationRequired { get; set; }
    public string VaccinationDetails { get; set; }
  }
}
