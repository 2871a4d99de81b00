/*
 * Adds a hunt to a user's favorites. Extend sets the hunt id and the user name together.
 */
namespace Selrerix.Hunt.Commands.FavoriteHunts.Hunter
{
    public class AddHuntToFavoritesRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }
        
        public string UserName { get; private set; } = null!;

        public void Extend(int huntId, string userName)
        {
            HuntId = huntId;
            UserName = userName;
        }
    }
}
