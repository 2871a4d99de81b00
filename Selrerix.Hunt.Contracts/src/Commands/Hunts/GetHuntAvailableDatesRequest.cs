/*
 * Asks for one hunt's available dates, optionally bounded by Start and End. HuntId can only be set
 * through Extend and stays 0 until then.
 */
using System;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntAvailableDatesRequest : ISelrerixRequest<GetHuntAvailableDatesResponse>
    {
        public int HuntId { get; private set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }

        public void Extend(int huntId)
        {
            HuntId = huntId;
        }
    }
}
