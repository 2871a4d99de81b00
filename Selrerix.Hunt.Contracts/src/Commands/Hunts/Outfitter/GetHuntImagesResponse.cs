/*
 * Returns the hunt's images as a list of ImageV2Dto items.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class GetHuntImagesResponse : ISelrerixResponse
    {
        public List<ImageV2Dto> Images { get; set; }
    }
}
