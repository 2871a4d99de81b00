using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services;

/// <summary>
/// The app's secure storage (tokens, feedback token, Apple sign-in names); Store and Read come
/// from the base interface, and SecureStorageService implements both.
/// </summary>
public interface ISecureStorageService : ISecureStorageServiceBase
{
}
