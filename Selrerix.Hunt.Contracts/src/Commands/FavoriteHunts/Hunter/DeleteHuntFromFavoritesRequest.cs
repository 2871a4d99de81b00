/*
 * Removes a hunt from a user's favorites. Both values are fixed by the only constructor and cannot
 * be set from outside.
 */
namespace Selrerix.Hunt.Commands.FavoriteHunts.Hunter
{
    public class DeleteHuntFromFavoritesRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }
        
        public string UserName { get; private set; } = null!;

        public DeleteHuntFromFavoritesRequest(int huntId, string userName)
        {
            HuntId = huntId;
            UserName = userName;
        }
    }
}
