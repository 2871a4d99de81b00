using System.Collections.Generic;
using Selrerix.Domain;

namespace Selrerix.DataAccess;

/// <summary>
/// EF DbContext abstraction
/// </summary>
/// <typeparam name="TAggregateRoot">Aggregate root type</typeparam>
public interface IRepository<TAggregateRoot> : IRepository where TAggregateRoot : AggregateRoot
{
    /// <summary>
    /// Save all tracked changes to EF DbContext
    /// </summary>
    int SaveChanges();

    /// <summary>
    /// Save aggregate root to EF DbContext
    /// </summary>
    void Save(TAggregateRoot aggregateRoot);

    /// <summary>
    /// Save aggregate roots to EF DbContext
    /// </summary>
    void Save(IList<TAggregateRoot> aggregateRoots);

    /// <summary>
    /// Remove aggregate root from EF DbContext
    /// </summary>
    void Remove(TAggregateRoot aggregateRoot);

    /// <summary>
    /// Remove aggregate roots from EF DbContext
    /// </summary>
    void Remove(IList<TAggregateRoot> aggregateRoots);

    /// <summary>
    /// Perform soft remove of the aggregate root
    /// </summary>
    /// <param name="aggregateRoot">Aggregate root to be soft removed</param>
    /// <param name="removedBy">User name that performs deletion</param>
    void SoftRemove<TSoftRemovableAggregateRoot>(TSoftRemovableAggregateRoot aggregateRoot, string removedBy)
        where TSoftRemovableAggregateRoot : SoftRemovableAggregateRoot, TAggregateRoot;

    /// <summary>
    /// Perform soft remove of the aggregate roots
    /// </summary>
    /// <param name="aggregateRoots">Aggregate roots to be soft removed</param>
    /// <param name="removedBy">User name that performs deletion</param>
    void SoftRemove<TSoftRemovableAggregateRoot>(IList<TSoftRemovableAggregateRoot> aggregateRoots, string removedBy)
        where TSoftRemovableAggregateRoot : SoftRemovableAggregateRoot, TAggregateRoot;
}
