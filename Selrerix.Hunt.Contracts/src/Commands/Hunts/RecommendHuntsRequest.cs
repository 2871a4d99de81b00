/*
 * Asks for recommended hunts for a visitor. Extend fills the four private-set context values:
 * optional user name, web id, UserFirstTime and location. Paging, currency and the hunt, outfitter
 * and ForUser options are set publicly.
 */
using System;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class RecommendHuntsRequest : ISelrerixRequest<RecommendHuntsResponse>
    {
        public string OptionalUserName { get; private set; }
        public string UserWebId { get; private set; }
        public DateTime? UserFirstTime { get; private set; }
        public GeoInformation UserLocation { get; private set; }
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        public Currency? Currency { get; set; }
        /// <summary>
        /// HuntId, OutfitterId and ForUser are all nullable, so each can be omitted on its own.
        /// </summary>
        public int? HuntId { get; set; }
        public int? OutfitterId { get; set; }
        public bool? ForUser { get; set; }


        public void Extend(string optionalUserName, string userWebId, DateTime? userFirstTime, GeoInformation userLocation)
        {
            OptionalUserName = optionalUserName;
            UserWebId = userWebId;
            UserFirstTime = userFirstTime;
            UserLocation = userLocation;
        }
    }
}
