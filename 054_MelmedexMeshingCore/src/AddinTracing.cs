using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Melmedex.Meshing.Core
{
   #region AddinTracing class

   /// <summary>
   /// AddinTracing class is responsible for creating tracing switches, file paths and other
   /// misc. tracing data. It acts as a wrapper around tracing which means the user still doesn't have to do
   /// Trace.WriteLine(). This class intercepts that call and deciphers method tracing, error tracing
   /// and so on. Console and file streams are supported as tracing outputs.
   /// </summary>
   public class AddinTracing
   {
      // Strings for readonly properties-----------------
      public const string TraceOutputListenerString = "TraceOutputListener";
      /// <summary>
      /// These names are the configuration keys each switch reads its level from.
      /// </summary>
      public const string MessageTraceString = "MessageTracing";
      public const string ExceptionTraceString = "ExceptionTracing";
      public const string MethodTraceString = "MethodTracing";

      /// <summary>
      /// These static fields initialise in textual order when the type is first used. Each
      /// constructor reads configuration, so a bad setting surfaces as a type initialisation
      /// failure on the first call into AddinTracing.
      /// </summary>
      private static TraceOutputListenerSwitch _traceOutputListenerSwitch = new TraceOutputListenerSwitch("Key to determine which stream to output.");
      private static MethodTracingSwitch _methodTracing = new MethodTracingSwitch("Method tracing switch set from app.config file.");
      private static ExceptionTracingSwitch _exceptionTracing = new ExceptionTracingSwitch("Exception tracing switch set from the app.config file");
      private static MessageTracingSwitch _messageTracing = new MessageTracingSwitch("Message tracing switch set from the app.config file");

      private static string _traceFilePath = "";
      private static TextWriterTraceListener _fileListener = null;

      /// <summary>
      /// Writes a line to the debugger (Adds a carriage return at the end)
      /// </summary>
      /// <param name="bCondition">The condition flag. Set it TRUE if to trace out.</param>
      /// <param name="line">The string to be traced</param>
      public static void WriteLineIf(Boolean bCondition, string line)
      {
         // At the Debug setting, nothing is written through this wrapper. Every other setting
         // forwards to Trace, which still depends on the listeners that are registered.
         if (_traceOutputListenerSwitch.TraceListenerSwitch != TraceOutputListenerSwitchSetting.Debug)
         {
            Trace.WriteLineIf(bCondition, line);
         }
      }

      /// <summary>
      /// Writes a line to the debugger (Does not add a carriage return at the end)
      /// </summary>
      /// <param name="bCondition">The condition flag. Set it TRUE if to trace out.</param>
      /// <param name="line">The string to be traced</param>
      public static void WriteIf(Boolean bCondition, string line)
      {
         if (_traceOutputListenerSwitch.TraceListenerSwitch != TraceOutputListenerSwitchSetting.Debug)
         {
            Trace.WriteIf(bCondition, line);
         }
      }

      /// <summary>
      /// Read only property which returns the full path of the trace file - the module name with a .trace extension in the temp folder
      /// </summary>
      static public string TraceFilePath
      {
         get
         {
            // The path is built once and a banner is appended to the file on first access. Later
            // calls only return the cached path.
            if (String.IsNullOrEmpty(_traceFilePath))
            {
               Assembly myAssembly = Assembly.GetExecutingAssembly();
               string dllName = myAssembly.ManifestModule.Name;
               // GetTempPath ends with a directory separator, so plain concatenation is enough.
               // For example, "Core.dll" becomes "<temp>\Core.dll.trace".
               _traceFilePath = Path.GetTempPath() + @dllName + ".trace";

               // Opened in append mode, so earlier runs stay in the same file below their own
               // banners.
               StreamWriter tracingStream = new StreamWriter(_traceFilePath, true);
               tracingStream.WriteLine();
               tracingStream.WriteLine("=======================================================");
               tracingStream.WriteLine("Tracing " + dllName + " run at " + DateTime.Now.ToString());
               tracingStream.WriteLine("=======================================================");
               tracingStream.WriteLine();
               tracingStream.Close();
            }
            return _traceFilePath;
         }
      }

      /// <summary>
      /// Function to set the tracing stream mechanism
      /// </summary>
      static public void SetTraceHandler()
      {
         if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.Console)
         {
            // The check avoids stacking duplicate console listeners when this is called more than
            // once.
            foreach (System.Diagnostics.TraceListener listener in Trace.Listeners)
            {
               if (listener is System.Diagnostics.ConsoleTraceListener)
               {
                  return;
               }
            }
            Trace.Listeners.Add(new ConsoleTraceListener());
         }
         else if (_traceOutputListenerSwitch.TraceListenerSwitch == TraceOutputListenerSwitchSetting.FileStream)
         {
            // AutoFlush keeps the file current if the process ends without closing the listener.
            // Like the console branch, only one file listener is registered across calls.
            Trace.AutoFlush = true;
            if (_fileListener == null)
            {
               _fileListener = new TextWriterTraceListener(AddinTracing.TraceFilePath);
            }
            if (!Trace.Listeners.Contains(_fileListener))
            {
               Trace.Listeners.Add(_fileListener);
            }
         }
      }

      #region public properties
      static public MethodTracingSwitch MethodTracing
      {
         get
         {
            return _methodTracing;
         }
      }

      static public ExceptionTracingSwitch ExceptionTracing
      {
         get
         {
            return _exceptionTracing;
         }
      }

      static public MessageTracingSwitch MessageTracing
      {
         get
         {
            return _messageTracing;
         }
      }
      #endregion
   }
   #endregion
}
