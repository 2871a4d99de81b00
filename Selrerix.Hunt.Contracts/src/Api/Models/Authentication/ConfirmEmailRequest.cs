using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

/// <summary>
/// Запрос на подтверждение почты.
/// </summary>
public class ConfirmEmailRequest
{
    /// <summary>
    /// Электронная почта.
    /// </summary>
    [Required]
    public string Email { get; set; }

    /// <summary>
    /// Код подтверждения из письма.
    /// </summary>
    [Required]
    public string? Pin { get; set; }
}
