/*
 * Agreement signing request. The company, postal address and the signer's first and last names
 * come from input, while the user name and GeoInformation are set together, and only, by Extend.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class SignAgreementRequest : ISelrerixRequest<VoidResponse>
{
	public string UserName { get; private set; } = null!;
	public GeoInformation GeoInformation { get; private set; } = null!;
	public string CompanyName { get; set; } = null!;
	public string PostalAddress { get; set; } = null!;
	public string FirstName { get; set; } = null!;
	public string LastName { get; set; } = null!;

	public void Extend(string userName, GeoInformation geoInformation)
	{
		UserName = userName;
		GeoInformation = geoInformation;
	}
}
