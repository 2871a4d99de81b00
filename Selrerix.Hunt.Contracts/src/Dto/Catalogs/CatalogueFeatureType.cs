/*
 * Catalogue feature kinds with explicit values 1 to 9, so 0 names no member. TourTypes alone
 * carries a Display name, which labels it as hunting methods.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Dto.Catalogs
{
    public enum CatalogueFeatureType
    {
        Animals = 1,

        [Display(Name = "Hunting methods")]
        TourTypes = 2,

        GameClassification = 3,

        Countries = 4,
        
        WorldRegions = 5,

        Regions = 6,

        Associations = 7,

        GuidingPreference = 8,

        SpecialOffer = 9,
    }
}
