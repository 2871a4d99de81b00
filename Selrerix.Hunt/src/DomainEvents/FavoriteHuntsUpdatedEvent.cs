/*
 * Messenger message carrying the whole array of favorite hunt ids; the array reference is stored,
 * not copied.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class FavoriteHuntsUpdatedEvent : MvxMessage
    {
        public FavoriteHuntsUpdatedEvent(object sender, int[] favoriteHuntIds) 
            : base(sender)
        {
            FavoriteHuntIds = favoriteHuntIds;
        }

        public int[] FavoriteHuntIds { get; }
    }
}
