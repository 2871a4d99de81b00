/*
 * Lists hunter reviews page by page, filtered by a text query and optionally by one hunter id.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.HunterReviews;
using System;

namespace Selrerix.Hunt.Commands.HunterReviews.Support;

public class GetHunterReviewsRequest : ISelrerixRequest<GetHunterReviewsResponse>, IPagedRequest
{
    public int? PageIndex { get; set; }

    public int? PageSize { get; set; }

    public string Query { get; set; }

    public int? HunterId { get; set; }
}

public class GetHunterReviewsResponse : PagedResponse<GetHunterReviewsResponse.HunterReviewDto>, ISelrerixResponse
{
    /// <summary>
    /// The base needs its qualified name because, inside GetHunterReviewsResponse, the plain name
    /// would mean this nested class itself; the subclass adds hunter, outfitter, booking and
    /// creation data.
    /// </summary>
    public class HunterReviewDto : Dto.HunterReviews.HunterReviewDto
    {
        public int HunterId { get; set; }

        public UserDto Hunter { get; set; }

        public int OutfitterId { get; set; }

        public UserDto Outfitter { get; set; }

        public string BookingPublicId { get; set; }

        public DateTime CreationDate { get; set; }

        public string CreatedBy { get; set; }
    }
}
