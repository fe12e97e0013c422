namespace Calnotor.Logging;

using System;
using System.Diagnostics;

/// <summary>
/// Represents a group of log entries. The log entry containing the scope object is the parent of all log entries
/// that are created while the scope is active. 
/// </summary>
internal class LogScope : ILogScope
{
    /// <summary>
    /// The scope keeps the opening entry so that Dispose can write a closing entry with the same
    /// level, message and caller.
    /// </summary>
    private readonly LogContext _logContext;
    private readonly ILogEntry _logEntry;
    private readonly Stopwatch _watch;

    public LogScope(LogContext logContext, ILogEntry logEntry)
    {
        _logContext = logContext ?? throw new ArgumentNullException(nameof(logContext));
        _logEntry = logEntry ?? throw new ArgumentNullException(nameof(logEntry));
        _watch = Stopwatch.StartNew();
    }

    /// <summary>
    /// The Entry of this scope. Becomes the parent of all other log entries while this scope is active.
    /// </summary>
    public long EntryID => _logEntry.EntryID;

    /// <summary>
    /// Ends this scope and writes the overall duration logging.
    /// </summary>
    public void Dispose()
    {
        // Stopping first makes Elapsed final before it becomes the duration of the closing entry.
        _watch.Stop();
        _logContext.CreateLogEntry(_logEntry.Level, _logEntry.Message, _logEntry.Exception,
            _watch.Elapsed, _logEntry.CallerTypeName, _logEntry.CallerMemberName, _logEntry.CallerLineNumber, true);
        // The closing entry is written before the pop, so its parent is still this scope's own
        // entry.
        _logContext.RemoveScope(this);
    }
}

/// <summary>
/// A log scope that does nothing. This is used internally to represent a scope when logging is switched off.
/// </summary>
internal class NullLogScope : ILogScope
{
    /// <summary>
    /// One shared instance serves every call, because Dispose has nothing to do.
    /// </summary>
    public static readonly NullLogScope Instance = new NullLogScope();

    public void Dispose()
    {
    }
}
