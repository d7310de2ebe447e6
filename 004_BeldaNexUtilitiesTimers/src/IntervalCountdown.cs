/*
 * Counts down a fixed span from each Start and checks once a second. Start sets the end time to
 * now plus CurrentTime, stops any earlier timer and sets the running flag. Each tick raises
 * CountdownUpdate with the time left until the end time passes. It then disposes the timer, clears
 * the flag and raises CountdownEnded. CurrentTime can only be changed while stopped, and a change
 * takes effect at the next Start. Ticks run on thread-pool threads.
 */
using System;
using System.Timers;

namespace BeldaNex.Utilities.Timers
{
	internal class IntervalCountdown : ICountdown
	{
		private DateTime endTime ;
		private Timer timer;
		private CoundownUpdateHandler _update;
		private CountdownEndedHandler _end;
		bool isRunning = false;
		TimeSpan currentSpan;
		TimeSpan timeRemaining;
		string identifier;

		public IntervalCountdown(int days, int hours, int minutes, int seconds)
		{
			// For example, (1, 2, 0, 30) is one day, two hours and thirty seconds. A total beyond
			// TimeSpan's range throws ArgumentOutOfRangeException.
			currentSpan = new TimeSpan(days, hours, minutes, seconds);
			Guid g = Guid.NewGuid();
			identifier = g.GetHashCode().ToString("x");
        }

		public IntervalCountdown(TimeSpan timespan, string identifier)
		{
			currentSpan = timespan;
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

		TimeSpan ICountdown.RemainingTime
		{
			get { return timeRemaining; }
		}

		DateTime ICountdown.EndingTime
		{
			get { return endTime; }
		}

		string ICountdown.Identifier
		{
			get { return identifier; }
		}

		void ICountdown.Start()
		{
			// A zero or negative span puts the end at or before now, so the first tick, about one
			// second later, raises CountdownEnded without any update.
			endTime = DateTime.Now.Add(currentSpan);
			// A fresh timer per Start; a timer still running from an earlier Start is stopped first.
			((ICountdown)this).Stop();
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
				timer.Stop();
				timer.Dispose();
				isRunning = false;
				if (this._end != null)
					this._end(this, new CountdownEndedEventArgs(identifier));
			}
		}
		#endregion
	}
}
