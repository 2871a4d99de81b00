/*
 * Contract exposing the count of in-flight requests and events for request start and finish.
 */
namespace Selrerix.Mobile.Services;

public interface IWebApiServiceBase
{
    int CurrentRequestsCount { get; }
    
    event EventHandler RequestStarted;
    
    event EventHandler RequestFinished;
}
