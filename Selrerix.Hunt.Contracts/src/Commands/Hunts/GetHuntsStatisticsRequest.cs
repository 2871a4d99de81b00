/*
 * Carries no parameters; the request type alone asks for the statistics.
 */
namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntsStatisticsRequest : ISelrerixRequest<GetHuntsStatisticsResponse>
    {
    }
}
