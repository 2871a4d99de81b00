/*
 * Extends the base configuration with the API root, Facebook and Google client ids and redirects,
 * a logs folder and a web logging flag.
 */
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services;

public interface IConfigurationService : IGeneralConfigurationServiceBase
{
    string ApiRoot { get; }
    string FacebookClientId { get; }
    string FacebookClientRedirect { get; }
    string GoogleClientId { get; }
    string GoogleClientRedirect { get; }
    string LogsFolderPath { get; }
    bool ExtendedWebLogging { get; }
}
