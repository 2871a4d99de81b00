/*
 * Parameters for a pincode view: a type, an email and optional hunter registration info.
 */
namespace Selrerix.Hunt.Models
{
	public class PincodeViewRequest
	{
		public PincodeViewRequest()
		{
		}

		public PincodeViewRequest(PincodeViewType type, string email)
		{
			Type = type;
			Email = email;
		}

		/// <summary>
		/// Email is copied from info at construction, so info must not be null and later changes to
		/// info.Email are not seen.
		/// </summary>
		public PincodeViewRequest(PincodeViewType type, HunterRegistrationInfo info)
		{
			Type = type;
			Email = info.Email;
			HunterRegistrationInfo = info;
		}

		public PincodeViewType Type { get; set; }

		public string Email { get; set; }

		public HunterRegistrationInfo HunterRegistrationInfo { get; set; }
	}
}
