/*
 * Stored hunt row holding only the inherited Id and a Name.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class HuntUnit : DataUnit
    {
        public string Name { get; set; }
    }
}
