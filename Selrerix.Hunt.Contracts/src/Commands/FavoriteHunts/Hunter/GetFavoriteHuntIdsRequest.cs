/*
 * Fetches only the ids of a user's favorite hunts, with the user name assigned through Extend.
 */
namespace Selrerix.Hunt.Commands.FavoriteHunts.Hunter
{
    public class GetFavoriteHuntIdsRequest : ISelrerixRequest<GetFavoriteHuntIdsResponse>
    {
        public string UserName { get; private set; } = null!;

        public void Extend(string userName) => UserName = userName;
    }

    public class GetFavoriteHuntIdsResponse : ISelrerixResponse
    {
        public IList<int> Ids { get; set; } = null!;
    }
}
