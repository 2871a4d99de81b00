/*
 * Two user roles, with Hunter as the zero default.
 */
namespace Selrerix.Hunt.Models
{
    public enum UserRole
    {
        Hunter,
        Outfitter
    }
}
