/*
 * Unlike the sibling requests, this one takes the hunt id and both user names in its constructor.
 * It has no parameterless constructor and no Extend.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class DeleteHuntRequest : ISelrerixRequest<VoidResponse>
    {
        public DeleteHuntRequest(int huntId, string userName, string realUserName)
        {
            HuntId = huntId;
            UserName = userName;
            RealUserName = realUserName;
        }


        public int HuntId { get; private set; }

        public string UserName { get; private set; }

        public string RealUserName { get; private set; }
    }
}
