/*
 * Exception that carries only a message and adds no other data.
 */
using System;

namespace Selrerix
{
    public class ForbiddenException : Exception
    {
        public ForbiddenException(string message)
            : base(message) { }
    }
}
