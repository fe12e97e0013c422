/*
 * Receives finished ILogEntry objects through Write and has separate Start and Stop calls.
 */
namespace Calnotor.Logging
{
	public interface ILogDestination
	{
		void Write(ILogEntry entry);
		void Start();
		void Stop();
	}
}
