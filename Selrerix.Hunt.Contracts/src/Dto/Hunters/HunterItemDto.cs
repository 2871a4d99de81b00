/*
 * Hunter list entry: id, first and last name, photo URL and email.
 */
namespace Selrerix.Hunt.Dto.Hunters
{
    public class HunterItemDto
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PhotoUrl { get; set; }

        public string Email { get; set; }
    }
}
