namespace Selrerix.Domain;

/// <summary>
/// Async Domain Handle
/// </summary>
public interface IAsyncHandle<in T> where T : IDomainEvent
{
    /// <summary>
    /// Despite the name, this returns void, not a Task.
    /// </summary>
    void Handle(T domainEvent);
}
