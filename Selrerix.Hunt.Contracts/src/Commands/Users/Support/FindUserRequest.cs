/*
 * Looks up a user by Email and is answered by FindUserResponse.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Users.Support
{
  public class FindUserRequest : ISelrerixRequest<FindUserResponse>
  {
    public string Email { get; set; }
  }
}
