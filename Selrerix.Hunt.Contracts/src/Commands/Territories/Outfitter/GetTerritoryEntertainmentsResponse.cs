/*
 * Entertainment links, in the same LinkedListItemDto list type that the update request sends.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryEntertainmentsResponse : ISelrerixResponse
  {
    public List<LinkedListItemDto> Entertainments { get; set; }
  }
}
