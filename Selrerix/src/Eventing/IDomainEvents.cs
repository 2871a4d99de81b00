using Selrerix.Domain;

namespace Selrerix.Eventing;

/// <summary>
/// Event broadcast helper
/// </summary>
public interface IDomainEvents
{
    /// <summary>
    /// Broadcast domain event to any listeners
    /// </summary>
    void Raise<TDomainEvent>(TDomainEvent domainEvent) where TDomainEvent : class, IDomainEvent;
}
