namespace Selrerix.Mobile.Services;

/// <summary>
/// Marker for settings services built on SettingsServiceBase; the app's settings interface adds
/// the properties.
/// </summary>
public interface ISettingsServiceBase
{
}
