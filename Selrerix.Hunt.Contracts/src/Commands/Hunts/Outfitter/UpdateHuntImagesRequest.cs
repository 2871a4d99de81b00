/*
 * Sends a hunt's images as a list of CropableImageDto, with the hunt id and both user names set
 * only through Extend.
 */
using Selrerix.Hunt.Dto;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class UpdateHuntImagesRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName, string realUserName)
    {
        HuntId = huntId;
        UserName = userName;
        RealUserName = realUserName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public string RealUserName { get; private set; }

    public List<CropableImageDto> Images { get; set; }
}
