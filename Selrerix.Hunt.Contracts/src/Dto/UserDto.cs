/*
 * Public user profile: display name, first and last name, and photo URL.
 */
namespace Selrerix.Hunt.Dto
{
    public class UserDto
    {
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhotoUrl { get; set; }
    }
}
