/*
 * Turns raw hunt flags into which stickers to show: a cancellation hunt hides the premium sticker
 * and all three discount stickers, while the meat and season stickers pass through unchanged.
 */
namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class HuntStickersViewModel
    {
        public HuntStickersViewModel(bool premiumHunt, bool meatHunt, bool cancellationHunt,
            bool hasTourPriceDiscount, bool hasDailyRateDiscount, bool hasTrophyFeeDiscount,
            bool isSeasonSpecial)
        {
            // Cancellation wins over premium, so premiumHunt true with cancellationHunt true gives
            // HasPremiumSticker false and HasCancellationSticker true.
            HasPremiumSticker = premiumHunt && !cancellationHunt;
            HasMeatSticker = meatHunt;
            HasCancellationSticker = cancellationHunt;
            HasTourPriceDiscountSticker = hasTourPriceDiscount && !cancellationHunt;
            HasDailyRateDiscountSticker = hasDailyRateDiscount && !cancellationHunt;
            HasTrophyFeeDiscountSticker = hasTrophyFeeDiscount && !cancellationHunt;
            HasSeasonSticker = isSeasonSpecial;
        }

        /// <summary>
        /// Every flag is fixed once the constructor has run, since the setters are private.
        /// </summary>
        public bool HasPremiumSticker { get; private set; }
        public bool HasMeatSticker { get; private set; }
        public bool HasCancellationSticker { get; private set; }
        public bool HasTourPriceDiscountSticker { get; private set; }
        public bool HasDailyRateDiscountSticker { get; private set; }
        public bool HasTrophyFeeDiscountSticker { get; private set; }
        public bool HasSeasonSticker { get; private set; }
    }
}
