/*
 * Holds the trip details behind a minimum price: duration in days, hunter and guest counts and
 * species, all set once in the constructor, with the species list kept as passed in.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class MinPriceDetailsViewModel
    {
        public int DurationInDays { get; private set; }
        public int HuntersCount { get; private set; }
        public int GuestsCount { get; private set; }
        public IList<string> Species { get; private set; }

        public MinPriceDetailsViewModel(int durationInDays, int huntersCount, int guestsCount, IList<string> species)
        {
            DurationInDays = durationInDays;
            HuntersCount = huntersCount;
            GuestsCount = guestsCount;
            Species = species;

        }
    }
}
