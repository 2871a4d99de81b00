/*
 * File response for the agreement PDF that adds no members beyond FileResponse.
 */
namespace Selrerix.Hunt.Commands.Outfitters.Outfitter;

public class GetAgreementPdfResponse : FileResponse, ISelrerixResponse
{
}
