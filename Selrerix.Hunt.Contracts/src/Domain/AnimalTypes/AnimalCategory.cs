/*
 * Two categories numbered 1 and 2; zero matches neither.
 */
namespace Selrerix.Hunt.Domain.AnimalTypes;

public enum AnimalCategory
{
    Animal = 1,
    Bird = 2
}
