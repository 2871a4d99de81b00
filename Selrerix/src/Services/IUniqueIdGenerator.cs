using System;
using System.Threading.Tasks;

namespace Selrerix.Services;

/// <summary>
/// User-friendly unique ID generator
/// </summary>
public interface IUniqueIdGenerator : IInfrastructureService
{
    /// <summary>
    /// Generate short unique ID based on specified length and given alphabet that will be unique for the
    /// specified predicate verification
    /// </summary>
    /// <param name="size">ID Length</param>
    /// <param name="title">ID title</param>
    /// <param name="isIdUnique">Predicate used for ID uniqueness verification</param>
    /// <param name="alphabet">Alphabet used for ID generation, default - uppercase letters and digits except O and 0 to minimize chance of confusion</param>
    string GenerateId(int size,
        string title,
        Func<string, bool> isIdUnique,
        string alphabet = "ABCDEFGHIJKLMNPQRSTUVWXYZ123456789");

    /// <summary>
    /// Generate short unique ID based on specified length and given alphabet that will be unique for the
    /// specified predicate verification
    /// </summary>
    /// <param name="size">ID Length</param>
    /// <param name="title">ID title</param>
    /// <param name="isIdUnique">Async predicate used for ID uniqueness verification</param>
    /// <param name="alphabet">Alphabet used for ID generation, default - uppercase letters and digits except O and 0 to minimize chance of confusion</param>
    Task<string> GenerateIdAsync(int size,
        string title,
        Func<string, Task<bool>> isIdUnique,
        string alphabet = "ABCDEFGHIJKLMNPQRSTUVWXYZ123456789");

    /// <summary>
    /// Generate GUID-like random ID to use with GPU and PPU entities
    /// </summary>
    string GeneraidGuidId();
}
