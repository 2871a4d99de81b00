/*
 * Parameterless request paired with VoidResponse, carrying no fields of its own.
 */
namespace Selrerix.Hunt.Commands.Jobs;

public class ImproveImagesQualityRequest : ISelrerixRequest<VoidResponse>
{
}
