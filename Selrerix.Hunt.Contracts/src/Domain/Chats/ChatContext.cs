/*
 * Flags; General is zero, so HasFlag(General) is always true.
 */
using System;

namespace Selrerix.Hunt.Domain.Chats;

[Flags]
public enum ChatContext
{
    General = 0b0000,
    Tour = 0b0001,
    Territory = 0b0010,
    Outfitter = 0b0100
}
