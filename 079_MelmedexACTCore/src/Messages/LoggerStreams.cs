/*
 * Defines enums for log message visibility, log status and synchronisation actions. An
 * ILogFormatter turns sessions, messages, warnings and errors, optionally with a stack, into
 * strings alongside a header and footer. An ILogStream has an integer id.
 */
using System;

namespace Melmedex.ACT.Core.Messages
{
	public enum LogMessageVisibility
	{
		Always,
		Debug
	}

	public enum LogStatus
	{
		Ok,
		Warning,
		Error
	}

	public enum SynchronizeAction
	{
		Clear,
		Append,
		Get
	}

	public interface ILogFormatter
	{
		String Header { get; }
		String Footer { get; }
		String BlankLine { get; }
		String FormatSession(String message);
		String FormatMessage(String message);
		String FormatWarning(String warning);
		String FormatError(String error);
		String FormatError(String error, String stack);
	}

	public interface ILogStream
	{
		int Id { get; }

		void Clear();
		void Write(String value);

		string ToString();
		string GetLastContent(int previousId, out bool cleared);
	}
}
