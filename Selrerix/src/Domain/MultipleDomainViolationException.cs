/*
 * Collects several domain error messages into one exception; its base message joins them with
 * newlines.
 */
using System;
using System.Collections.Generic;

namespace Selrerix.Domain
{
    /// <summary>Thrown when multiple domain violation exception occurred. Consists of all messages</summary>
    public class MultipleDomainViolationException : Exception
    {
        public IList<string> Messages { get; private set; }
        public IDictionary<string, object> Extensions { get; }

        public MultipleDomainViolationException(ICollection<string> messages) : this(messages, null)
        {
        }

        public MultipleDomainViolationException(ICollection<string> messages, IDictionary<string, object> extensions) : 
            base(string.Format("Multiple errors occurred: {0}", string.Join(Environment.NewLine, messages)))
        {
            // Copied into a new list, so later changes to the caller's collection do not show
            // here.
            Messages = new List<string>(messages);

            // Never null, so callers can add to or read it without a check.
            Extensions = extensions ?? new Dictionary<string, object>();
        }
    }
}
