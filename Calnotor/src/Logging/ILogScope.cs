using System;

namespace Calnotor.Logging
{
	/// <summary>
	/// A group of log entries; disposing it ends the group.
	/// </summary>
	public interface ILogScope : IDisposable
	{
	}
}
