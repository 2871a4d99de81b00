using System;
using System.Collections.Generic;

namespace Selrerix.Domain
{
    /// <summary>Thrown when a domain rule is broken; the message is formatted with the given arguments.</summary>
    public class DomainViolationException : Exception
    {
        public IDictionary<string, object> Extensions { get; }

        public DomainViolationException(string message, params object[] args)
            : base(args == null || args.Length == 0 ? message : string.Format(message, args))
        {
            Extensions = new Dictionary<string, object>();
        }

        public DomainViolationException(string message, IDictionary<string, object> extensions) : base(message)
        {
            Extensions = extensions ?? new Dictionary<string, object>();
        }
    }
}
