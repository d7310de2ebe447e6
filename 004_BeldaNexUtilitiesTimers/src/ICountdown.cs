/*
 * Shared contract of interval and daily countdowns: start, stop, read state, or subscribe to ticks
 * and the end.
 */
using System;

namespace BeldaNex.Utilities.Timers
{
	public interface ICountdown 
	{
		event CoundownUpdateHandler CountdownUpdate;
		event CountdownEndedHandler CountdownEnded;
		bool IsRunning{ get; }
		string Identifier { get; }
		System.TimeSpan CurrentTime { get; set; }
		System.TimeSpan RemainingTime { get; }
		DateTime EndingTime { get; }
		void Start();
		void Stop();
	}
}
