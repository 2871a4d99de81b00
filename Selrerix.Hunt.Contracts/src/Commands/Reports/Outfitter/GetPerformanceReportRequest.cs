/*
 * Outfitter performance report over a DateFrom to DateTo range for a user name set by Extend. The
 * response returns total users, bookings and chats, plus per-country and per-hunt user counts as
 * name and count pairs.
 */
using System;
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Reports.Outfitter;

public class GetPerformanceReportRequest : ISelrerixRequest<GetPerformanceReportResponse>
{
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }

    public string UserName { get; private set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

public class GetPerformanceReportResponse : ISelrerixResponse
{
    public int UsersCount { get; set; }
    public int BookingsCount { get; set; }
    public int ChatsCount { get; set; }
    public IList<Counter> CountryUsers { get; set; }
    public IList<Counter> HuntUsers { get; set; }

    public class Counter
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
