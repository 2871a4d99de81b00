/*
 * Sends a territory's general profile after editing. Its body fields match GetTerritoryResponse
 * one for one, while the id and both user names come from Extend.
 */
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto.Territories;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class UpdateTerritoryRequest : ISelrerixRequest<VoidResponse>
  {
    /// <summary>
    /// Must run before the request is used, because TerritoryId otherwise stays 0 and both names
    /// stay null.
    /// </summary>
    public void Extend(int territoryId, string userName, string realUserName)
    {
      TerritoryId = territoryId;
      UserName = userName;
      RealUserName = realUserName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public string Name { get; set; }
    /// <summary>
    /// A nullable year, so leaving it null is distinct from sending any value.
    /// </summary>
    public int? YearOperatingSince { get; set; }
    public string TerritorySize { get; set; }
    public bool HasGunRental { get; set; }
    /// <summary>
    /// This attribute matches the one on GetTerritoryResponse.FenceType; keep the two in step when
    /// changing either.
    /// </summary>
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
