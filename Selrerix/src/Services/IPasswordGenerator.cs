/*
 * Generates a password string of the requested length.
 */
namespace Selrerix.Services; 

public interface IPasswordGenerator : IInfrastructureService
{
    string Generate(int length);
}
