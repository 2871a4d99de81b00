/*
 * Short outfitter reference with id, company name and email.
 */
namespace Selrerix.Hunt.Dto.Outfitters
{
    public class OutfitterItemDto
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
    }
}
