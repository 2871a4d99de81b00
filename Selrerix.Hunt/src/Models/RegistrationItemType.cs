/*
 * Eleven registration form fields, from Email through Country and Login.
 */
namespace Selrerix.Hunt.Models;

public enum RegistrationItemType
{
    Email,
    FirstName,
    LastName,
    CompanyName,
    ContactName,
    Website,
    Comment,
    Password,
    ConfirmPassword,
    Country,
    Login
}
