/*
 * Stored voucher row holding the whole voucher as JSON text, keyed by an auto-increment Id
 * redeclared over the base one.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class VoucherUnit : DataUnit
    {
        public string Voucher { get; set; }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}
