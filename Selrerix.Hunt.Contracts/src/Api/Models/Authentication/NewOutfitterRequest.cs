/*
 * Details of a new outfitter, validated by DataAnnotations: CompanyName up to 100 characters,
 * Email up to 200, ContactPerson required. WebSite and Comment may be null, and TimezoneOffset
 * defaults to 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class NewOutfitterRequest
{
    [Required]
    [StringLength(100, ErrorMessage = "The {0} cannot be longer than {1} characters.")]
    public string CompanyName { get; set; }

    [Required]
    [StringLength(200, ErrorMessage = "The {0} cannot be longer than {1} characters.")]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }

    [Required] public string ContactPerson { get; set; }

    public string WebSite { get; set; }

    public string Comment { get; set; }

    public int TimezoneOffset { get; set; }
}
