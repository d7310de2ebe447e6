/*
 * Handler signatures for countdown ticks and for the countdown's end; the sender is the countdown.
 */
namespace BeldaNex.Utilities.Timers
{
	public delegate void CoundownUpdateHandler(object sender, CountdownUpdateEventArgs e);
	public delegate void CountdownEndedHandler(object sender, CountdownEndedEventArgs e);
}
