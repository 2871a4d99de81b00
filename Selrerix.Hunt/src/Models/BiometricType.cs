/*
 * Biometric method kinds, with Unknown as the default zero value.
 */
namespace Selrerix.Hunt.Models
{
    public enum BiometricType
    {
        Unknown,
        Fingerprint,
        Face
    }
}
