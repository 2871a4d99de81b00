/*
 * Catalog banner: slug, image URL, title, description, synonyms and hunt count, plus a nullable
 * lowest price that keeps "no price" distinct from 0.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Dto.Catalogs
{
    public class BannerDto
    {
        public string Slug { get; set; }

        public string BannerUrl { get; set; }
        
        public int HuntsCount { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public List<string> Synonyms { get; set; }

        public Currency? Currency { get; set; }

        public decimal? MinPrice { get; set; }
    }
}
