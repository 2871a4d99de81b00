/*
 * Holds fixed display data for one accommodation, all set once through the constructor, together
 * with the details object it was created for.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
	public class AccomodationViewModel
	{
		public string Name { get; private set; }
		public string Description { get; private set; }
		public bool NotOnTerritory { get; private set; }
		public string DistanceFromTerritory { get; private set; }
		public IList<string> Facilities { get; private set; }

		/// <summary>
		/// Readable only inside this assembly; the display properties are passed in separately and
		/// are never read from this object.
		/// </summary>
		internal AccommodationDetails AccommodationDetails { get; }

        public AccomodationViewModel(AccommodationDetails accommodationDetails, string name, string description, bool notOnTerritory, string distanceFromTerritory, IList<string> facilities)
        {
			AccommodationDetails = accommodationDetails;
			
			Name = name;
			Description = description;
            NotOnTerritory = notOnTerritory;
            DistanceFromTerritory = distanceFromTerritory;
			Facilities = facilities;
        }
	}
}
