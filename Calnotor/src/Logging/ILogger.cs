/*
 * The logging API callers use to record errors, information and trace messages, or to open a
 * scope. Each call carries caller details about where it came from.
 */
using System;
namespace Calnotor.Logging
{
	public interface ILogger
	{
		/// <summary>
		/// The compiler fills memberName and lineNumber from the call site when they are left out.
		/// typeName has no such attribute, so it stays null unless the caller passes it.
		/// </summary>
		void Error(string message, string typeName = null, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
		void Error(Exception exception, string message = null, string typeName = null, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
		void Info(string message, string typeName = null, [System.Runtime.CompilerServices.CallerMemberNameAttribute]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
		void Trace(string message = null, string typeName = null, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
		void Trace(Action action, string message = null, string typeName = null, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
		/// <summary>
		/// BeginScope is the only method here that takes the level as an argument, and the level
		/// defaults to Trace.
		/// </summary>
		ILogScope BeginScope(LogLevelType level = LogLevelType.Trace, string message = null, string typeName = null, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerLineNumber]int? lineNumber = null);
	}
}
