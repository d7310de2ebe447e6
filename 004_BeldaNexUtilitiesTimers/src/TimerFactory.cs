/*
 * Hands out ICountdown instances so callers never see the internal classes. The TimeSpan and
 * four-int overloads build interval countdowns, and the two- and three-argument int overloads
 * build daily countdowns for a clock time.
 */
using System;

namespace BeldaNex.Utilities.Timers
{
	public static class TimerFactory
	{
		public static ICountdown Create(TimeSpan interval, string identifier)
		{
			return new IntervalCountdown(interval, identifier);
		}

		public static ICountdown Create(int days, int hours, int minutes, int seconds)
		{
			return new IntervalCountdown(days, hours, minutes, seconds);
		}

		public static ICountdown Create(int hourOfDay, int minutesOfHour)
		{
			return new DailyCountdown(hourOfDay, minutesOfHour);
		}

		public static ICountdown Create(int hourOfDay, int minutesOfHour, string identifier)
		{
			return new DailyCountdown(hourOfDay, minutesOfHour, identifier);
		}
	}
}
