/*
 * Reads one hunt's images. The hunt id and user name are private-set and can only be filled
 * through Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class GetHuntImagesRequest : ISelrerixRequest<GetHuntImagesResponse>
    {
        public int HuntId { get; private set; }
        public string UserName { get; private set; }


        public void Extend(int huntId, string userName)
        {
            HuntId = huntId;
            UserName = userName;
        }
    }
}
