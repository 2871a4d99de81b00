/*
 * Holds a hunting territory's fence type, fenced area, size, staff languages and the year it began
 * operating, assigned once through private setters with no validation.
 */
using Selrerix.Hunt.Domain.Territories;

namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels
{
    public class TerritoryAttributesViewModel
    {
        public FenceType FenceType { get; private set; }
        public string FencedArea { get; private set; }
        public string TerritorySize { get; private set; }
        public ForeignLanguages LanguagesSpokenByStaff { get; private set; }
        /// <summary>
        /// Nullable year: a missing value stays null instead of being turned into 0.
        /// </summary>
        public int? YearOperatingSince { get; private set; }

        public TerritoryAttributesViewModel(FenceType fenceType, string fencedArea, string territorySize, 
            ForeignLanguages languagesSpokenByStaff, int? yearOperatingSince)
        {
            FenceType = fenceType;
            FencedArea = fencedArea;
            TerritorySize = territorySize;
            LanguagesSpokenByStaff = languagesSpokenByStaff;
            YearOperatingSince = yearOperatingSince;
        }
    }
}
