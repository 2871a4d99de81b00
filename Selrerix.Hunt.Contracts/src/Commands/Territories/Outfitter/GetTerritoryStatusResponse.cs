/*
 * Holds two TerritoryComponents values, one for incomplete and one for empty components.
 * EmptyComponents is the value that UpdateTerritoryEmptyComponentsRequest carries.
 */
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryStatusResponse : ISelrerixResponse
  {
    [Serialization.SingleFlagValue]
    public TerritoryComponents IncompleteComponents { get; set; }
    [Serialization.SingleFlagValue]
    public TerritoryComponents EmptyComponents { get; set; }
  }
}
