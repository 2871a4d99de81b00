/*
 * Records a search visit. Query, Filter and HuntsCount can be set publicly. The user name, web id,
 * IP address and user agent are private-set, and only Extend can fill them.
 */
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class LogSearchVisitedEventRequest : ISelrerixRequest<VoidResponse>
    {
        public string OptionalUserName { get; private set; }

        public string UserWebId { get; private set; }

        public string UserIpAddress { get; private set; }

        public string UserAgent { get; private set; }

        public string Query { get; set; }

        public SearchFilterDto Filter { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 if it is never assigned.
        /// </summary>
        public int HuntsCount { get; set; }

        public void Extend(string optionalUserName, string userWebId, string userIpAddress, string userAgent)
        {
            OptionalUserName = optionalUserName;
            UserWebId = userWebId;
            UserIpAddress = userIpAddress;
            UserAgent = userAgent;
        }
    }
}
