namespace Calnotor.Logging;

using System;
using System.Collections.Generic;
using System.Threading;
using Common;

/// <summary>
/// Keeps track of log contexts and log entry ids.
/// Provides methods to instantiate logger objects.
/// </summary>
public static class LogManager
{
    /// <summary>
    /// LogContext running per thread
    /// </summary>
    [ThreadStatic] private static LogContext ThreadContext;

    /// <summary>
    /// Ids start at 1, because Increment returns the value after adding one.
    /// </summary>
    private static long NextEventID;
    /// <summary>
    /// DefaultContext reports thread 0 and request 0 and is used on any thread without a context of
    /// its own.
    /// </summary>
    private static readonly LogContext DefaultContext = new LogContext(0, 0);
    internal static readonly List<ILogDestination> LogDestinations = new List<ILogDestination>();

    internal static long GetNextEntryID()
    {
        // Interlocked keeps ids unique across threads without taking a lock.
        return Interlocked.Increment(ref NextEventID);
    }

    internal static LogContext GetCurrentContext()
    {
        return ThreadContext ?? DefaultContext;
    }

    /// <summary>
    /// Adds a destination to the logging.
    /// Must be called before the logging is started.
    /// </summary>
    public static void AddLogDestination(ILogDestination destination)
    {
        // The list is read without a lock while logging runs, so it may only change before
        // StartLogging.
        if (IsLoggingEnabled)
            throw new InvalidOperationException("Logging is already enabled");

        LogDestinations.Add(destination);
    }

    public static void StartLogging()
    {
        LogDestinations.ForEach(d => d.Start());
        // The flag is set only after every destination has started, so no entry reaches a
        // destination that has not started yet.
        IsLoggingEnabled = true;
    }

    public static void StopLogging()
    {
        LogDestinations.ForEach(d => d.Stop());
        // Destinations are stopped before the flag is cleared, so entries written in between can
        // still reach a destination that has already stopped.
        IsLoggingEnabled = false;
    }

    public static bool IsLoggingEnabled { get; set; }

    public static LogLevelType? MaxLogLevel { get; set; }

    /// <summary>
    /// Creates a log context for a request.
    /// </summary>
    public static void CreateThreadContext(int threadID, long requestID)
    {
        // The context is stored per thread. It is not carried across awaits or thread switches, so
        // work that moves to another thread logs into that thread's context or into
        // DefaultContext.
        ThreadContext = new LogContext(threadID, requestID);
    }

    public static void ReleaseThreadContext()
    {
        ThreadContext = null;
    }

    /// <summary>
    /// Creates a logger for a type. 
    /// </summary>
    /// <typeparam name="T">Type for that the logger is created.</typeparam>
    /// <returns>New Logger for the type.</returns>
    public static ILogger CreateLogger<T>()
    {
        return new TypeLogger(typeof(T));
    }

    /// <summary>
    /// Creates a logger for a type. 
    /// </summary>
    /// <param name="type">Type for that the logger is created.</param>
    /// <returns>New Logger for the type.</returns>
    public static ILogger CreateLogger(Type type)
    {
        return new TypeLogger(type);
    }
}
