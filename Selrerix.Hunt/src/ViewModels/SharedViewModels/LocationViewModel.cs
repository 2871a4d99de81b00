/*
 * Pairs a country with an optional region; the one-argument constructor chains to the two-argument
 * one with a null region.
 */
namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class LocationViewModel
    {
        public string Country { get; set; }
        public string CountryRegion { get; set; }

        public LocationViewModel(string country)
            : this(country, null)
        {
        }
        public LocationViewModel(string country, string countryRegion)
        {
            Country = country;
            CountryRegion = countryRegion;
        }
    }
}
