/*
 * Pairs an email with a token; the parameterless constructor leaves both null.
 */
namespace Selrerix.Hunt.Models
{
	public class PasswordViewRequest
	{
		public PasswordViewRequest()
		{
		}

		public PasswordViewRequest(string email, string token)
		{
			Email = email;
			Token = token;
		}

		public string Email { get; set; }

		public string Token { get; set; }
	}
}
