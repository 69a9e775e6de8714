/*
 * Bridges managed extension code to a native Fluent host. The script engines send Scheme or TUI
 * text to the interpreter and turn the native object it returns into .NET values. The API,
 * renderer, panel, toolbar and user-interface classes pass extension requests on to native helper
 * calls. FluentExtensionAPI is the root: it holds the FluentApplication, builds a
 * FluentExtAPIApplication in its constructor, creates the graphics object at field initialisation
 * and creates the user interface on first access. Work that touches the UI, such as wizard steps,
 * file dialogs and clipboard copies, is handed to UICallDelegate as a closure, and its results
 * come back through captured local variables.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;


using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;

using Fluent = Melmedex.ACT.Fluent;
using FluentGraphics = Melmedex.ACT.Fluent.Graphics;

using System.Globalization;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interfaces.Fluent;



using Action = System.Action;
using Extension = Melmedex.ACT.Core.Extension;
using Wizard = Melmedex.ACT.Core.Wizards.Wizard;
using Assembly = System.Reflection.Assembly;
using Object = System.Object;

namespace Melmedex.ACT.Fluent
{
    /// <summary>
    /// Base for both script engines: it keeps the script kind and decodes the pointer returned by
    /// the native interpreter into a managed value, using a memory layout that depends on the
    /// platform.
    /// </summary>
    public class FluentScriptEngine
    {
        /// <summary>
        /// Set once by the constructor from the derived class and not read again in this class.
        /// </summary>
        protected FluentScriptType _scriptType;
        public FluentScriptEngine(FluentScriptType type)
        {
            _scriptType = type;
            // Chosen once per engine instance, so DecodeReturnValue reads each result with the
            // layout detected at construction.
            IsLinux = (Environment.OSVersion.Platform == PlatformID.Unix);
        }
        public bool IsLinux { get; set; }
        /// <summary>
        /// Reads a type tag from the native object and returns a bool, a string, a double, a long
        /// or a nested SchemeList built by recursion; any unhandled tag gives a descriptive string
        /// instead of an exception.
        /// </summary>
        public object DecodeReturnValue(IntPtr obj)
        {
            // Offset from the object start to the inline character data of string results; it is
            // used only by the two string branches.
            int headerSize = 32;
            int type = 0;
            if (IsLinux)
            {
                headerSize = 24;
                // On Unix the tag is a 32-bit value at offset 20; elsewhere it is a 16-bit value
                // at offset 18.
                type = Marshal.ReadInt32(obj, 20);
            }
            else
            {
                type = Marshal.ReadInt16(obj, 18);
            }
            if (type == 1)
            {
                return true;

            }
            // Tag 31 is checked in a separate if, after the tag 1 test, and starts the else-if
            // chain that handles every other tag.
            if (type == 31)
            {
                return false;
            }
            else if (type == 2)
            {
                IntPtr ptr = obj;
                // A pair stores two pointers back to back: the first is read at offset 0, and the
                // second one pointer-width later, so it is at offset 8 on a 64-bit process.
                IntPtr car = Marshal.ReadIntPtr(ptr);
                ptr = Marshal.ReadIntPtr(ptr, IntPtr.Size);
                // The first element is always decoded, so it must be a valid pointer; deep nesting
                // recurses once per level.
                object a = DecodeReturnValue(car);
                object b = null;
                // A zero second pointer ends the chain, and SchemeList then gets null as its
                // second value.
                if (ptr != IntPtr.Zero) b = DecodeReturnValue(ptr);
                SchemeList scil = new SchemeList(a, b);
                return scil;
            }
            else if (type == 3)
            {
                String outStr = "";
                IntPtr ptr = IntPtr.Add(obj, headerSize);
                // Each byte is widened to one char, so the text is read one byte per character
                // until the first zero byte.
                char ch = (char)Marshal.ReadByte(ptr);

                int i = 0;
                // With a zero byte right at the header end, the loop never runs and the result is
                // an empty string.
                while (ch != '\0') // is not zero
                {
                    outStr += ch;
                    i++;
                    ch = (char)Marshal.ReadByte(ptr, i);
                }
                return outStr;
            }
            else if (type == 4)
            {
                double[] vals = new double[1];
                // The eight bytes at the start of the object are copied out and read as a double.
                Marshal.Copy(obj, vals, 0, 1);
                return vals[0];
            }
            else if (type == 5)
            {
                long[] vals = new long[1];
                // Same as the double branch, but the eight bytes are read as a 64-bit integer.
                Marshal.Copy(obj, vals, 0, 1);
                return vals[0];
            }
            else if (type == 7)
            {
                String outStr = "";
                // Tag 7 is decoded exactly like tag 3, so both tags return a plain string.
                IntPtr ptr = IntPtr.Add(obj, headerSize);
                char ch = (char)Marshal.ReadByte(ptr);

                int i = 0;
                while (ch != '\0') // is not zero
                {
                    outStr += ch;
                    i++;
                    ch = (char)Marshal.ReadByte(ptr, i);
                }
                return outStr;
            }
            else
            {
                // Unknown tags are reported as text; for example tag 9 returns "type: 9", which a
                // caller might mistake for a real string result.
                return "type: " + type.ToString();
            }
        }
    }


    /// <summary>
    /// Engine for TUI commands: every command is wrapped in a ti-menu-load-string call before it is
    /// interpreted.
    /// </summary>
    public class FluentScriptEngineTUI : FluentScriptEngine, IScriptEngine
    {
        public FluentScriptEngineTUI() : base(FluentScriptType.TUI) { }
        public object SendCommand(string cmd, bool exceptionIfFalse = false)
        {
            string cmdText = cmd;
            // StringLiteral escapes the command so it can sit inside the quoted Scheme string; the
            // value assigned to cmdText just before is overwritten here.
            cmdText = string.Format("(ti-menu-load-string \"{0}\")", ReplaceString.StringLiteral(cmd));
            IntPtr retval = FluentHelpers.CX_Interpret_String(cmdText);
            // The returned pointer is decoded without a zero check, unlike the Scheme engine.
            object ret = DecodeReturnValue(retval);
            // A false result throws only when the caller asks for it; any other value, including
            // the "type: N" text, is returned unchanged.
            if (exceptionIfFalse && ret is bool && (bool)ret == false)
            {
                throw new Exception(string.Format("The following command exits on error: {0}", cmdText));
            }
            return ret;
        }
    }

    /// <summary>
    /// Engine that passes raw Scheme text to the interpreter unchanged; DefineFunction wraps some
    /// of its steps in TUI loading itself.
    /// </summary>
    public class FluentScriptEngineScheme : FluentScriptEngine, ISchemeScriptEngine
    {
        public FluentScriptEngineScheme() : base(FluentScriptType.Scheme) { }
        public object SendCommand(string cmd, bool exceptionIfFalse = false)
        {
            string cmdText = cmd;

            IntPtr retval = FluentHelpers.CX_Interpret_String(cmdText);
            // A zero pointer from the interpreter is returned as null before decoding, so callers
            // must handle null as well as the decoded types.
            if (retval == IntPtr.Zero) return null;
            object ret = DecodeReturnValue(retval);
            if (exceptionIfFalse && ret is bool && (bool)ret == false)
            {
                throw new Exception(string.Format("The following command exits on error: {0}", cmdText));
            }
            return ret;
        }

        /// <summary>
        /// defines the given lambda function and prevents Scheme from returning its description
        /// </summary>
        /// <param name="cmd">command containing a Scheme definition in lambda style</param>
        /// <returns></returns>
        public object DefineFunction(string cmd)
        {
            // this function executes a calculation in Schemescript without letting scheme report an error

            // idea is to:
            // define the given lambda function, ignoring any potential error
            // then redefining the same function but only using a temporary variable name as value inside the lambda description
            // then setting the real identifier in single quotes to the lambda function stored in the temporary variable

            // get the function identifier
            // pattern: possible white space (\s*), open parenthesis (\(), possible white space (\s*), word "define" (\define),
            //     possible white space (\s*), open parenthesis (\(), possible white space (\s*), function name, enclosed in brackets to extract it
            Regex regEx = new Regex(@"\s*\(\s*define\s*\(\s*([\w-_]+)");
            // The pattern is not anchored, so the first define form anywhere in cmd is taken; for
            // "(define (myfn x) (* x 2))" group 1 is "myfn".
            var match = regEx.Match(cmd);
            if (!match.Success)
                throw new Exception("Invalid command.");
            // A successful match of this pattern has two groups: the whole match and the captured
            // name.
            if (match.Groups.Count != 2) // single function name
                throw new Exception("Invalid command.");

            // get the function identifier and its location inside cmd
            var fctIdent = match.Groups[1];
            string fctName = fctIdent.Value;
            // Index points into the original cmd, so the splice below cuts out exactly the
            // captured name.
            int pos = fctIdent.Index;

            // create a new string in which the function identifier is replaced by the temporary variable name
            string cmdTemp = cmd.Substring(0, pos) + "actTempVar" + cmd.Substring(pos + fctIdent.Length);

            //need to load the command in TUI so that string literals inside the string are attached correctly
            string tmp = string.Format("(ti-menu-load-string \"{0}\")", ReplaceString.StringLiteral(cmdTemp));
            // execute it, ignore output
            this.SendCommand(tmp, false);
            // Sent directly, without TUI wrapping; this binds the real name to an identity lambda,
            // and the value the interpreter returns for that define is what the method returns.
            var ret = SendCommand(string.Format("(define {0} (lambda (x) x))", fctName), false);
            // execute the command for setting the function identifier to the lambda function in the temp variable
            tmp = string.Format("(ti-menu-load-string \"{0}\")",
                ReplaceString.StringLiteral(string.Format("(set! {0} {1})", fctName, "actTempVar")));
            // Runs last, after actTempVar has been defined by the first call; the name then points
            // to the user's function, e.g. "(set! myfn actTempVar)".
            this.SendCommand(tmp, false);
            // The result of the set! call is discarded; callers get only the result of the
            // placeholder define.
            return ret;
        }
    }

    /// <summary>
    /// Implementation of the ACT API object called ExtAPI::Fluent::Application
    /// </summary>
    public class FluentExtAPIApplication : Interfaces.Common.IFluentApplication
    {
        /// <summary>
        /// Shared with FluentExtensionAPI, which passes the same FluentApplication to this
        /// constructor.
        /// </summary>
        protected readonly FluentApplication _fluentApi;

        internal FluentExtAPIApplication(FluentApplication fluentApi)
        {
            _fluentApi = fluentApi;
        }

        /// <summary>
        /// The closure writes its result into the local ret, so the value returned is whatever
        /// action produced before UICallDelegate returned; if it has not run, null is returned.
        /// </summary>
        public object InvokeUIThread(Func<object> action)
        {
            object ret = null;
            _fluentApi.UICallDelegate(() =>
                {
                    // Exceptions thrown by action are not caught here.
                    ret = action();
                }
            );
            return ret;
        }

        public object InvokeUIThread(Func<object, object> action, object arg)
        {
            object ret = null;
            // The argument is captured by the closure and passed to action when the delegate runs.
            _fluentApi.UICallDelegate(() =>
                {
                    ret = action(arg);
                }
            );
            return ret;
        }


        public void LogInfo(string msg)
        {
            // Forwards the text unchanged to the native message helper.
            FluentHelpers.CX_Message(msg);
        }

        public IList<string> ScriptNames
        {
            get
            {
                // A new list is built on each call, so changes a caller makes do not affect later
                // calls.
                return new List<string>() { FluentScriptType.Scheme.ToString(), FluentScriptType.TUI.ToString() };
            }
        }
        /// <summary>
        /// Compares the name against both enum names in lower case using the invariant culture, so
        /// "scheme" and "SCHEME" both match; a null name throws NullReferenceException.
        /// </summary>
        public object ScriptByName(string name)
        {
            if (name.ToLower(System.Globalization.CultureInfo.InvariantCulture) == FluentScriptType.Scheme.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                return new FluentScriptEngineScheme();
            else if (name.ToLower(System.Globalization.CultureInfo.InvariantCulture) == FluentScriptType.TUI.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                return new FluentScriptEngineTUI();
            else
                return null;
        }

    }


    /// <summary>
    /// Implementation of the ACT API object called ExtAPI
    /// </summary>
    public class FluentExtensionAPI : ExtensionAPI, Interfaces.Common.IFluentExtAPI
    {
        /// <summary>
        /// Gets the ACT API of the FLUENT Application
        /// </summary>
        internal FluentApplication ApplicationAPI { get; private set; }

        #region Attributes
        /// <summary>
        /// Left null until UserInterface is first read.
        /// </summary>
        private FluentUserInterface _userInterface;
        private readonly FluentExtAPIApplication _application;

        private FluentGraphics.FluentGraphics _graphics = new FluentGraphics.FluentGraphics();

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the class <see cref="FluentExtensionAPI" />, using a specified extension configuration.
        /// </summary>
        /// <param name="extensionConfiguration">The extension configuration on which the API will be based.</param>
        public FluentExtensionAPI(FluentApplication application, Melmedex.ACT.Core.Extension extension) : base(application.ApplicationContext, extension)
        {
            // Must be set before any UI or wizard member is used, since those members read
            // ApplicationAPI.
            this.ApplicationAPI = application;
            _application = new FluentExtAPIApplication(application);
        }

        #endregion
        public override ProgressHelper CreateProgressHelper()
        {
            // Any caller asking for a progress helper from this API gets NotImplementedException.
            throw new NotImplementedException();
        }


        /// <summary>
        /// Returns a reference to the <see cref="IUserInterface"/> object, part of the API, which provides properties and methods
        /// to access and interact with the ACT application's user interface.
        /// </summary>
        public IUserInterface UserInterface
        {
            // Created on first access and reused afterwards.
            get { return _userInterface ?? (_userInterface = new FluentUserInterface(this)); }
        }

        public override void CleanUp() { }

        /// <summary>
        /// This API exposes no application data model; callers get null.
        /// </summary>
        public override Melmedex.ACT.Core.Application.Model.IApplicationObject ApplicationDataModel { get { return null; } }

        /// <summary>
        /// Returns a reference to the <see cref="Interfaces.Common.IFluentApplication"/> object,
        /// part of the API, providing properties and methods related to FLUENT application data.
        /// </summary>
        public Interfaces.Common.IFluentApplication Application { get { return _application; } }

        /// <summary>
        /// Returns a reference to the <see cref="ACT.Interfaces.Graphics.IGraphics"/> object,
        /// part of the API, providing methods related to graphics connection.
        /// </summary>
        public ACT.Interfaces.Graphics.IGraphics Graphics { get { return _graphics; } }



        public override void LaunchCurrentWizardStep(string extensionIdentifier, Core.Wizards.Wizard baseWizard, bool needReset)
        {
            // All wizard work runs inside the UI delegate, so the state it changes is touched only
            // from within that call.
            ApplicationAPI.UICallDelegate(() =>
            {
                var wizardManager = ApplicationAPI.ApplicationContext.WizardsManager;
                // Extensions are matched by their serialized identifier, so extensionIdentifier
                // must be in the same serialized form.
                Melmedex.ACT.Core.Extension extension = ApplicationAPI.ApplicationContext.Extensions.FirstOrDefault(e => e.Identifier.Serialize() == extensionIdentifier);
                // A new wizard is started only when none is running or the running one has a
                // different name; otherwise only the step is moved.
                if (wizardManager.CurrentWizard == null || wizardManager.CurrentWizard.Name != baseWizard.Name)
                {
                    // Necessary due to API v1
                    if (extension == null)
                        return;
                    var wizardDataModel = extension.DataModel.Wizards.FirstOrDefault(w => w.Name == baseWizard.Name);
                    if (wizardDataModel == null)
                        return;
                    var wizardDef = new Core.Wizards.WizardDefinition(wizardDataModel, extension);

                    wizardManager.StartWizard(wizardDef, baseWizard);
                    // The step is found by name in the new wizard; if no step has that name,
                    // CurrentStep becomes null and is passed to ActivateStep as is.
                    wizardManager.CurrentWizard.CurrentStep = wizardManager.CurrentWizard.Steps.FirstOrDefault(s => s.Name == baseWizard.CurrentStep.Name);
                }
                else
                {
                    // Necessary due to API v1
                    wizardManager.CurrentWizard.CurrentStep = wizardManager.CurrentWizard.Steps.FirstOrDefault(s => s.Name == baseWizard.CurrentStep.Name);
                }

                ApplicationAPI.WizardLauncher.ActivateStep(wizardManager.CurrentWizard.CurrentStep, needReset, true);
                // Showing the current panel again refreshes the container after the step change.
                ApplicationAPI.WizardLauncher.GetContainer().ShowPanel(ApplicationAPI.WizardLauncher.GetContainer().CurrentPanel);
#pragma warning disable 105
                // Set only on the paths that reach ActivateStep.
                ApplicationAPI.HaveToStop = true;
            }
            );
#pragma warning restore 105
        }


        /// <summary>
        /// Runs on the calling thread, not through UICallDelegate; with no wizard launcher it does
        /// nothing.
        /// </summary>
        public override void StopCurrentWizard()
        {
            var wizardLauncher = ApplicationAPI.WizardLauncher;
            if (wizardLauncher != null)
            {
                wizardLauncher.OnExitWizard();
                // trick : cause the container to refresh
                wizardLauncher.GetContainer().ShowPanel(wizardLauncher.GetContainer().CurrentPanel);
            }
        }
    }

    /// <summary>
    /// Panel that hosts a native web-browser panel under its container name, and also serves as its
    /// own browser object.
    /// </summary>
    internal class FluentPanelContainer : UIContainer, IBrowser
    {
        private Action _createAction;

        /// <summary>
        /// Instantiates a new instance of the class <see cref="FluentPanelContainer" />.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="renderer">The renderer.</param>
        internal FluentPanelContainer(string name, UIRenderer renderer)
            : base(name, renderer)
        {
            // The create action is stored for later use, and the native panel is also created at
            // once in the constructor.
            _createAction = internalCreatePanel;
            internalCreatePanel();
            // The container acts as its own browser, so browser calls on _browser come back to
            // NavigateToPage here.
            _browser = this;
        }
        private void internalCreatePanel()
        {
            FluentHelpers.createWebBrowserPanel(_name);
        }

        public string Html { get; set; }

        /// <summary>
        /// Parses "&amp;"-separated key=value pairs; for example
        /// "ACTSocketName=abc&amp;ACTPort=5000" gives socket "abc" and port 5000.
        /// </summary>
        public void NavigateToPage(string page, string args)
        {

            string socketname = "";
            int port = 0;
            // A null args throws; items without exactly one "=" are skipped.
            string[] items = args.Split('&');
            foreach (string item in items)
            {
                var carg = item.Split('=');
                // When a key repeats, its last value wins; missing keys keep "" and 0.
                if (carg.Count() == 2)
                {
                    if (carg[0] == "ACTSocketName")
                    {
                        socketname = carg[1];
                    }
                    if (carg[0] == "ACTPort")
                    {
                        // A non-numeric port makes int.Parse throw a FormatException before any
                        // navigation happens.
                        port = int.Parse(carg[1]);
                    }
                }

            }
            FluentHelpers.navigateTo(_name, page, socketname, port);

        }
    }
    /// <summary>
    /// Turns the abstract renderer requests into Fluent containers and native dialog helpers; every
    /// native dialog call goes through UICallDelegate.
    /// </summary>
    internal class FluentRenderer : UIRenderer
    {
        internal FluentRenderer(ApplicationContext applicationContext)
            : base(applicationContext)
        {
        }

        public override ACT.Interfaces.UserInterface.IContainer CreateDialogContainer(string name, int x, int y, int width, int height)
        {
            // Position and size are not used; the dialog container gets only the name and this
            // renderer.
            return new FluentDialogContainer(name, this);
        }

        public override ACT.Interfaces.UserInterface.IContainer CreatePanelContainer(string name, string panelPosition, int width, int height)
        {
            // Panel position and size are not used; creating the container also creates the native
            // panel.
            return new FluentPanelContainer(name, this);
        }



        /// <summary>
        /// Turns a filter such as "Text|*.txt|All|*.*" into "Text (*.txt);;All (*.*)": each
        /// description is followed by its pattern in brackets, and the pairs are joined with ";;".
        /// An empty filter gives an empty Qt filter.
        /// </summary>
        protected override string UIShowFileOpenDialog(string filter = "", string defaultFolder = "")
        {
            string qtFilter = "";
            List<string> items = filter.Split('|').ToList();
            // Steps over description and pattern pairs; with an odd count the last description is
            // added without brackets, e.g. "Text|*.txt|All" gives "Text (*.txt);;All".
            for (int i = 0; i < items.Count(); i = i + 2)
            {
                if (!string.IsNullOrEmpty(qtFilter)) qtFilter = qtFilter + ";;";

                qtFilter = qtFilter + items[i];
                // Semicolons in a pattern become spaces, so "*.png;*.jpg" turns into "(*.png
                // *.jpg)".
                if (i + 1 < items.Count()) qtFilter = qtFilter + " (" + items[i + 1].Replace(';', ' ') + ")";

            }

            string filename = "";
            UICallDelegate(() =>
                {
                    // The selected path is written to the captured local and returned after
                    // UICallDelegate returns.
                    filename = FluentHelpers.selectFile("Open File...", defaultFolder, qtFilter); ;
                });
            return filename;
        }

        protected override string UIShowFolderOpenDialog(string folder = "")
        {
            string foldername = "";
            UICallDelegate(() =>
                {
                    // Result is empty unless the delegate sets it before the return.
                    foldername = FluentHelpers.selectFolder("Select Folder...", folder);
                });
            return foldername;
        }

        protected override string UIShowSaveDialog(string filter = "", string folder = "")
        {
            string qtFilter = "";
            List<string> items = filter.Split('|').ToList();
            // Same filter conversion as the open dialog, so a change to one should be made to
            // both.
            for (int i = 0; i < items.Count(); i = i + 2)
            {
                if (!string.IsNullOrEmpty(qtFilter)) qtFilter = qtFilter + ";;";

                qtFilter = qtFilter + items[i];
                if (i + 1 < items.Count()) qtFilter = qtFilter + " (" + items[i + 1].Replace(';', ' ') + ")";

            }
            string filename = "";
            UICallDelegate(() =>
                {
                    // The save variant gets the same converted filter and the caller's folder.
                    filename = FluentHelpers.selectFileToSave("Save File...", folder, qtFilter);
                });

            return filename;
        }

        public override void CopyToClipboard(string text)
        {
            // The text is captured by the closure and copied inside the UI delegate.
            UICallDelegate(() => FluentHelpers.copyToClipboard(text));
        }


    }

    /// <summary>
    /// Managed view of one native toolbar: the native toolbar is created as soon as the object is
    /// built, and buttons are tracked by name.
    /// </summary>
    public class FluentToolbar : IApplicationToolbar
    {

        #region Privates 

        /// <summary>
        /// Keyed by entry name, so each button name can be used only once per toolbar.
        /// </summary>
        private Dictionary<string, IApplicationEntry> _entries = new Dictionary<string, IApplicationEntry>();

        #endregion

        #region Constructor
        internal FluentToolbar(string name, string caption, Melmedex.ACT.Core.Extension extension)
        {
            this.Extension = extension;
            this.Caption = caption;
            this.Name = name;
            // Creation happens in the constructor, so each new FluentToolbar adds a native toolbar
            // right away.
            FluentToolbarManager.createToolbar(name, caption);
        }
        #endregion

        #region IApplicationToolbar Members

        public Melmedex.ACT.Core.Extension Extension { get; private set; }

        public string Caption { get; private set; }

        public IApplicationEntry CreateButton(string name, string caption, string icon, string tooltip)
        {
            var tbentry = new FluentToolbarEntry(this, name, caption, icon, tooltip);
            // Dictionary.Add throws ArgumentException for a name that is already used, after the
            // entry object has already been built.
            _entries.Add(name, tbentry);
            return tbentry;
        }

        public IApplicationEntry CreateDropdown(string name, string caption, string icon, string tooltip)
        {
            // Dropdowns are not supported; every call throws.
            throw new NotImplementedException();
        }

        public IApplicationEntry CreateSeparator()
        {
            throw new NotImplementedException();
        }

        public ReadOnlyCollection<IApplicationEntry> Entries
        {
            // Returns a snapshot copy, so later adds and removes do not change collections already
            // handed out.
            get { return new ReadOnlyCollection<IApplicationEntry>(_entries.Values.ToList()); }
        }

        public string Name { get; private set; }

        public void RemoveEntry(IApplicationEntry entry)
        {
            // The native button is deleted first, then the managed entry; removing a name that is
            // not tracked does not throw.
            FluentToolbarManager.deleteToolbarButton(this.Name, entry.Name);
            _entries.Remove(entry.Name);
        }

        public bool Visible { get; set; }

        #endregion
    }

    /// <summary>
    /// Declares the native toolbar functions and creates FluentToolbar objects; it keeps no list of
    /// toolbars.
    /// </summary>
    internal class FluentToolbarManager : IApplicationToolbarManager
    {




        #region imports from Melmedex.ACT.FluentLib.dll
        /// <summary>
        /// Strings are marshalled as BSTRs for every export in this region.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void createToolbar([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr)] string caption);

        /// <summary>
        /// Takes a native function pointer for the button callback.
        /// </summary>
        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void createToolbarButton([MarshalAs(UnmanagedType.BStr)] string toolbarName,
            [MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr)] string caption,
            [MarshalAs(UnmanagedType.BStr)] string icon, [MarshalAs(UnmanagedType.BStr)] string toolTip, IntPtr func);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void deleteToolbar([MarshalAs(UnmanagedType.BStr)] string name);

        [DllImport("Melmedex.ACT.FluentLib.dll", SetLastError = true)]
        internal static extern void deleteToolbarButton([MarshalAs(UnmanagedType.BStr)] string toolbarName, [MarshalAs(UnmanagedType.BStr)] string name);


        #endregion

        #region IApplicationToolbarManager Members

        public IApplicationToolbar CreateToolbar([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr)] string caption, IExtension parentExtension)
        {
            // Any extension that is not a Core.Extension is stored as null on the toolbar.
            return new FluentToolbar(name, caption, parentExtension as Melmedex.ACT.Core.Extension);
        }

        public void RemoveToolbar(IApplicationToolbar toolbar)
        {
            // Deletes only the native toolbar; the FluentToolbar and its entry dictionary are left
            // as they are.
            deleteToolbar(toolbar.Name);
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<IApplicationToolbar> Toolbars
        {
            // Enumerating toolbars is not supported by this manager and throws.
            get { throw new NotImplementedException(); }
        }

        #endregion
    }

    /// <summary>
    /// ACT API UserInterface object providing methods to administrate the Start and the Toolbars of the ACT Application.
    /// </summary>
    internal class FluentUserInterface : IUserInterface
    {
        /// <summary>
        /// Gives access to ApplicationAPI, the source of the toolbar manager and renderer.
        /// </summary>
        private readonly FluentExtensionAPI _api;

        public FluentUserInterface(FluentExtensionAPI api) { _api = api;}

        // Not used in FLUENT
        public IntPtr MainHandle
        {
            get { throw new NotImplementedException(); }
        }
        // Not used in FLUENT
        public dynamic MainWindow
        {
            get { throw new NotImplementedException(); }
        }

        public ReadOnlyCollection<IToolbar> Toolbars
        {
            // Converts every toolbar from the application's manager with AsIToolbar into a new
            // read-only list on each read.
            get { return _api.ApplicationAPI.ToolbarManager.Toolbars.Select((toolbar) => toolbar.AsIToolbar()).ToList().AsReadOnly(); }
        }

        public INamedCollection<IToolbar> GetExtensionToolbars(IExtension extension)
        {
            // Returns a new empty collection for any extension, including null.
            return new NamedCollection<IToolbar>(new List<IToolbar>());
        }

        /// <summary>
        /// Always reports interactive mode.
        /// </summary>
        public bool IsBatchMode { get { return false; } }

        /// <summary>
        /// Reads the renderer from the application each time rather than caching it.
        /// </summary>
        public IRenderer UIRenderer { get { return _api.ApplicationAPI.UIRenderer; } }

        /// <summary>
        /// No progress monitor is available here; reading it throws.
        /// </summary>
        public IProgressMonitor ProgressMonitor { get { throw new NotImplementedException(); } }
    }

}
