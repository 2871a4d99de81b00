/*
 * Outfitter sign-up data: contact email, company, contact person, website and comment.
 */
namespace Selrerix.Hunt.Models;

public class OutfitterRegistrationInfo
{
    public string Email { get; set; }

    public string CompanyName { get; set; }

    public string ContactPerson { get; set; }

    public string WebSite { get; set; }

    public string Comment { get; set; }
}
