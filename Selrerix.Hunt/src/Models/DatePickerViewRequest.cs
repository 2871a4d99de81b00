/*
 * Immutable parameters for a date range picker: a title, the current From/To selection and
 * optional lower and upper bounds.
 */
namespace Selrerix.Hunt.Models;

public class DatePickerViewRequest
{
    public DatePickerViewRequest(string title, DateTime? from, DateTime? to, DateTime? minValue, DateTime? maxValue)
    {
        Title = title;
        From = from;
        To = to;
        MinValue = minValue;
        MaxValue = maxValue;
    }

    /// <summary>
    /// Leaves MinValue and MaxValue null.
    /// </summary>
    public DatePickerViewRequest(string title, DateTime? from, DateTime? to)
        : this(title, from, to, null, null)
    {
    }

    public string Title { get; }

    public DateTime? From { get; }

    public DateTime? To { get; }

    public DateTime? MinValue { get; }

    public DateTime? MaxValue { get; }
}
