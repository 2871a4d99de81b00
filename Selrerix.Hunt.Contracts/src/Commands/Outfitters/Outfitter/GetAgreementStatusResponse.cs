/*
 * Two flags: whether the agreement still needs signing, and whether to show the African one.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetAgreementStatusResponse : ISelrerixResponse
{
	public bool NeedsToBeSigned { get; set; }
	public bool ShowAfricanAgreement { get; set; }
}
