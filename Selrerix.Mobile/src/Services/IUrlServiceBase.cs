/*
 * Contract exposing one value: the API root URL as a string.
 */
namespace Selrerix.Mobile.Services;

public interface IUrlServiceBase
{
    string ApiRootUrl { get; }
}
