/*
 * Basic territory reference by id and name.
 */
namespace Selrerix.Hunt.Dto.Territories
{
    public class TerritoryItemDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
