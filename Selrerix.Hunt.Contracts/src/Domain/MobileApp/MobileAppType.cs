/*
 * Ios is 0 and Android is 1 by implicit numbering.
 */
namespace Selrerix.Hunt.Domain.MobileApp;

public enum MobileAppType
{
    Ios,
    Android
}
