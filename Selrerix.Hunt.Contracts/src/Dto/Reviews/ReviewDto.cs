/*
 * Carries one review for display: headline, liked and disliked text, and an overall rating.
 * Per-category Rating, recommendation and quality tags are nullable, so each is null when not
 * given. Customer and outfitter are both UserDto, with a flag for hiding the customer's personal
 * details. It also holds the outfitter's reply with its CommentState, trophy photos, videos, an
 * optional date, and flags for verified and external reviews.
 */
namespace Selrerix.Hunt.Dto.Reviews
{
    using System;
    using System.Collections.Generic;
    using Selrerix.Hunt.Domain.Review;
    using Selrerix.Hunt.Dto.Videos;

    public class ReviewDto
    {
        public string PublicId { get; set; }
        public double TotalRating { get; set; }
        public string ReviewHeadline { get; set; }
        public string WhatILiked { get; set; }
        public string WhatIDidntLike { get; set; }
        public QualityTags? OutfitterTags { get; set; }
        public Likelihood? WillRecommendToFriend { get; set; }
        public Rating? HuntingExperience { get; set; }
        public Rating? AccommodationAndHospitality { get; set; }
        public Rating? Staff { get; set; }
        public Rating? Game { get; set; }
        public Rating? ValueForMoney { get; set; }
        public bool HideMyPersonalDetails { get; set; }
        public UserDto Customer { get; set; }
        public string Country { get; set; }
        public UserDto Outfitter { get; set; }
        public string OutfitterComment { get; set; }
        public CommentState OutfitterCommentState { get; set; }
        public string HuntName { get; set; }
        public IList<ImageV2Dto> TrophyPhotos { get; set; }
        public IList<VideoDto> Videos { get; set; }
        public bool IsVerifiedReview { get; set; }
        public DateTime? ReviewDate { get; set; }
        public bool IsExternal { get; set; }
    }
}
