/*
 * Contact details and photo of the hunter on a booking.
 */
using System;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingHunterDto
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Photo is an image object; the obsolete string PhotoImageUri is not derived from it.
        /// </summary>
        public ImageV2Dto Photo { get; set; }

        #region Obsolete
        [Obsolete("2024-07-12")]
        public string PhotoImageUri { get; set; }
        #endregion
    }
}
