/*
 * Returns testimonials as one unpaged list. Each item joins the customer, the outfitter company
 * name, the review text, one trophy photo URL and any videos.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.Commands.Reviews;

public class GetTestimonialsResponse : ISelrerixResponse
{
    public List<TestimonialDto> Items { get; set; }

    public class TestimonialDto
    {
        public string PublicId { get; set; }
        public UserDto Customer { get; set; }
        public string OutfitterCompanyName { get; set; }
        public string Country { get; set; }
        public string ReviewHeadline { get; set; }
        public string WhatILiked { get; set; }
        public string TrophyPhotoUrl { get; set; }
        public IList<VideoDto> Videos { get; set; }

        /// <summary>
        /// Booking fields are kept apart from the review fields; HuntId is nullable, so an item may
        /// have no hunt id.
        /// </summary>
        public string BookingCountry { get; set; }
        public IList<string> BookingSpecies { get; set; }
        public int? HuntId { get; set; }
    }
}
