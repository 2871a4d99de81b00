namespace Selrerix.Domain;

/// <summary>
/// Domain Handle
/// </summary>
public interface IHandle<in T> where T : IDomainEvent
{
    /// <summary>
    /// Contravariant, so one handler for a base event type also serves derived events.
    /// </summary>
    void Handle(T domainEvent);
}
