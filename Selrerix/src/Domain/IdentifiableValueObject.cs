/*
 * Gives value objects an integer Id that only this class can set.
 */
namespace Selrerix.Domain;

public abstract class IdentifiableValueObject<T> : ValueObject<T> where T : ValueObject<T>
{
    public int Id { get; private set; }
}
