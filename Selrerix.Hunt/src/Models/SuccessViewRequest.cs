/*
 * Parameters for a success view: its type and an optional registration person name; constructors
 * set either or both.
 */
namespace Selrerix.Hunt.Models
{
	public class SuccessViewRequest
	{
		public SuccessViewRequest()
		{
		}

		public SuccessViewRequest(SuccessViewType type)
		{
			Type = type;
		}

		public SuccessViewRequest(SuccessViewType type, string registrationPersonName)
		{
			Type = type;
			RegistrationPersonName = registrationPersonName;
		}

		public SuccessViewType Type { get; set; }

		public string RegistrationPersonName { get; set; }
	}
}
