/*
 * Enumerates seven price part kinds, implicitly numbered from HuntingPeriod = 0 to FlexTrophy = 6,
 * so an unset value reads as HuntingPeriod.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Services;
using Microsoft.Maui.Graphics;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    public enum PricePartType
    {
        HuntingPeriod,
        PackagesCount,
        Accommodation,
        GuestsCount,
        TrophyCategoryHeader,
        FixedTrophy,
        FlexTrophy
    }
}
