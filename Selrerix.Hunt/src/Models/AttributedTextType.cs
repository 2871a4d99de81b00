/*
 * Text styling kinds for attributed text; only Bold exists.
 */
namespace Selrerix.Hunt.Models
{
    public enum AttributedTextType
    {
        Bold
    }
}
