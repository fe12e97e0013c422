/*
 * Logs on behalf of one type and fills in that type's display name whenever a caller passes no
 * type name. Every method goes through LogManager.GetCurrentContext().CreateLogEntry, which writes
 * nothing and returns null when logging is off, the level is filtered out or no destinations
 * exist. Trace with an action times the action and writes a trace entry with the elapsed time.
 * BeginScope writes a start entry and pushes a scope whose entry becomes the parent of later
 * entries until the scope is disposed.
 */
namespace Calnotor.Logging;

using System;
using System.Diagnostics;

internal class TypeLogger : ILogger
{
    private readonly string TypeName;

    private static string GetTypeName(Type type)
    {
        if (type.IsConstructedGenericType)
        {
            // The name of a constructed generic type carries a backtick and arity, such as List`1.
            // The part before the backtick is kept and each type argument is named recursively, so
            // List<int> becomes System.Collections.Generic.List<System.Int32>.
            int index = type.Name.IndexOf('`');
            if (index == -1)
            {
                index = type.Name.Length;
            }
            string baseName = type.Namespace + "." + type.Name.Substring(0, index) + "<";
            Type[] genericTypeArguments = type.GenericTypeArguments;
            for (int i = 0; i < genericTypeArguments.Length; i++)
            {
                baseName += GetTypeName(genericTypeArguments[i]);
            }
            baseName += ">";
            return baseName;
        }
        return type.FullName;
    }

    public TypeLogger(Type type)
    {
        if(type == null) throw new ArgumentNullException(nameof(type));
        
        TypeName = GetTypeName(type);
    }

    public void Error(string message, string typeName = null, string memberName = null,
        int? lineNumber = null)
    {
        LogManager.GetCurrentContext().CreateLogEntry(LogLevelType.Error, message, null, null,
            typeName ?? TypeName, memberName, lineNumber);
    }

    public void Error(Exception exception, string message=null, string typeName = null, string memberName = null, 
        int? lineNumber = null)
    {
        LogManager.GetCurrentContext().CreateLogEntry(LogLevelType.Error, message, exception, null,
            typeName ?? TypeName, memberName, lineNumber);
    }

    public void Info(string message, string typeName = null, string memberName = null,
        int? lineNumber = null)
    {
        LogManager.GetCurrentContext().CreateLogEntry(LogLevelType.Information, message, null, null,
            typeName ?? TypeName, memberName, lineNumber);
    }

    public void Trace(string message = null, string typeName = null, string memberName = null, 
        int? lineNumber = null)
    {
        LogManager.GetCurrentContext().CreateLogEntry(LogLevelType.Trace, message, null, null,
            typeName ?? TypeName, memberName, lineNumber);
    }

    public void Trace(Action action, string message = null, string typeName = null, 
        string memberName = null, int? lineNumber = null)
    {
        Stopwatch watch = Stopwatch.StartNew();
        try
        {
            action();
        }
        catch (Exception ex)
        {
            // The exception is logged with the caller details and then rethrown to the caller.
            Error(ex, message, typeName, memberName, lineNumber);
            throw;
        }
        finally
        {
            watch.Stop();
            // Runs on success and on failure alike, so an action that throws produces an error
            // entry followed by this trace entry carrying the elapsed time.
            LogManager.GetCurrentContext().CreateLogEntry(LogLevelType.Trace, message, null,
                watch.Elapsed, typeName ?? TypeName, memberName, lineNumber);
        }
    }

    public ILogScope BeginScope(LogLevelType level = LogLevelType.Trace,
        string message = null, string typeName = null, string memberName = null,
        int? lineNumber = null)
    {
        LogContext context = LogManager.GetCurrentContext();
        ILogEntry startEntry = context.CreateLogEntry(level, message, null, null,
             typeName ?? TypeName, memberName, lineNumber);
        // A null entry means nothing was written, so the shared no-op scope is returned and no
        // scope is pushed, and disposing it does nothing.
        return startEntry != null ? context.CreateScope(startEntry) : NullLogScope.Instance;
    }
}
