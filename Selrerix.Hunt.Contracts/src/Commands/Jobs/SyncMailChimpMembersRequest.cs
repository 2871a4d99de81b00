/*
 * Sync job request that carries only a user name, which is private-set and filled by Extend.
 */
namespace Selrerix.Hunt.Commands.Jobs
{
    public class SyncMailChimpMembersRequest : ISelrerixRequest<VoidResponse>
    {
        public string UserName { get; private set; }


        public void Extend(string userName)
        {
            UserName = userName;
        }
    }
}
