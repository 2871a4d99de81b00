/*
 * Holds the data that one calendar event row shows: its time span, texts, colour, avatar source,
 * and the flags that decide which icon appears.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Widget;

namespace Selrerix.Mobile.Droid.Views.ScheduleCalendar;

public class CalendarEvent
{
    public int Id { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    public Dictionary<string, string>? Properties { get; set; }

    public string AvatarUrl { get; set; }

    /// <summary>
    /// Invoked with the row's avatar view when AvatarUrl is non-empty.
    /// </summary>
    public Action<ImageView> UpdateAvatar { get; set; }

    public Color Color { get; set; }

    public bool IsExternal { get; set; }

    public bool IsBlock { get; set; }
}
