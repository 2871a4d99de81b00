/*
 * Hunting section of a hunt: method, difficulty and guidance as domain enums, with caliber and
 * success rate as free-text strings.
 */
using Selrerix.Hunt.Domain.Hunts;

namespace Selrerix.Hunt.Commands.Hunts.Outfitter
{
    public class GetHuntHuntingResponse : ISelrerixResponse
    {
        public HuntingMethods HuntingMethods { get; set; }
        public HuntDifficulty HuntDifficulty { get; set; }
        public GuidanceType GuidanceType { get; set; }
        public string RecommendedCaliber { get; set; }
        public string SuccessRate { get; set; }
    }
}
