/*
 * Counts down to the next time the local clock reaches a fixed hour and minute, and checks once a
 * second. Start works out the end time with CalculateNext, stops any earlier timer and sets the
 * running flag. Each Elapsed tick raises CountdownUpdate with the time left. Once the end time has
 * passed, the tick disposes the timer, clears the flag and raises CountdownEnded. The timer raises
 * its events on thread-pool threads, so handlers run off the caller's thread.
 */
using System;
using System.Timers;

namespace BeldaNex.Utilities.Timers
{
	internal class DailyCountdown : ICountdown
	{
		private DateTime endTime;
		private Timer timer;
		private int minutes;
		private int hour;
		private CoundownUpdateHandler _update;
		private CountdownEndedHandler _end;
		bool isRunning = false;
		TimeSpan currentSpan;
		TimeSpan timeRemaining;
		string identifier;

		public DailyCountdown(int hourOfDay, int minutesOfHour)
		{
			hour = hourOfDay;
			minutes = minutesOfHour;
			Guid g = Guid.NewGuid();
			// Without a given identifier, a new Guid's hash code in lowercase hex is used, so a
			// hash of 0x1a2b3c4d gives "1a2b3c4d".
			identifier = g.GetHashCode().ToString("x");
		}

		public DailyCountdown(int hourOfDay, int minutesOfHour, string identifier)
		{
			hour = hourOfDay;
			minutes = minutesOfHour;
			this.identifier = identifier;
		}

		#region ICountdown Member

		public event CoundownUpdateHandler CountdownUpdate
		{
			add
			{
				_update += value;
			}
			remove
			{
				_update -= value;
			}

		}

		public event CountdownEndedHandler CountdownEnded
		{
			add
			{
				_end += value;
			}
			remove
			{
				_end -= value;
			}

		}

		bool ICountdown.IsRunning
		{
			get { return isRunning; }
		}

		TimeSpan ICountdown.CurrentTime
		{
			get
			{
				return currentSpan;
			}
			set
			{
				if (!isRunning)
					currentSpan = value;
			}
		}

		DateTime ICountdown.EndingTime
		{
			get { return endTime; }
		}

		TimeSpan ICountdown.RemainingTime
		{
			get { return timeRemaining; }
		}

		string ICountdown.Identifier
		{
			get { return identifier; }
		}

		void ICountdown.Start()
		{
			// The end time is computed once per Start from the local clock.
			endTime = CalculateNext();
			// A timer still running from an earlier Start is stopped first.
			((ICountdown)this).Stop();
			// A 1000 ms interval means the time left is refreshed about once a second, and the end
			// can be noticed up to about a second late.
			timer = new Timer(1000);
			timer.Elapsed += new ElapsedEventHandler(TimerElapsed);
			isRunning = true;
			timer.Start();
		}

		void ICountdown.Stop()
		{
			if (timer != null)
			{
				timer.Stop();
				timer.Dispose();
			}
			isRunning = false;
		}

		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			DateTime current = DateTime.Now;
			if (endTime > current)
			{
				timeRemaining = endTime.Subtract(current);
				if (this._update != null)
					this._update(this, new CountdownUpdateEventArgs(timeRemaining, identifier));
			}
			else
			{
				// The countdown does not repeat: Start must be called again to count toward the
				// next day.
				timer.Stop();
				timer.Dispose();
				isRunning = false;
				if (this._end != null)
					this._end(this, new CountdownEndedEventArgs(identifier));
			}
		}

		#endregion

		private DateTime CalculateNext()
		{
			DateTime ending;
			DateTime now = DateTime.Now;
			// Seconds are ignored. Once the target hour and minute have been reached today, the
			// target moves to tomorrow. With hour 14 and minutes 30, at 14:30:05 the end is
			// tomorrow at 14:30, while at 14:29:59 it is today at 14:30.
			if (now.Hour > hour || (now.Hour == hour && now.Minute >= minutes))
			{
				ending = now.AddDays(1D).Date;
				ending = ending.AddHours(hour);
				ending = ending.AddMinutes(minutes);
			}
			else
			{
				ending = now.Date;
				ending = ending.AddHours(hour);
				ending = ending.AddMinutes(minutes);
			}
			return ending;
		}
	}
}
