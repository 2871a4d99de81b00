/*
 * Stored subscription row holding the tags as a JSON array string and the image URL as plain text.
 */
using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class SubscriptionUnit : DataUnit
    {
        public string Tags { get; set; }

        public string ImageUrl { get; set; }
    }
}
