/*
 * Pairs a catalog menu title with one catalogue feature type value.
 */
namespace Selrerix.Hunt.Dto.Catalogs
{
    public class CatalogMenuItemDto
    {
        public string Title { get; set; }

        public CatalogueFeatureType Feature { get; set; }
    }
}
