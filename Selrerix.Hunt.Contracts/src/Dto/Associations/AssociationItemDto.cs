/*
 * Holds an association's id and an optional name, abbreviation and logo image.
 */
namespace Selrerix.Hunt.Dto.Associations;

public class AssociationItemDto
{
    public int Id { get; set; }
    public string? Name { get; set; }

    public string? Abbreviation{ get; set; }
    public ImageV2Dto? Logo { get; set; }
}
