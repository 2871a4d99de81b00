/*
 * Splits terrain by elevation into three integer percentages; nothing checks their range or that
 * they sum to 100.
 */
namespace Selrerix.Hunt.Dto.Territories
{
    public class StructureByElevationDto
    {
        public int PercentageOfPlains { get; set; }
        public int PercentageOfHills { get; set; }
        public int PercentageOfMountains { get; set; }
    }
}
