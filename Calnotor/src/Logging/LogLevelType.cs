/*
 * Log severity levels, numbered upward from Error = 1 through Warning, Information, to Trace = 4.
 */
namespace Calnotor.Logging
{
	public enum LogLevelType
	{
		Error = 1,
		Warning,
		Information,
		Trace
	}
}
