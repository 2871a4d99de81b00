/*
 * WorldRegion is zero, so an unset destination type reads WorldRegion.
 */
namespace Selrerix.Hunt.Domain.Destinations;

public enum DestinationType
{
    WorldRegion = 0,
    Country = 1,
    CountryRegion = 2
}
