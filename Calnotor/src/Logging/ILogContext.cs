/*
 * Gives the thread and request identifiers that each ILogEntry carries through its Context
 * property.
 */
namespace Calnotor.Logging
{
	public interface ILogContext
	{
		int ThreadID { get; }
		long RequestID { get; }
	}
}
