/*
 * Abstract base for biometric services: subclasses provide availability, type, name, scanning and
 * credential storage, while the base creates their shared logger.
 */
using Selrerix.Hunt.Models;
using Microsoft.Extensions.Logging;

namespace Selrerix.Hunt.Services;

public abstract class BiometricsServiceBase : IBiometricsService
{
    public abstract bool Available { get; }
    public abstract BiometricType? BiometricType { get; }
    public abstract string BiometricName { get; }
        
    public BiometricsServiceBase(ILoggerFactory loggerFactory)
    {
        // GetType() returns the concrete subclass, so the log category is the derived class name.
        Logger = loggerFactory.CreateLogger(GetType().Name);
    }

    public abstract Task<bool> Scan(string title, string message = null, string cancel = null);

    public abstract Task<bool> SaveCredentials(string email, string password);

    public abstract Task<Tuple<bool, string, string>> GetCredentials();

    public abstract bool CredentialsExists();

    public abstract bool RemoveCredentials();

    protected ILogger Logger { get; }
}
