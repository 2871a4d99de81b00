/*
 * Sends a secret deal for a hunt to a list of hunter emails, with the hunt id and the user name
 * set through Extend.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class SendSecretDealRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName)
    {
        HuntId = huntId;
        UserName = userName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public IList<string> HunterEmails { get; set; }
}
