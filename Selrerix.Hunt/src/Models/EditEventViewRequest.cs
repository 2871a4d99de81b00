/*
 * Navigation parameters for editing a territory calendar event; the edit kind, event id and start
 * date are all optional.
 */
namespace Selrerix.Hunt.Models;

public class EditEventViewRequest
{
    public int TerritoryId { get; set; }

    public string TerritoryName { get; set; }

    public CalendarEventEditType? CalendarEventEditType { get; set; }

    public int? CalendarEventId { get; set; }

    public DateTime? StartDate { get; set; }
}
