/*
 * Lists leads page by page, filtered by a text query, for the user named through Extend. Each lead
 * is a UserDto extended with an id, an email and lists of chats, bookings and vouchers. Chats and
 * bookings carry optional hunt and hunter ids next to their own ids.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Vouchers;
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Hunters.Outfitter;

public class GetLeadsRequest : IPagedRequest, ISelrerixRequest<GetLeadsResponse>
{
    public void Extend(string userName)
    {
        UserName = userName;
    }

    public string UserName {get;private set;}

    public string Query { get; set; }

    public int? PageIndex { get; set; }

    public int? PageSize { get; set; }
}

public class GetLeadsResponse : PagedResponse<GetLeadsResponse.LeadItemDto>, ISelrerixResponse
{
    public class LeadItemDto : UserDto
    {
        public int Id {get;set;}

        public string Email { get; set; }

        public IList<LeadChatDto> Chats {get;set;}

        public IList<LeadBookingDto> ActualBookings {get;set;}

        public IList<LeadVoucherDto> ActualVouchers {get;set;}
    }

    public class LeadChatDto
    {
        public int Id {get;set;}

        public string Title {get;set;}

        public int? HuntId { get; set; }

        public string HuntName { get; set; }

        public int? HunterId { get; set; }
        
        /// <summary>
        /// Not nullable, so every chat entry carries a last message date.
        /// </summary>
        public DateTime LastMessageDate {get;set;}
    }

    public class LeadBookingDto
    {
        public int Id {get;set;}

        public string PublicId {get;set;}
        
        public DateTime CreatedOn { get; set; }

        public int? HuntId { get; set; }

        public string HuntName { get; set; }

        public int? HunterId { get; set; }
    }

    public class LeadVoucherDto : VoucherDto
    {
        /// <summary>
        /// Adds an optional hunter id and an optional last reminder date to the VoucherDto fields.
        /// </summary>
        public int? HunterId { get; set; }
        
        public DateTime? LastReminderByOutfitterDate {get;set;}
    }
}
