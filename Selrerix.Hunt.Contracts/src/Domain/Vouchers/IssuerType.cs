/*
 * Voucher issuer kinds with explicit values 1 to 3, of which Client is marked Obsolete; 0 names no
 * member.
 */
using System;

namespace Selrerix.Hunt.Domain.Vouchers
{
    public enum IssuerType
    {
        TorroTix = 1,
        Outfitter = 2,

        [Obsolete("Keep it for old mobile clients. Don't use in future for other types.")]
        Client = 3,
    }
}
