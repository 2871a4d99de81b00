/*
 * Holds the integer Id produced when a territory is copied.
 */
namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class CopyTerritoryResponse : ISelrerixResponse
  {
    public int Id { get; set; }
  }
}
