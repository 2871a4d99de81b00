/*
 * Lists how a day cell sits in a picked range: unselected, a lone day, the range's start or end,
 * or a day inside it.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Math = System.Math;
using View = Android.Views.View;

namespace Selrerix.Mobile.Droid.Views.DatesCalendar;

public enum DaySelectionState
{
    None,
    SinglePoint,
    StartPoint,
    MiddlePoint,
    EndPoint
}
