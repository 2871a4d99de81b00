/*
 * A bit-flag set of QMS task states, one bit per state, with None at 0 meaning no state is set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Qms
{
    [Flags]
    public enum QmsTaskState
    {
        None = 0,

        ToDo = 1 << 0,

        OnHold = 1 << 1,

        Done = 1 << 2,

        DonePermanently = 1 << 3,
    }
}
