/*
 * Records a visit to one hunt. All four properties are private-set, so a new instance is empty
 * until Extend fills HuntId, the optional user name, UserWebId and UserFirstTime together.
 */
using System;

namespace Selrerix.Hunt.Commands.Hunts
{
    public class LogHuntVisitedEventRequest : ISelrerixRequest<VoidResponse>
    {
        public int HuntId { get; private set; }

        public string OptionalUserName { get; private set; }

        public string UserWebId { get; private set; }

        public DateTime? UserFirstTime { get; private set; }


        public void Extend(int huntId, string optionalUserName, string userWebId, DateTime? userFirstTime)
        {
            HuntId = huntId;
            OptionalUserName = optionalUserName;
            UserWebId = userWebId;
            UserFirstTime = userFirstTime;
        }
    }
}
