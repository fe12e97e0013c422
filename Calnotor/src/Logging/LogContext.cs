namespace Calnotor.Logging;

using System;
using System.Collections.Generic;

/// <summary>
/// Stores a context for the logging that represents a logical chain of operations, often a request. 
/// Provides the <see cref="LogContext.CreateLogEntry"/> method to write a new log entry.
/// </summary>
internal class LogContext : ILogContext
{
    private readonly Stack<LogScope> _scopes = new Stack<LogScope>();

    public LogContext(int threadID, long requestID)
    {
        ThreadID = threadID;
        RequestID = requestID;
    }

    public int ThreadID { get; }

    public long RequestID { get; }

    /// <summary>
    /// Creates a new log entry. 
    /// </summary>
    /// <param name="level">LogLevel of the entry.</param>
    /// <param name="message">A message for the entry. Can be null.</param>
    /// <param name="exception">An exception that happened in the code. Can be null.</param>
    /// <param name="duration">Duration of this operation. Can be null.</param>
    /// <param name="typeName">The name of the type of this log entry. Is set by the logger when null.</param>
    /// <param name="memberName">The name of the member for this log entry. Can be null.</param>
    /// <param name="lineNumber">The line number of the code causing this log entry. Can be null.</param>
    /// <param name="isParentEnd">True, iff this is the last entry of its parent, e.g. for a log scope.</param>
    /// <returns>A log entry that was created and pushed out.</returns>
    public ILogEntry CreateLogEntry(LogLevelType level, string message = null, Exception exception = null,
        TimeSpan? duration = null, string typeName = null, string memberName = null, int? lineNumber = null,
        bool isParentEnd = false)
    {
        // Any of these conditions drops the entry and returns null, and BeginScope then falls back
        // to NullLogScope. A null MaxLogLevel compares false here, so it never filters anything.
        if (!LogManager.IsLoggingEnabled || level > LogManager.MaxLogLevel || LogManager.LogDestinations.Count == 0)
        {
            return null;
        }
        // The parent id is read when the entry is built, so an entry points to whichever scope is
        // on top of the stack at that moment.
        LogEntry logEntry =
            new LogEntry(this)
            {
                EntryID = LogManager.GetNextEntryID(),
                ParentEntryID = GetParentEntryID(),
                Level = level,
                Message = message,
                Exception = exception,
                Duration = duration,
                CallerTypeName = typeName,
                CallerMemberName = memberName,
                CallerLineNumber = lineNumber,
                IsParentEnd = isParentEnd
            };
        // Destinations receive entries in the order they were added, and an exception thrown by
        // one of them stops delivery to the rest.
        for (int index = 0; index < LogManager.LogDestinations.Count; index++)
        {
            LogManager.LogDestinations[index].Write(logEntry);
        }
        return logEntry;
    }

    /// <summary>
    /// Starts a new LogScope that will be responsible for ending the scope. When the scope is ended
    /// main LogEntry will be rewritten to reflect the duration of its scope and the "IsParentEnd"
    /// field will be true.
    /// </summary>
    /// <param name="logEntry">The log entry to wrap in a scope.</param>
    /// <returns>A scope object to control the log scope.</returns>
    public ILogScope CreateScope(ILogEntry logEntry)
    {
        LogScope logScope = new LogScope(this, logEntry);
        // The lock is needed because DefaultContext is shared by every thread that has no context
        // of its own.
        lock (_scopes)
        {
            _scopes.Push(logScope);
        }
        return logScope;
    }

    /// <summary>
    /// Removes the scope from the context.
    /// </summary>
    /// <param name="checkPoint">The log scope to remove.</param>
    public void RemoveScope(ILogScope checkPoint)
    {
        lock (_scopes)
        {
            // The pop removes the top scope whatever checkPoint is given, so scopes must be
            // disposed in reverse order of creation. On an empty stack the call does nothing.
            if (_scopes.Count > 0)
            {
                _scopes.Pop();
            }
        }
    }

    /// <summary>
    /// If there is an active log scope, the parent id is the entry id of the entry of the current log scope.
    /// Otherwise returns null.
    /// </summary>
    private long? GetParentEntryID()
    {
        long? results;
        lock (_scopes)
        {
            // The cast to long? is required so both branches of the conditional share one type.
            results = _scopes.Count > 0 ? _scopes.Peek().EntryID : (long?) null;
        }
        return results;
    }
}

internal class LogEntry : ILogEntry
{
    public LogEntry(LogContext context)
    {
        Context = context;
    }

    public ILogContext Context { get; }

    public long EntryID { get; set; }

    public long? ParentEntryID { get; set; }

    /// <summary>
    /// The timestamp is local time taken at construction, which is the moment CreateLogEntry runs.
    /// </summary>
    public DateTime Time { get; } = DateTime.Now;

    /// <summary>
    /// Nothing in CreateLogEntry sets this property, so it stays null. The context's ThreadID is
    /// available through Context.
    /// </summary>
    public int? ThreadID { get; set; }

    public LogLevelType Level { get; set; }

    public string Message { get; set; }

    public TimeSpan? Duration { get; set; }

    public Exception Exception { get; set; }

    public string CallerTypeName { get; set; }

    public string CallerMemberName { get; set; }

    public int? CallerLineNumber { get; set; }

    public bool IsParentEnd { get; set; }
}
