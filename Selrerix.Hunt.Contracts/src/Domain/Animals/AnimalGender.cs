/*
 * Genders numbered 1 to 3, so the default 0 matches none.
 */
namespace Selrerix.Hunt.Domain.Animals;

public enum AnimalGender
{
    Male = 1,
    Female = 2,
    Young = 3
}
