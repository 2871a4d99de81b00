/*
 * Simple is zero, the value an unset PriceType field holds.
 */
namespace Selrerix.Hunt.Domain.Animals;

public enum PriceType
{
    Simple = 0,
    Complex = 1
}
