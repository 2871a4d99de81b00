/*
 * Compact review reference: public id, overall rating and optional date.
 */
namespace Selrerix.Hunt.Dto.Reviews
{
    using System;

    public class ReviewItemDto
    {
        public string PublicId { get; set; }
        public double TotalRating { get; set; }
        public DateTime? ReviewDate { get; set; }
    }
}
