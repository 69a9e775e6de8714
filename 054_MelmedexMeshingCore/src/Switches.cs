/*
 * Defines tracing switches whose levels are read at construction from the switches group of
 * DllConfiguration, keyed by each switch's name, plus a helper that writes method entry and exit
 * lines. AddinSwitch parses the stored level and hands it to the subclass, which clamps it into
 * its enum's range and turns it into an output setting or flags. MethodTracer checks the method
 * switch and writes through AddinTracing, which holds one instance of each switch.
 */
using System;
using System.Diagnostics;

namespace Melmedex.Meshing.Core
{
   #region AddinSwitch Base Class

   public abstract class AddinSwitch
   {
      #region members
      private const string _group = "switches";
      private string _name;
      private string _description;
      protected int _level;
      #endregion

      #region constructor
      /// <summary>
      /// A missing or empty setting gives level 0, and non-numeric text makes int.Parse throw here.
      /// SetSwitchLevel runs from this base constructor, before any subclass constructor body, so
      /// overrides can rely only on field defaults.
      /// </summary>
      public AddinSwitch(string name, string description)
      {
         _name = name;
         _description = description;
         string level = DllConfiguration.GetSetting(AddinSwitch._group, _name);

         if (String.IsNullOrEmpty(level))
            _level = 0;
         else
            _level = int.Parse(level);

         this.SetSwitchLevel(_level);
      }
      #endregion

      #region public properties

      /// <summary>
      /// The getter returns the value as stored, while the switch state comes from the clamped
      /// value. Setting 9 on a switch whose highest level is lower reports 9 but acts as the
      /// highest level.
      /// </summary>
      public int Level
      {
         get
         {
            return _level;
         }
         set
         {
            SetSwitchLevel(value);
            _level = value;
         }
      }
      #endregion

      #region protected methods
      protected abstract void SetSwitchLevel(int level);
      #endregion
   }

   #endregion

   #region TraceOutputListenerSwitch

   /// <summary>
   /// Switch to decide listening to Debug or Trace in Visual Studio.
   /// </summary>
   public class TraceOutputListenerSwitch : AddinSwitch
   {
      private TraceOutputListenerSwitchSetting _outputSetting;

      public TraceOutputListenerSwitch(string description)
         : base(AddinTracing.TraceOutputListenerString, description)
      {
      }

      /// <summary>
      /// Clamps into the range 0 to FileStream, so -3 becomes 0 and anything above FileStream
      /// selects FileStream.
      /// </summary>
      protected override void SetSwitchLevel(int value)
      {
         if (value < 0) value = 0;
         else if (value > (int)TraceOutputListenerSwitchSetting.FileStream) value = (int)TraceOutputListenerSwitchSetting.FileStream;

         _outputSetting = (TraceOutputListenerSwitchSetting)value;
      }

      public TraceOutputListenerSwitchSetting TraceListenerSwitch
      {
         get
         {
            return _outputSetting;
         }
      }
   }

   #endregion

   #region ExceptionTracingSwitch

   /// <summary>
   /// Switch to control exception tracing
   /// </summary>
   public class ExceptionTracingSwitch : AddinSwitch
   {
      private bool _on;
      private ExceptionTracingSwitchLevel _exceptionLevel;

      public ExceptionTracingSwitch(string description) : base(AddinTracing.ExceptionTraceString, description) { }

      /// <summary>
      /// Only the All level turns TraceExceptions on; every lower level, including clamped
      /// negatives, leaves it off.
      /// </summary>
      protected override void SetSwitchLevel(int value)
      {
         if (value < 0) value = 0;
         else if (value > (int)ExceptionTracingSwitchLevel.All) value = (int)ExceptionTracingSwitchLevel.All;

         _on = false;
         if (value == (int)ExceptionTracingSwitchLevel.All)
            _on = true;

         _exceptionLevel = (ExceptionTracingSwitchLevel)value;
      }

      public Boolean TraceExceptions
      {
         get
         {
            return _on;
         }
      }
   }
   #endregion

   #region MethodTracingSwitch

   /// <summary>
   /// Switch to control method tracing
   /// </summary>
   public class MethodTracingSwitch : AddinSwitch
   {
      private bool _enter;
      private bool _exit;
      private MethodTracingSwitchLevel _methodLevel;

      public MethodTracingSwitch(string description) : base(AddinTracing.MethodTraceString, description) { }

      #region protected methods
      /// <summary>
      /// Both turns on entry and exit tracing, Entering or Exiting turns on only that one, and any
      /// other level in range turns both off.
      /// </summary>
      protected override void SetSwitchLevel(int value)
      {
         if (value < 0) value = 0;
         else if (value > (int)MethodTracingSwitchLevel.Both) value = (int)MethodTracingSwitchLevel.Both;

         _enter = false;
         _exit = false;

         if ((value == (int)MethodTracingSwitchLevel.Both) || (value == (int)MethodTracingSwitchLevel.Entering))
            _enter = true;

         if ((value == (int)MethodTracingSwitchLevel.Both) || (value == (int)MethodTracingSwitchLevel.Exiting))
            _exit = true;

         _methodLevel = (MethodTracingSwitchLevel)value;
      }
      #endregion

      #region optional implementation

      public Boolean TraceEnter
      {
         get
         {
            return _enter;
         }
      }

      public Boolean TraceExit
      {
         get
         {
            return _exit;
         }
      }
      #endregion
   }
   #endregion

   #region MethodTracer class
   /// <summary>
   /// MethodTracer is <b>primarily a Debug class</b>.
   /// 
   /// This class must be used inside the methods which requires tracing when entering or exiting.
   /// Creating it traces the entry, disposing it at the end of the method traces the exit.
   /// </summary>
   public class MethodTracer : IDisposable
   {
      #region constructor/destructor
      /// <summary>
      /// MethodTracer constructor
      /// </summary>
      public MethodTracer()
      {
         // The entry line is written only when the method switch allows it, and AddinTracing drops
         // the line when its output setting is Debug.
         if (AddinTracing.MethodTracing.TraceEnter)
            AddinTracing.WriteLineIf(true, "Entering " + GetMethodInfo());
      }

      public void Dispose()
      {
         if (AddinTracing.MethodTracing.TraceExit)
            AddinTracing.WriteLineIf(true, "Exiting " + GetMethodInfo());
      }
      #endregion


      /// <summary>
      /// Frame 0 is this method and frame 1 is the constructor or Dispose, so frame 2 is the method
      /// that created or disposed the tracer. A tracer created or disposed from another place names
      /// that place's caller instead.
      /// </summary>
      private string GetMethodInfo()
      {
         string methodInfo;

         try
         {
            StackTrace stack = new StackTrace(true);
            StackFrame frame = stack.GetFrame(2);
            // A constructor's frame gives a ConstructorInfo, so the cast yields null and the
            // resulting exception leaves the text empty.
            System.Reflection.MethodInfo info = frame.GetMethod() as System.Reflection.MethodInfo;

            string paramValue = null;

            // Parameters are joined with ", ". With none, paramValue stays null and concatenates
            // as empty, giving for example Bar() rather than Bar(null).
            foreach (System.Reflection.ParameterInfo parameter in info.GetParameters())
            {
               if (paramValue == null)
               {
                  paramValue = parameter.ToString();
               }
               else
               {
                  paramValue = paramValue + ", " + parameter.ToString();
               }
            }

            methodInfo = info.ReturnType + " " + info.ReflectedType + "." + info.Name + "(" + paramValue + ")";
         }
         catch (Exception)
         {
            methodInfo = "";
         }

         return methodInfo;
      }
   }
   #endregion
}
