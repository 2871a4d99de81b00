/*
 * Five flows that end on a success view, such as registrations and password changes.
 */
namespace Selrerix.Hunt.Models
{
    public enum SuccessViewType
    {
        HunterRegistration,
        OutfitterRegistration,
        ResetPassword,
        ChangePassword,
        ChangeEmail
    }
}
