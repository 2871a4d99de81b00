/*
 * Holds the per-category ratings row of the outfitter details list. The constructor copies five
 * scores from a GetOutfitterRatingResponse into bindable double properties and keeps the response
 * itself for internal use.
 */
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Dto.Outfitters;

namespace Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels
{
    public class RatingsItemViewModel : ItemViewModel
    {
        private double _huntingExperience;
        private double _accomodationAndHospitality;
        private double _huntersAndStaff;
        private double _gameQuality;
        private double _valueForMoney;

        /// <summary>
        /// Several names change on the way across: Staff feeds HuntersAndStaff, Game feeds
        /// GameQuality, and AccommodationAndHospitality feeds AccomodationAndHospitality. Views
        /// must bind to the property names as spelled here. The overall TotalRating is not copied.
        /// </summary>
        public RatingsItemViewModel(GetOutfitterRatingResponse ratings)
        {
            HuntingExperience = ratings.HuntingExperience;
            AccomodationAndHospitality = ratings.AccommodationAndHospitality;
            HuntersAndStaff = ratings.Staff;
            GameQuality = ratings.Game;
            ValueForMoney = ratings.ValueForMoney;
            Ratings = ratings;
        }

        public double HuntingExperience
        {
            get => _huntingExperience;
            private set => SetProperty(ref _huntingExperience, value);
        }

        public double AccomodationAndHospitality
        {
            get => _accomodationAndHospitality;
            private set => SetProperty(ref _accomodationAndHospitality, value);
        }

        public double HuntersAndStaff
        {
            get => _huntersAndStaff;
            private set => SetProperty(ref _huntersAndStaff, value);
        }

        public double GameQuality
        {
            get => _gameQuality;
            private set => SetProperty(ref _gameQuality, value);
        }

        public double ValueForMoney
        {
            get => _valueForMoney;
            private set => SetProperty(ref _valueForMoney, value);
        }

        internal GetOutfitterRatingResponse Ratings { get; private set; }
    }
}
