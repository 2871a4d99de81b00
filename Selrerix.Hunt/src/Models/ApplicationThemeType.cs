/*
 * Theme choices: fixed light or dark, or follow the system.
 */
namespace Selrerix.Hunt.Models
{
    public enum ApplicationThemeType
    {
        Light, 
        Dark,
        System
    }
}
