/*
 * Carries a hunting question; all five properties are nullable with no validation attributes, so
 * any of them may be absent.
 */
namespace Selrerix.Hunt.Api.Models.Chats;

/// <summary>
/// Вопрос об охоте.
/// </summary>
public class Question
{
    public string? BookingId { get; set; }
    public int? HuntId { get; set; }
    public int? TerritoryId { get; set; }
    public int? OutfitterId { get; set; }
    public string? Message { get; set; }
}
