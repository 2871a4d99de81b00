/*
 * Request for one hunt's full details. HuntId and OptionalUserName are private-set and can only be
 * filled by Extend. The nullable fields are optional filters and settings, and each is null when
 * it is not supplied.
 */
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntRequest : ISelrerixRequest<GetHuntResponse>
    {
        public int HuntId { get; private set; }
        public string OptionalUserName { get; private set; }
        public bool? BypassCache { get; set; }
        public string BookingPublicId { get; set; }
        public Currency? Currency { get; set; }
        public DateTime? DateFrom { get; set; }
        public int? HuntersCount { get; set; }
        public int? GuestsCount { get; set; }
        public int? DurationMin { get; set; }
        public bool? ComboHunt { get; set; }
        /// <summary>
        /// Animals is a plain list, so it is null, not empty, when nothing is assigned.
        /// </summary>
        public List<string> Animals { get; set; }

        public void Extend(int huntId, string optionalUserName)
        {
            HuntId = huntId;
            OptionalUserName = optionalUserName;
        }
    }
}
