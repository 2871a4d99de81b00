/*
 * Tells the registration view the user role and whether email registration applies.
 */
namespace Selrerix.Hunt.Models
{
	public class RegistrationViewRequest
	{
		public UserRole Role { get; set; }

		public bool EmailRegistration { get; set; }
	}
}
