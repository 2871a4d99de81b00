/*
 * Deletes a user. Email comes from the body, while UserName can be set only through Extend.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Users.Support
{
  public class DeleteUserRequest : ISelrerixRequest<VoidResponse>
  {
    public string UserName { get; private set; }
    public string Email { get; set; }

    public void Extend(string userName)
    {
      UserName = userName;
    }
  }
}
