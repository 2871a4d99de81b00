/*
 * Lists device platforms; Unknown comes first, so it is the default value.
 */
namespace Selrerix.Mobile.Infrastructure;

public enum PlatformType
{
    Unknown,
    Ios,
    Android
}
