/*
 * Identifiable value object marked as removed by a flag plus time and remover; once set, the mark
 * can be overwritten but not cleared.
 */
using System;

namespace Selrerix.Domain
{
    public abstract class SoftRemovableIdentifiableValueObject<T>:IdentifiableValueObject<T>, ISoftRemovable where T : ValueObject<T>
    {
        public bool IsRemoved { get; private set; }
        public DateTime? RemoveDate { get; private set; }
        public string RemovedBy { get; private set; }

        public virtual void MarkAsRemoved(DateTime removeDate, string removedBy)
        {
            IsRemoved = true;
            RemoveDate = removeDate;
            RemovedBy = removedBy;
        }
    }
}
