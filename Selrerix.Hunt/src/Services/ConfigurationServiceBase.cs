/*
 * Abstract configuration base that adds the API root, Facebook and Google client settings, the log
 * folder path and an extended web logging flag, all for subclasses to supply.
 */
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services;

public abstract class ConfigurationServiceBase : GeneralConfigurationServiceBase, IConfigurationService
{
    public abstract string ApiRoot { get; }

    public abstract string FacebookClientId { get; }

    public abstract string FacebookClientRedirect { get; }

    public abstract string GoogleClientId { get; }

    public abstract string GoogleClientRedirect { get; }

    public abstract string LogsFolderPath { get; }

    public abstract bool ExtendedWebLogging { get; }
}
