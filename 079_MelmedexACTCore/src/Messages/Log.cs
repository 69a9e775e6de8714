namespace Melmedex.ACT.Core.Messages
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using Melmedex.Core.Locale;
  using Melmedex.ACT.Language.Core;
  using Microsoft.Scripting;
  using Interfaces.Common;

  /// <summary>
  /// Passed to NewMessagePosted with text from the plain-text formatter, whatever formatter the log
  /// uses.
  /// </summary>
  public class NewMessageEventArgs
  {
    public NewMessageEventArgs(string message, LogStatus logStatus)
    {
      this.Message = message;
      this.LogStatus = logStatus;
    }

    /// <summary>
    /// The new message
    /// </summary>
    public string Message { get; private set; }

    /// <summary>
    /// Used to know which log is concerned in event of multiple log
    /// </summary>
    public LogStatus LogStatus { get; private set; }
  }

  /// <summary>
  /// Provides action to log messages.
  /// </summary>
  public static class Log
  {
    /// <summary>
    /// Raised when a new message is posted
    /// </summary>
    public static event NewMessageEventHandler NewMessagePosted;

    /// <summary>
    /// Check the status changed
    /// </summary>
    public static event EventHandler LogStateChanged;

    /// <summary>
    /// Check the content changed
    /// </summary>
    public static event EventHandler LogChanged;

    /// <summary>
    /// Delegate to handle the moment we log a new message
    /// </summary>
    /// <param name="sender">Log that send the event</param>
    /// <param name="e">Message of the event and status of the log if necessary</param>
    public delegate void NewMessageEventHandler(object sender, NewMessageEventArgs e);

    /// <summary>
    /// Log stream.
    /// </summary>
    private static ILogStream _stream;

    /// <summary>
    /// Log formatter.
    /// </summary>
    private static ILogFormatter _formatter;

    /// <summary>
    /// Kept apart from _formatter so listeners always get plain text even when the log is written
    /// as HTML.
    /// </summary>
    private static ILogFormatter TextFormatter = new TextLogFormatter();

    /// <summary>
    /// Log status.
    /// </summary>
    private static LogStatus _status;

    /// <summary>
    /// Event invocator that raises an event when the log content changes.
    /// </summary>
    public static void OnLogChanged()
    {
      if (LogChanged != null)
      {
        LogChanged(null, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Gets the log status.
    /// </summary>
    public static LogStatus Status
    {
      get { return _status; }
      internal set
      {
        // The state event is raised only on an actual change.
        if (value == _status)
        {
          return;
        }

        _status = value;

        if (LogStateChanged != null)
        {
          LogStateChanged(null, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets the log stream.
    /// </summary>
    public static ILogStream Stream
    {
      get
      {
        return _stream;
      }
      set
      {
        // Setting null detaches the stream without clearing it; any other value clears the current
        // stream first and then replaces it.
        if (value == null)
        {
          _stream = null;
          return;
        }

        Log.Clear();
        _stream = value;
      }
    }

    /// <summary>
    /// Gets or sets the log formatter.
    /// </summary>
    public static ILogFormatter Formatter
    {
      get
      {
        return _formatter;
      }
      set
      {
        _formatter = value;
      }
    }

    public static bool DebugMode = false;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static Log()
    {
      _stream = new ConsoleLogStream();
      _formatter = new TextLogFormatter();

      // Exposes the static methods to scripts under the name "Log".
      ACT.Language.Core.Helpers.RegisterStaticMethods("Log", typeof(Log));
    }

    /// <summary>
    /// Exposes this class as ILog interface.
    /// </summary>
    /// <returns></returns>
    public static ILog AsILog()
    {
      return new LogWrapper();
    }

    /// <summary>
    /// Gets the log header.
    /// </summary>
    public static string Header
    {
      get
      {
        if (_formatter == null)
        {
          return "";
        }
        return _formatter.Header;
      }
    }

    /// <summary>
    /// Gets the log footer.
    /// </summary>
    public static string Footer
    {
      get
      {
        if (_formatter == null)
        {
          return "";
        }
        return _formatter.Footer;
      }
    }

    /// <summary>
    /// Resets the log state.
    /// </summary>
    public static void ResetState()
    {
      Status = LogStatus.Ok;
    }

    /// <summary>
    /// Clears the previous content.
    /// </summary>
    public static void Clear()
    {
      if (Stream == null)
      {
        return;
      }
      Stream.Clear();
      OnLogChanged();
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent string representation.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public static string ToString(bool includeHeaderAndFooter = false)
    {
      if (Stream == null)
      {
        return "";
      }

      if (includeHeaderAndFooter)
      {
        return Header + Stream.ToString() + Footer;
      }

      return Stream.ToString();
    }

    /// <summary>
    /// Logs the session information.
    /// </summary>
    public static void LogSession()
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      string session = Message.Format("Extensions Log File");
      Stream.Write(Formatter.FormatSession(session));
      OnLogChanged();
    }

    /// <summary>
    /// Writes a blank line in the log.
    /// </summary>
    public static void WriteBlankLine()
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      Stream.Write(Formatter.BlankLine);
      OnLogChanged();
    }

    /// <summary>
    /// Invoke when a new message has to be logged.
    /// </summary>
    public static void OnNewMessage(string message, LogStatus status)
    {
      if (NewMessagePosted != null)
      {
        NewMessageEventArgs newMessageEventArg = new NewMessageEventArgs(message, status);
        NewMessagePosted(null, newMessageEventArg);
      }
    }


		[ActionDefinition(
			"WriteMessage",
			Description = "Write a message in the log.")]
		public static void WriteMessage(string message)
		{
			Log.WriteMessage(message, LogMessageVisibility.Always);
		}

		/// <summary>
		/// Writes a message in the log.
		/// </summary>
		public static void WriteMessage(string message, LogMessageVisibility visibility)
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      // Empty or whitespace messages are dropped before listeners are notified.
      if (String.IsNullOrWhiteSpace(message))
      {
        return;
      }

      // Debug-only messages are written only while DebugMode is set.
      if (visibility == LogMessageVisibility.Debug && !DebugMode)
      {
        return;
      }

      //notify listeners of the new message
      OnNewMessage(TextFormatter.FormatMessage(message), LogStatus.Ok);

      Stream.Write(Formatter.FormatMessage(message));
      OnLogChanged();
    }

		[ActionDefinition(
			"WriteWarning",
			Description = "Write a warning in the log.")]
		public static void WriteWarning(string message)
		{
			WriteWarning(message, LogMessageVisibility.Always);
		}

		/// <summary>
		/// Writes a warning in the log.
		/// </summary>
		public static void WriteWarning(string message, LogMessageVisibility visibility)
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      if (String.IsNullOrWhiteSpace(message))
      {
        return;
      }

      if (visibility == LogMessageVisibility.Debug && !DebugMode)
      {
        return;
      }
      //notify listeners of the new message
      OnNewMessage(TextFormatter.FormatWarning(message), LogStatus.Warning);

      Stream.Write(Formatter.FormatWarning(message));
      // A warning never lowers an error status; status only rises until ResetState.
      if (Status != LogStatus.Error)
      {
        Status = LogStatus.Warning;
      }
      OnLogChanged();
    }

		[ActionDefinition(
			"WriteError",
			Description = "Write an error in the log.")]
		public static void WriteError(string message)
		{
			WriteError(message, LogMessageVisibility.Always);
		}

		/// <summary>
		/// Writes an error in the log.
		/// </summary>
		public static void WriteError(string message, LogMessageVisibility visibility)
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      if (String.IsNullOrWhiteSpace(message))
      {
        return;
      }

      if (visibility == LogMessageVisibility.Debug && !DebugMode)
      {
        return;
      }

      //notify listeners of the new message
      OnNewMessage(TextFormatter.FormatError(message), LogStatus.Error);
      Stream.Write(Formatter.FormatError(message));
      Status = LogStatus.Error;
      OnLogChanged();
    }

    /// <summary>
    /// Writes a custom error in the log.
    /// </summary>
    /// <param name="message">Custom message.</param>
    /// <param name="stack">Call stack relative to the exception.</param>
    private static void WriteError(string message, string stack, LogMessageVisibility visibility = LogMessageVisibility.Always)
    {
      if (Stream == null || Formatter == null)
      {
        return;
      }

      // Written when either the message or the stack has text.
      if (String.IsNullOrWhiteSpace(message) && String.IsNullOrWhiteSpace(stack))
      {
        return;
      }

      if (visibility == LogMessageVisibility.Debug && !DebugMode)
      {
        return;
      }

      //notify listeners of the new message
      OnNewMessage(TextFormatter.FormatError(message, stack), LogStatus.Error);
      Stream.Write(Formatter.FormatError(message, stack));
      Status = LogStatus.Error;
      OnLogChanged();
    }

    /// <summary>
    /// No inlining keeps the frame layout fixed: frame 0 is this method, 1 is LogObsoleteCall, 2 is
    /// the method that called it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static MethodBase GetCurrentMethod()
    {
      var st = new System.Diagnostics.StackTrace();
      var sf = st.GetFrame(2);

      if (sf == null)
      {
        return null;
      }

      return sf.GetMethod();

    }

    public static void LogObsoleteCall()
    {
      MethodBase method = GetCurrentMethod();
      if (method == null)
      {
        return;
      }

      // Methods are matched by hash code against the frame's method.
      MethodInfo mycallingmethod = method.ReflectedType.GetMethods().FirstOrDefault(o => o.GetHashCode() == method.GetHashCode());
      if (mycallingmethod == null)
      {
        return;
      }

      // Special-name methods are property accessors, so the warning names the property and reads
      // its Obsolete attribute.
      if (mycallingmethod.IsSpecialName)
      {
        var prop1 = method.ReflectedType.GetProperties().Where(o => o.GetSetMethod() != null).FirstOrDefault(o => o.GetSetMethod().GetHashCode() == method.GetHashCode()); // coming from the setter
        var prop2 = method.ReflectedType.GetProperties().Where(o => o.GetGetMethod() != null).FirstOrDefault(o => o.GetGetMethod().GetHashCode() == method.GetHashCode()); // coming from the getter
        var prop = prop1 ?? prop2;

        if (prop == null)
        {
          return;
        }

        ObsoleteAttribute o1 = (ObsoleteAttribute)prop.GetCustomAttributes(true).FirstOrDefault(o => o is ObsoleteAttribute);

        if (o1 == null)
        {
          return;
        }

        // Obsolete warnings are debug-only, so they show only in DebugMode.
        Log.WriteWarning(Message.Format("Obsolete property '{0}': {1}", prop.Name, o1.Message), LogMessageVisibility.Debug);
      }
      else
      {

        ObsoleteAttribute o2 = (ObsoleteAttribute)mycallingmethod.GetCustomAttributes(true).FirstOrDefault(o => o is ObsoleteAttribute);

        if (o2 == null)
        {
          return;
        }

        Log.WriteWarning(Message.Format("Obsolete method '{0}': {1}", method.Name, o2.Message), LogMessageVisibility.Debug);
      }
    }

    public static void WriteError(Exception e, LogMessageVisibility visibility = LogMessageVisibility.Always)
    {
      Log.WriteError(null, e, visibility);
    }

    public static void WriteError(string message, Exception e, LogMessageVisibility visibility = LogMessageVisibility.Always)
    {
      if (e == null)
      {
        return;
      }

      // A null message becomes empty; otherwise the exception text starts on a new line after it.
      if (String.IsNullOrEmpty(message))
      {
        message = "";
      }
      else
      {
        message += System.Environment.NewLine;
      }

      if (e is SyntaxErrorException)
      {
        SyntaxErrorException exception = e as SyntaxErrorException;
        string errorLine;

        try
        {
          // Line is 1-based; a missing source or out-of-range line falls back to an empty line
          // instead of throwing.
          errorLine = exception.SourceCode.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ElementAt(exception.Line - 1);
        }
        catch
        {
          errorLine = "";
        }

        if (String.IsNullOrEmpty(exception.SourcePath))
        {
          message += String.Format("{0} at line {1}:" + Environment.NewLine + "{2}", exception.Message, exception.Line, errorLine);
        }
        else
        {
          message += String.Format("{0} at line {1} in file {2}:" + Environment.NewLine + "{3}", exception.Message, exception.Line, exception.SourcePath, errorLine);
        }

        // Syntax errors are logged without a stack, as message, line number, optional file and
        // offending source line.
        WriteError(message,visibility);

        return;
      }

      string stackOutput = "";
      string finalStack = "";

      // Walks the inner-exception chain, collecting messages outermost first and each type name
      // with its stack.
      while (e != null)
      {
        //inner exceptions management
        finalStack = finalStack + e.GetType().Name + Environment.NewLine + e.StackTrace + Environment.NewLine;
        stackOutput = stackOutput + e.Message + Environment.NewLine;
        e = e.InnerException;
      }

      WriteError(message + stackOutput, finalStack, visibility);
    }
  }
}
