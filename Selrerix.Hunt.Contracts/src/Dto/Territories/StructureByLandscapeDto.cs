/*
 * Splits terrain by landscape into three integer percentages; nothing checks their range or that
 * they sum to 100.
 */
namespace Selrerix.Hunt.Dto.Territories
{
    public class StructureByLandscapeDto
    {
        public int PercentageOfFieldsBush { get; set; }
        public int PercentageOfForest { get; set; }
        public int PercentageOfAgriculturalLands { get; set; }
    }
}
