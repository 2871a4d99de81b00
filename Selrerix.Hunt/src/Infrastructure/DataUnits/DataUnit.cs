/*
 * Base for the row classes here, giving each an int Id marked as primary key.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public abstract class DataUnit
    {
        [PrimaryKey]
        public int Id { get; set; }
    }
}
