/*
 * Reads a hunt's animal entries for its outfitter. Extend sets the hunt id and user name; there is
 * no real user name.
 */
namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class GetHuntAnimalsRequest : ISelrerixRequest<GetHuntAnimalsResponse>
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
