/*
 * Flat API model of one review: reviewer details, rating, headline, liked and disliked text,
 * outfitter tags, the outfitter's name, photo and comment, and attached photos as ImageModel
 * entries.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Api.Models.Reviews;

public class Review
{
    public int Id { get; set; }
    
    public bool IsVerifiedReview { get; set; }
    
    /// <summary>
    /// Nullable, so a review can carry no date at all.
    /// </summary>
    public DateTime? ReviewDate { get; set; }
    
    public string ReviewerName { get; set; }
    public string ReviewerLocation { get; set; }
    public string ReviewerPhotoUrl { get; set; }
    
    /// <summary>
    /// The rating travels as text, not as a number.
    /// </summary>
    public string Rating { get; set; }
    
    public string ReviewHeadline { get; set; }
    public string WhatILiked { get; set; }
    public string WhatIDidntLike { get; set; }
    
    public IList<string> OutfitterTags { get; set; }
    
    public string OutfitterName { get; set; }
    public string OutfitterPhotoUrl { get; set; }
    
    public string OutfitterComment { get; set; }
    
    public IList<ImageModel> Photos { get; set; }
}
