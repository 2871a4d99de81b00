/*
 * Lists email delivery records for an address. Each record holds the template, subsystem, delivery
 * state and reason as strings, optional process and delivery times, and open and click counts that
 * are zero unless set.
 */
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.SendGrid;

public class GetEmailDeliveryInfoResponse : ISelrerixResponse
{
    public IList<EmailDeliveryInfoDto> Emails { get; set; }

    public class EmailDeliveryInfoDto
    {
        public string Template { get; set; }
        public string Subsystem { get; set; }
        public string DeliveryState { get; set; }
        public string Reason { get; set; }
        public DateTime? ProcessTime { get; set; }
        public DateTime? DeliveryTime { get; set; }
        public int OpenCount { get; set; }
        public int ClickCount { get; set; }
    }
}
