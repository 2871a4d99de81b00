/*
 * Four flows a pincode view confirms: login, registration, password reset, email change.
 */
namespace Selrerix.Hunt.Models
{
    public enum PincodeViewType
    {
        ConfirmLogin,
        ConfirmHunterRegistration,
        ConfirmResetPassword,
        ConfirmChangeEmail
    }
}
