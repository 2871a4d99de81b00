/*
 * Holds the integer Id returned after a territory is created.
 */
namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class CreateTerritoryResponse : ISelrerixResponse
  {
    public int Id { get; set; }
  }
}
