/*
 * Returns territories as a list plus a separate TotalCount. Each item extends the base territory
 * DTO with a size text, an image and its incomplete components.
 */
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoriesResponse : ISelrerixResponse
  {
    public IList<TerritoryDto> Items { get; set; }
    public int TotalCount { get; set; }

    /// <summary>
    /// Inside this class the simple name TerritoryDto resolves to this nested type, so Items holds
    /// the extended version rather than the base DTO.
    /// </summary>
    public class TerritoryDto : Dto.Territories.TerritoryDto
    {
      public string TerritorySize { get; set; }
      public ImageV2Dto Image { get; set; }
      [Serialization.SingleFlagValue]
      public TerritoryComponents IncompleteComponents { get; set; }
    }
  }
}
