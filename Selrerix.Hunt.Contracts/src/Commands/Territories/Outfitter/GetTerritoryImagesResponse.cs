/*
 * Returns images as ImageV2Dto, whereas UpdateTerritoryImagesRequest sends CropableImageDto items.
 */
using Selrerix.Hunt.Dto;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryImagesResponse : ISelrerixResponse
  {
    public List<ImageV2Dto> Images { get; set; }
  }
}
