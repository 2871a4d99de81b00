/*
 * Holds an accommodation's id and name.
 */
namespace Selrerix.Hunt.Dto.Accommodations;

public class AccommodationItemDto
{
    public int Id { get; set; }
    public string Name { get; set; }
}
