/*
 * Sends a territory's images as CropableImageDto items, a different type from the ImageV2Dto items
 * that the get response returns.
 */
using Selrerix.Hunt.Dto;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class UpdateTerritoryImagesRequest : ISelrerixRequest<VoidResponse>
  {
    /// <summary>
    /// This is the only way to set the three identifiers with private setters; without it,
    /// TerritoryId stays 0.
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

    public List<CropableImageDto> Images { get; set; }
  }
}
