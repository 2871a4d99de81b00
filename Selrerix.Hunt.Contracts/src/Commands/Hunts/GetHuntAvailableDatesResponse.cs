/*
 * Returns the available dates as strings, not as DateTime values.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntAvailableDatesResponse : ISelrerixResponse
    {
        public IList<string> AvailableDates { get; set; }
    }
}
