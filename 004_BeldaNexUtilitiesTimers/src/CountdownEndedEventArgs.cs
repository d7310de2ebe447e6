/*
 * Carries the identifier of a countdown whose end time has passed to CountdownEnded handlers.
 */
using System;

namespace BeldaNex.Utilities.Timers
{
	public class CountdownEndedEventArgs : EventArgs
	{
		string identifier;

		public CountdownEndedEventArgs(string identifier)
		{
			this.identifier = identifier;
		}

		public string Identifier
		{
			get { return identifier; }
		}
	}
}
