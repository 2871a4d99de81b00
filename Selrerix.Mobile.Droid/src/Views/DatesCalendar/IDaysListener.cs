/*
 * Callback that receives a single picked day.
 */
using System;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar;

public interface IDaysListener
{
    void OnDayPick(DateTime day);
}
