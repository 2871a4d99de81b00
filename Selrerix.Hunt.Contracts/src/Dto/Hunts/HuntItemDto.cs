/*
 * Minimal hunt reference: numeric id and name.
 */
namespace Selrerix.Hunt.Dto.Hunts
{
    public class HuntItemDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
