/*
 * Describes an account: email, whether a password is set, role names, a NewUIMode with an optional
 * expiry, and a Guid id. Hunter and outfitter details are held in separate nested records.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain;

namespace Selrerix.Hunt.Commands.Security.User;

public class GetAccountResponse : ISelrerixResponse
{
    public HunterDto? Hunter { get; set; }
    public OutfitterDto Outfitter { get; set; }

    public string Email { get; set; }
    public bool HasPassword { get; set; }
    public IList<string> Roles { get; set; }
    public NewUIMode NewUIMode { get; set; }
    public DateTime? NewUIExpiresOn { get; set; }
    /// <summary>
    /// This Guid is not nullable, so it reads as Guid.Empty when unset.
    /// </summary>
    public Guid ShopifyId { get; set; }

    /// <summary>
    /// These flat fields are marked Obsolete, so code that uses them gets compiler warnings. Their
    /// data also appears in the nested records, for example Phone beside PhoneNumber and PhotoUrl
    /// beside PhotoThumbnailUrl.
    /// </summary>
    [Obsolete("15-01-2025")] public int? OutfitterId { get; set; }
    [Obsolete("15-01-2025")] public int? HunterId { get; set; }
    [Obsolete("15-01-2025")] public string? CompanyName { get; set; }
    [Obsolete("15-01-2025")] public string? PhotoUrl { get; set; }
    [Obsolete("15-01-2025")] public string? FirstName { get; set; }
    [Obsolete("15-01-2025")] public string? LastName { get; set; }
    [Obsolete("15-01-2025")] public string? Phone { get; set; }
    [Obsolete("15-01-2025")] public bool? IsLocalMarketingEnabled { get; set; }
    [Obsolete("15-01-2025")] public Guid? ChatLeadsNotificationId { get; set; }

    /// <summary>
    /// Hunter profile; Id is a plain int, so it is zero unless assigned.
    /// </summary>
    public class HunterDto
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhotoThumbnailUrl { get; set; }
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// Outfitter profile; the marketing flag and notification Guid are nullable, so they may be
    /// absent.
    /// </summary>
    public class OutfitterDto
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
        public string PhotoThumbnailUrl { get; set; }
        public string PhoneNumber { get; set; }
        public bool? IsLocalMarketingEnabled { get; set; }
        public Guid? ChatLeadsNotificationId { get; set; }
    }
}
