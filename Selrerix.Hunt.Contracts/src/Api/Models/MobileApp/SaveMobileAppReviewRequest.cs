/*
 * Request body carrying the MobileAppReviewDecision to save, marked with the DataAnnotations
 * Required attribute.
 */
using System.ComponentModel.DataAnnotations;
using Selrerix.Hunt.Domain.MobileApp;

namespace Selrerix.Hunt.Api.Models.MobileApp
{
    public class SaveMobileAppReviewRequest
    {
        [Required]
        public MobileAppReviewDecision Decision { get; set; }
    }
}
