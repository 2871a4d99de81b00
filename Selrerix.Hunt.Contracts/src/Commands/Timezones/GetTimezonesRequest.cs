/*
 * Takes no parameters and asks for timezones as pairs of an id and a name.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Timezones
{
  public class GetTimezonesRequest : ISelrerixRequest<GetTimezonesResponse>
  {
  }
}
