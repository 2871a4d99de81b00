/*
 * Names eleven editable calendar event fields, from Title to Notes.
 */
namespace Selrerix.Hunt.Models;

public enum CalendarEventEditFieldType
{
    Title,
    Hunt,
    StartDate,
    EndDate,
    NumberOfGuests,
    ContactName,
    ContactCellNumber,
    Currency,
    DepositPaid,
    AmountOutstanding,
    Notes
}
