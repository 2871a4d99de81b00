/*
 * Support request that sets a hunt's premium flag and tag list. The hunt id is private-set and can
 * only be set by Extend.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Support
{
    public class UpdateHuntMetadataRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }
        public bool PremiumHunt { get; set; }
        public IList<string> Tags { get; set; }


        public void Extend(int huntId)
        {
            HuntId = huntId;
        }
    }
}
