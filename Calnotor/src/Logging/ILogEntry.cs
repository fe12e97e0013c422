/*
 * A read-only record of one logged event: its level, message, optional exception and duration,
 * caller location, context, and an optional link to a parent entry.
 */
using System;

namespace Calnotor.Logging
{
	public interface ILogEntry
	{
		ILogContext Context { get; }
		long EntryID { get; }
		long? ParentEntryID { get; }
		DateTime Time { get; }
		LogLevelType Level { get; }
		string Message { get; }
		Exception Exception { get; }
		TimeSpan? Duration { get; }
		string CallerTypeName { get; }
		string CallerMemberName { get; }
		int? CallerLineNumber { get; }
		bool IsParentEnd { get; }
	}
}
