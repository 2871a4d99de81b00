namespace Selrerix.Hunt.Services;

/// <summary>
/// Entry point for links opened into the app.
/// </summary>
public interface IAppLinkService
{
    /// <summary>
    /// Handle url received to the app, returns true of url was handled in the service
    /// </summary>
    /// <param name="url">URL to process</param>
    /// <returns>True if the url was handled by the service</returns>
    bool HandleAppLink(string url);
}
