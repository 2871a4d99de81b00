namespace Selrerix.Hunt.Droid.Converters;

/// <summary>
/// The home header images in the order of HomeViewModel.HeaderImageIndex (0 to 6).
/// </summary>
public enum HuntSellType
{
    Panthera,
    BigGame,
    Gobbling,
    Trophy,
    Fair,
    Package,
    All
}
