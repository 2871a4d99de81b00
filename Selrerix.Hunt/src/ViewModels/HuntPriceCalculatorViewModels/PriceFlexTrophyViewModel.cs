/*
 * Calculator row for a trophy species whose count the user can change with plus and minus commands
 * between MinQuota and MaxQuota. Each accepted change asks the parent calculator to recalculate,
 * and after every step the enabled flags are raised again so the buttons update.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public class PriceFlexTrophyViewModel : PriceSpeciesViewModel
    {
        public PriceFlexTrophyViewModel(SpeciesDetails animal,
                                        Currency currency,
                                        Currency originalCurrency,
                                        HuntPriceCalculatorViewModel calculator)
            : base(animal, calculator, PricePartType.FlexTrophy)
        {
            Currency = currency;
            OriginalCurrency = originalCurrency;
            IncreaseCountCommand = new MvxCommand(IncreaseCount);
            DecreaseCountCommand = new MvxCommand(DecreaseCount);
        }

        public Currency Currency { get; }

        public Currency OriginalCurrency { get; }

        public bool IncreaseCountEnabled
        {
            // For example, with MaxQuota 3 and Count 3 this is false.
            get => Details.MaxQuota > Count;
        }

        /// <summary>
        /// Recalculation only runs when the base setter accepted the value, so a step past the
        /// quota range triggers nothing. Hiding rather than overriding means only writes through
        /// this type recalculate.
        /// </summary>
        public new int Count
        {
            get { return base.Count; }
            set
            {
                var old = base.Count;
                base.Count = value;
                if (old != base.Count)
                    Calculator.TriggerCalculationCommand.Execute();
            }
        }

        public IMvxCommand IncreaseCountCommand { get; private set; }

        private void IncreaseCount()
        {
            // This goes through this class's Count, so the calculator recalculates.
            Count += 1;
            UpdateCommandsState();
        }

        public bool DecreaseCountEnabled
        {
            get => Details.MinQuota < Count;
        }

        public IMvxCommand DecreaseCountCommand { get; private set; }

        private void DecreaseCount()
        {
            Count -= 1;
            UpdateCommandsState();
        }

        /// <summary>
        /// Both flags are computed getters with no setters, so their change notices have to be
        /// raised by hand after each count change.
        /// </summary>
        private void UpdateCommandsState()
        {
            RaisePropertyChanged(nameof(IncreaseCountEnabled));
            RaisePropertyChanged(nameof(DecreaseCountEnabled));
        }
    }
}
