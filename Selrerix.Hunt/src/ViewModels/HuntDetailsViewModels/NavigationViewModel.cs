/*
 * Holds a hunt's travel details for display: the nearest airport, distances as preformatted
 * strings, and two transfer flags, each also offered as "Yes"/"No" text.
 */
namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels
{
    public class NavigationViewModel
    {
        public string NearestAirport { get; set; }

        public string DistanceFromAirport { get; set; }

        public bool HasTransferFromAirport { get; set; }

        /// <summary>
        /// Computed on every read, so it follows later changes to HasTransferFromAirport through
        /// the public setter.
        /// </summary>
        public string HasTransferFromAirportString => HasTransferFromAirport ? "Yes" : "No";

        public string DistanceFromRailway { get; set; }

        public bool HasTransferFromRailway { get; set; }

        public string HasTransferFromRailwayString => HasTransferFromRailway ? "Yes" : "No";

        public NavigationViewModel(string nearestAirport, string distanceFromAirport, bool hasTransferFromAirport, 
            string distanceFromRailway, bool hasTransferFromRailway)
        {
            NearestAirport = nearestAirport;
            DistanceFromAirport = distanceFromAirport;
            HasTransferFromAirport = hasTransferFromAirport;
            DistanceFromRailway = distanceFromRailway;
            HasTransferFromRailway = hasTransferFromRailway;
        }
    }
}
