/*
 * Primary is 1 and Optional is 2; zero matches neither.
 */
namespace Selrerix.Hunt.Domain.Hunts;

public enum HuntAnimalPriority
{
    Primary = 1,
    Optional = 2
}
