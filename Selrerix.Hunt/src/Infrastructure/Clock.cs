using System;

namespace Selrerix.Hunt.Infrastructure
{
	/// <summary>
	/// The system clock.
	/// </summary>
	public static class Clock
	{
		/// <summary>
		/// Always UTC.
		/// </summary>
		public static DateTime Now() => DateTime.UtcNow;

		public static DateTime Today() => DateTime.UtcNow.Date;
	}
}
