/*
 * Writes a one-sentence company summary from the foundation year and territory count; a missing
 * view model or year yields an empty string.
 */
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Humanizer;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class CompanyDetailsConverter : MvxValueConverter<CompanyDetailsViewModel, string>
{
    protected override string Convert(CompanyDetailsViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null || value.FoundationYear is null)
        {
            return "";
        }

        // ToQuantity with Numeric gives text such as "1 territory" or "3 territories".
        return $"Our company was established in {value.FoundationYear} and operates in {"territory".ToQuantity(value.TerritoriesCount, ShowQuantityAs.Numeric)}.";
    }
}
