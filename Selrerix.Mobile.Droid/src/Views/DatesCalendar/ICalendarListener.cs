/*
 * Callback that receives a picked date range; either end may be null.
 */
using System;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar;

public interface ICalendarListener
{
    void OnDatesPick(DateTime? startDay, DateTime? endDay);
}
