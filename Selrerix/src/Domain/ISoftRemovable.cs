using System;

namespace Selrerix.Domain;

/// <summary>
/// Encapsulates soft removal properties
/// </summary>
public interface ISoftRemovable
{
    /// <summary>
    /// IsRemoved, RemoveDate and RemovedBy describe one removal, so MarkAsRemoved should set all
    /// three together.
    /// </summary>
    bool IsRemoved { get; }
    DateTime? RemoveDate { get; }
    string RemovedBy { get; }

    /// <summary>
    /// Mark entity as removed
    /// </summary>
    /// <param name="removeDate">Removal date/time</param>
    /// <param name="removedBy">User name who removed the entity</param>
    void MarkAsRemoved(DateTime removeDate, string removedBy);
}
