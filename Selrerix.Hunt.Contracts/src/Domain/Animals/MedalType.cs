namespace Selrerix.Hunt.Domain.Animals;

/// <summary>
/// The values are also exposed to the public API, so renumbering breaks clients.
/// </summary>
public enum MedalType
{
    UpToBronze = 1, // DO NOT CHANGE: public enum goes to PublicApi
    Bronze = 2, // DO NOT CHANGE: public enum goes to PublicApi
    Silver = 3, // DO NOT CHANGE: public enum goes to PublicApi
    Gold = 4, // DO NOT CHANGE: public enum goes to PublicApi
    OverGold = 5 // DO NOT CHANGE: public enum goes to PublicApi
}
