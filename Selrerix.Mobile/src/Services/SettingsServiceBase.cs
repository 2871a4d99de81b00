/*
 * Keeps app settings in MAUI Preferences as strings, keyed by the calling property's name through
 * CallerMemberName, so a property's getter and setter share one key. Typed values pass through
 * Json.NET, with Set<TType> serializing and Get<TType> deserializing. Writing null removes the
 * key. Every Set raises PropertyChanged for that key, even when the stored value did not change.
 */
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Selrerix.Mobile.Services;

public abstract class SettingsServiceBase : ISettingsServiceBase, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual string Get([CallerMemberName] string key = "")
    {
            return Preferences.Default.Get<string>(key, null);
    }

    protected virtual TType Get<TType>([CallerMemberName] string key = "")
    {
        try
        {
            var rawValue = Get(key);
            var value = JsonConvert.DeserializeObject<TType>(rawValue);
            return value;
        }
        catch
        {
            // A missing key yields null text, which Json.NET rejects, so it ends here as default
            // just like text that no longer parses as TType.
            return default(TType);
        }
    }

    protected virtual void Set(string value, [CallerMemberName] string key = "")
    {
        if (value == null)
            Preferences.Default.Remove(key);
        else
            Preferences.Default.Set(key, value);

        RisePropertyChanged(key);
    }

    protected virtual void Set<TType>(TType value, [CallerMemberName] string key = "")
    {
        var serialized = value != null ? JsonConvert.SerializeObject(value) : null;
        Set(serialized, key);
    }

    protected void RisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void RisePropertyChanged<TProperty>()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(typeof(TProperty).Name));
    }
}
