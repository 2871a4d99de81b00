/*
 * Minimal destination reference: numeric id and display name.
 */
namespace Selrerix.Hunt.Dto.Destinations
{
    public class DestinationItemDto
    {
        public int Id { get; set; }
        
        public string Name { get; set; }
    }
}
