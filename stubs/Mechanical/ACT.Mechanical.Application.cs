// Stand-in of the structural editor's application, script engines and user interface (see README): plain types with
// only the members 096 calls, over the in-memory model that the example host builds.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Mechanical
{
    /// <summary>The editor's ACT application: its ApplicationAPI, set by the host that starts the editor.</summary>
    public class MechanicalAPI
    {
        public static MechanicalAPI Instance { get; } = new MechanicalAPI();

        public ApplicationAPI ApplicationAPI { get; set; }
    }

    public partial class MechanicalApplication : IMechanicalApplication
    {
        public IList<string> ScriptNames
        {
            get { return Scripts.Keys.ToList(); }
        }

        object IApplicationScript.ScriptByName(string name)
        {
            return ScriptByName(name);
        }

        /// <summary>The stand-in has no UI thread: the action runs on the caller's.</summary>
        public object InvokeUIThread(Func<object> action)
        {
            return action();
        }

        public object InvokeUIThread(Func<object, object> action, object arg)
        {
            return action(arg);
        }

        public object InternalObject { get; set; }

        public bool Hidden { get; set; }

        public MechanicalUnitSystem ActiveUnitSystem { get; set; }
    }

    /// <summary>The application with the tree filters an extension turns on and off, per analysis; it carries the
    /// "jscript" and "journaling" script engines.</summary>
    public class MechanicalApplicationWithFilter : MechanicalApplication
    {
        private readonly HashSet<Tuple<string, int>> _enabled = new HashSet<Tuple<string, int>>();

        public MechanicalApplicationWithFilter()
        {
            Scripts["jscript"] = new JScriptEngine();
            Scripts["journaling"] = new JournalingScriptEngine();
        }

        public void EnableFilter(string filter, IAnalysis analysis)
        {
            _enabled.Add(Tuple.Create(filter, analysis == null ? 0 : analysis.Id));
        }

        public void DisableFilter(string filter, IAnalysis analysis)
        {
            _enabled.Remove(Tuple.Create(filter, analysis == null ? 0 : analysis.Id));
        }

        public bool IsFilterEnabled(string filter, IAnalysis analysis)
        {
            return _enabled.Contains(Tuple.Create(filter, analysis == null ? 0 : analysis.Id));
        }
    }

    /// <summary>The editor's JScript engine (its own GUI scripts): the stand-in has none to run them, it keeps the
    /// commands it is given in order.</summary>
    public class JScriptEngine
    {
        public List<string> Commands { get; } = new List<string>();

        public void ExecuteCommand(string command, Dictionary<string, object> input, Dictionary<string, object> output)
        {
            Commands.Add(command);
        }
    }

    /// <summary>The editor's journaling (Python) engine: runs the command with the inputs as variables, then copies
    /// back the variables named by the output's keys.</summary>
    public class JournalingScriptEngine
    {
        private readonly Microsoft.Scripting.Hosting.ScriptEngine _engine = IronPython.Hosting.Python.CreateEngine();

        public void ExecuteCommand(string command, Dictionary<string, object> input, Dictionary<string, object> output)
        {
            var scope = _engine.CreateScope();
            if (input != null)
                foreach (var pair in input)
                    scope.SetVariable(pair.Key, pair.Value);
            _engine.Execute(command, scope);
            if (output != null)
                foreach (string key in output.Keys.ToList())
                {
                    object value;
                    if (scope.TryGetVariable(key, out value))
                        output[key] = value;
                }
        }
    }

    /// <summary>The panels of the editor's window a control can be shown in.</summary>
    public enum MechanicalPanelEnum
    {
        Worksheet,
        Graphics,
        Details,
        Tree
    }

    /// <summary>The editor's user interface: no window is drawn; a control attached to a panel is kept there.</summary>
    public class MechanicalUserInterface : IUserInterface
    {
        public Dictionary<MechanicalPanelEnum, MechanicalPanel> Panels { get; } = new Dictionary<MechanicalPanelEnum, MechanicalPanel>();

        public MechanicalPanel AttachControlToPanel(object control, MechanicalPanelEnum panel)
        {
            var attached = new MechanicalPanel { Control = control };
            Panels[panel] = attached;
            return attached;
        }

        public IntPtr MainHandle { get { return IntPtr.Zero; } }

        public object MainWindow { get; set; }

        public ReadOnlyCollection<IToolbar> Toolbars { get; } = new List<IToolbar>().AsReadOnly();

        public INamedCollection<IToolbar> GetExtensionToolbars(IExtension extension)
        {
            return null;
        }

        public bool IsBatchMode { get { return true; } }

        public Melmedex.ACT.Interfaces.UserInterface.IRenderer UIRenderer { get; set; }

        public Melmedex.ACT.Interfaces.UserInterface.IProgressMonitor ProgressMonitor { get; set; }
    }
}

namespace Melmedex.ACT.Interfaces.Mechanical
{
    public partial interface IMechanicalUserLoad : IMechanicalUserObject
    {
    }

    /// <summary>A user result of an analysis.</summary>
    public partial interface IMechanicalUserResult : Melmedex.ACT.Interfaces.UserObject.IUserResult
    {
        IAnalysis Analysis { get; }
    }
}

namespace Melmedex.Common.Interop.WBPropertyBrowsing
{
    /// <summary>Whether a property of an object is shown in the editor's details.</summary>
    public partial interface IWBPropertyBrowsing2
    {
        void get_AllowDisplay(IMelvirenProperty property, ref bool allow);
    }
}

namespace Melmedex.ACT.Mechanical
{
    /// <summary>The editor's application, as 096's messages reach it through the application-typed API.</summary>
    public partial class MechanicalExtensionAPI : Melmedex.ACT.Interfaces.Common.IApplicationExtAPI<Melmedex.ACT.Interfaces.Common.IMechanicalApplication>
    {
        /// <summary>The licence server of the solvers: the stand-in always refuses.</summary>
        public bool HaveAnyLicense()
        {
            return false;
        }
    }
}
