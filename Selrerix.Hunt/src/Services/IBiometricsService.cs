/*
 * Biometrics contract: availability, a nullable type and its name, a scan prompt with optional
 * message and cancel texts, and stored credentials. GetCredentials returns a bool plus two
 * strings.
 */
using System;
using Selrerix.Hunt.Models;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IBiometricsService
{
    bool Available { get; }

    BiometricType? BiometricType { get; }

    string BiometricName { get; }

    Task<bool> Scan(string title, string message = null, string cancel = null);

    Task<bool> SaveCredentials(string email, string password);

    Task<Tuple<bool, string, string>> GetCredentials();

    bool CredentialsExists();

    bool RemoveCredentials();
}
