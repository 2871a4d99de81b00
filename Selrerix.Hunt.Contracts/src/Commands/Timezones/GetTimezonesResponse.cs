/*
 * Lists timezones as nested TimezoneDto entries, each pairing an Id with a Name.
 */
namespace Selrerix.Hunt.Commands.Timezones;

public class GetTimezonesResponse : ISelrerixResponse
{
  public IList<TimezoneDto> Items { get; set; }

  public class TimezoneDto
  {
    public string Id { get; set; }
    public string Name { get; set; }
  }
}
