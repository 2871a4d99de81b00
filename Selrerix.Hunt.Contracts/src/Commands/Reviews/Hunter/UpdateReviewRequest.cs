/*
 * Carries the edits to one review: text, tags, ratings, photos and the submitted flag. It also
 * holds two values that only Extend can set, the review's public id and the caller's geo location.
 * Most fields are nullable, so they may be absent. HuntingExperience, HideMyPersonalDetails and
 * ShareMyTrophyPhotos are not nullable, so they keep their type's default value unless assigned.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Domain;
using Review = Selrerix.Hunt.Domain.Review;
using Selrerix.Hunt.Dto;
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Reviews.Hunter;

public class UpdateReviewRequest : ISelrerixRequest<VoidResponse>
{
    public string ReviewPublicId { get; private set; }
    public GeoInformation UserLocation { get; private set; }

    public bool? Submitted { get; set; }
    public string ReviewHeadline { get; set; }
    public string WhatILiked { get; set; }
    public string WhatIDidntLike { get; set; }
    public Review.QualityTags? OutfitterTags { get; set; }
    public Review.Likelihood? WillRecommendToFriend { get; set; }
    public Review.Rating HuntingExperience { get; set; }
    public Review.Rating? AccommodationAndHospitality { get; set; }
    public Review.Rating? Staff { get; set; }
    public Review.Rating? Game { get; set; }
    public Review.Rating? ValueForMoney { get; set; }
    public bool HideMyPersonalDetails { get; set; }
    public ImageV2Dto HunterPhoto { get; set; }
    public string Country { get; set; }
    public IList<ImageV2Dto> TrophyPhotos { get; set; }

    public Domain.Review.Rating? SelrerixExperience { get; set; }
    public string SelrerixSuggestions { get; set; }
    public bool ShareMyTrophyPhotos { get; set; }

    /// <summary>
    /// Call this before passing the request on; until it runs, ReviewPublicId and UserLocation are
    /// null.
    /// </summary>
    public void Extend(string reviewPublicId, GeoInformation userLocation)
    {
        ReviewPublicId = reviewPublicId;
        UserLocation = userLocation;
    }
}
