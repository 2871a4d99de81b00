namespace Selrerix.Services;

/// <summary>
/// Marker of services that belong to the infrastructure layer.
/// </summary>
public interface IInfrastructureService
{
}
