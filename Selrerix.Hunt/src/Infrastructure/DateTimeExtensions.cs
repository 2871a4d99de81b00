/*
 * Formats a timestamp for chat lists: empty for the minimum date, time of day if it falls on
 * today's UTC date, weekday name within seven days, otherwise a short date with a two-digit year.
 */
using System;

namespace Selrerix.Hunt.Infrastructure
{
	public static class DateTimeExtensions
	{
		public static string ToChatString(this DateTime dateTime)
		{
			var today = Clock.Today();
			var date = dateTime.Date;

			if (date == DateTime.MinValue)
				return string.Empty;

			if (today == date)
				return dateTime.ToString("t");

			if (today.Subtract(date).TotalDays <= 7)
				return dateTime.ToString("ddd");

			var year = dateTime.Year.ToString();
			return dateTime.ToString("d").Replace(year, year.Substring(2, 2));
		}
	}
}
