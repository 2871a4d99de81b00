/*
 * Updates how a hunt is hunted: methods, difficulty, guidance type, and free-text caliber and
 * success rate. The hunt id and both user names come only from Extend.
 */
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter;

public class UpdateHuntHuntingRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(int huntId, string userName, string realUserName)
    {
        HuntId = huntId;
        UserName = userName;
        RealUserName = realUserName;
    }

    public int HuntId { get; private set; }

    public string UserName { get; private set; }

    public string RealUserName { get; private set; }

    public HuntingMethods HuntingMethods { get; set; }

    public HuntDifficulty HuntDifficulty { get; set; }

    public GuidanceType GuidanceType { get; set; }

    public string RecommendedCaliber { get; set; }

    /// <summary>
    /// A string, so any wording is kept instead of a number.
    /// </summary>
    public string SuccessRate { get; set; }
}
