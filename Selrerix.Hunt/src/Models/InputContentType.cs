/*
 * Eleven kinds of input content, from plain text to city.
 */
namespace Selrerix.Hunt.Models;

public enum InputContentType
{
    Text,
    Name,
    FirstName,
    LastName,
    Email,
    Phone,
    Uri,
    Number,
    Decimal,
    Address,
    City
}
