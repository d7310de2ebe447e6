/*
 * Carries one tick's remaining time and the countdown's identifier to CountdownUpdate handlers.
 * Both values are fixed when it is built.
 */
using System;

namespace BeldaNex.Utilities.Timers
{
	public class CountdownUpdateEventArgs : EventArgs
	{
		TimeSpan remainingTime;
		string identifier;

		public CountdownUpdateEventArgs(TimeSpan remainingTime, string identifier)
		{
			this.remainingTime = remainingTime;
			this.identifier = identifier;
		}

		/// <summary>
		/// As raised by the countdowns here, this is always greater than zero.
		/// </summary>
		public TimeSpan RemainingTime 
		{
			get { return remainingTime; }
		}

		public string Identifier
		{
			get { return identifier; }
		}
	}
}
