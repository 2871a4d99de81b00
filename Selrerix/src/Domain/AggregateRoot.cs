namespace Selrerix.Domain
{
    /// <summary>
    /// Root entity of an aggregate, identified by its Id.
    /// </summary>
    public class AggregateRoot
    {
        public int Id { get; protected set; }
    }

    /// <summary>
    /// Event raised by the domain and broadcast through IDomainEvents.
    /// </summary>
    public interface IDomainEvent
    {
    }
}
