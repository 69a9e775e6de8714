/*
 * Stores a new identifier string on an AqwaSetup entity and, when asked, pushes it to a running
 * AQWA editor session. Execute searches the setup container's upstream sources for a container of
 * the AqwaModel type. Only when one is found does it write the "coordinate" property on the setup.
 * With ForceUpdate equal to 1, it then uses the model's ModelHash to find a connection manager in
 * the add-in's shared static dictionary. If that manager's client is running and connected, it
 * sends the setup's StableHash together with the new identifier. The static and instance Invoke
 * and Create members build a command, fill its three parameters through chained setters that also
 * record each parameter name, and hand it to a context to run.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using static Melmedex.AQWA.CoreAddin;
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.AQWA.Commands.HelperClasses;
namespace Melmedex.AQWA.Commands
{
    /// <summary>
    ///  Set the Analysis component identifier in the AQWA editor
    ///  </summary>
    [SessionCommand("SetSetupCoordinate", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public class SetSetupCoordinate : ICommand
    {
        #region Parameters

        /// <summary>
        /// Setup container
        /// </summary>
        #region Container
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        #endregion

        #region ForceUpdate
        /// <summary>
        /// Only the value 1 turns on the length check and the push to the editor. Any other value
        /// just stores the identifier.
        /// </summary>
        [Parameter()]
        public int ForceUpdate;
        #endregion

        #region NewCoord
        /// <summary>
        /// Identifier text written to the setup's "coordinate" property and, when pushed, sent to
        /// the editor. With ForceUpdate 1 it must be non-null and at most three characters long.
        /// </summary>
        [Parameter()]
        public string NewCoord;
        #endregion

        #endregion

        #region Argument tracking
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Names of the parameters supplied through the setters or assigned through
        /// _SpecifiedArguments_. It stays null until one of those runs.
        /// </summary>
        private List<string> _argumentsList_;
        #endregion

        #region Execution
        /// Sets the Analysis component identifier in the AQWA editor.
        /// <param name="context">Context for Command execution</param>
        public void Execute(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            // Stays null unless a source container of the AqwaModel type is found. A null value
            // here makes the whole command do nothing.
            DataReference da = null;
            DataReference aqwaSetup = helper.GetEntity(Container, "AqwaSetup");
            // Sources come grouped by key, each key holding a list of container references. Every
            // list is searched, not just one key.
            SourceContainerDictionary sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container);
            foreach (KeyValuePair<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> entry in sources)
            {
                foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference cont in entry.Value)
                {
                    string typeName = context.Project.GetContainerType(cont);
                    // Matched by the full type name. If several sources match, the last one
                    // visited supplies the model entity.
                    if (typeName == "Melmedex.AQWA.CoreAddin:AqwaModel")
                    {
                        da = helper.GetEntity(cont, "AqwaModel");
                    }
                }
            }

            // Without a model source, the setup keeps its old identifier whatever ForceUpdate is.
            if (da != null)
            {
                // A push request with a missing or over-long identifier stores nothing, so the
                // setup and the editor stay in step.
                if (ForceUpdate == 1 && (NewCoord == null || NewCoord.Length > 3))
                    return;
                // The identifier is stored before any editor work. A disconnected editor still
                // leaves the new value on the setup.
                DataModelHelper.SetProperty<string>(context, aqwaSetup, "coordinate", NewCoord);
                // For example, NewCoord "AB" with ForceUpdate 1 passes the length check above
                // (length 2), is stored, and reaches this branch. "ABCD" (length 4) would have
                // returned before anything was stored.
                if (ForceUpdate == 1)
                {
                    // The model's ModelHash is the key under which the add-in keeps the connection
                    // manager for that model.
                    string modelMashId = DataModelHelper.GetProperty<string>(context, da, "ModelHash");
                    string setupStableHashId = DataModelHelper.GetProperty<string>(context, aqwaSetup, "StableHash");

                    CoreAddin.AddinConnectionManager mgr;
                    // TryGetValue leaves mgr null when no manager is registered for the hash, and
                    // the next line treats that as not connected.
                    CoreAddin._addinConMgrDic.TryGetValue(modelMashId, out mgr);
                    // Each link of the chain is checked in turn, so a missing manager or
                    // connection just skips the push.
                    bool isConnected = mgr != null && mgr._AQWAConnection != null && mgr._AQWAConnection.IsClientRunningAndConnected();
                    if (isConnected)
                    {
                        // The editor is addressed by the setup's StableHash, not by the container
                        // reference.
                        mgr._melvirenHelper.WB2SetupID(setupStableHashId, NewCoord);
                    }                    
                }
            }

        }
        #endregion

        #region All constructors

        #region Static member functions

        #region sync
        #region A
        /// <summary>
        /// Builds the command from the three values and starts it on the given context without
        /// waiting. The returned result tracks the run.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(thisCommand);
        }
        #endregion

        #region B
        /// <summary>
        /// Starts the command with WillBeWaitedFor set to true and blocks the calling thread until
        /// it finishes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            context.InvokeAsync(new InvokeConfiguration
            {
                WillBeWaitedFor = true
            }, thisCommand).Wait();
        }
        #endregion

        #region C
        /// <summary>
        /// Like the plain asynchronous form, but progress is reported through the given monitor.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(progressMonitor, thisCommand);
        }
        #endregion

        #region D
        /// <summary>
        /// Blocks until the command is done, passing both the wait flag and the progress monitor in
        /// a new configuration.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            context.InvokeAsync(new InvokeConfiguration
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            }, thisCommand).Wait();
        }
        #endregion

        #region E
        /// <summary>
        /// Passes the caller's configuration object to the context as it is.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(invokeConfiguration, thisCommand);
        }
        #endregion

        #region F
        /// <summary>
        /// WillBeWaitedFor is set on the object returned by Clone rather than on the passed
        /// configuration, then the call blocks until the command ends.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, thisCommand).Wait();
        }
        #endregion
        #endregion

        #region async using current context
        #region A
        /// <summary>
        /// Runs on CurrentContext.AsCommandContext instead of a passed context. Otherwise it
        /// matches the context-taking asynchronous form.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return CurrentContext.AsCommandContext.InvokeAsync(thisCommand);
        }
        #endregion

        #region B
        /// <summary>
        /// Uses the current command context and blocks until the command completes.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration
            {
                WillBeWaitedFor = true
            }, thisCommand).Wait();
        }
        #endregion


        #region E
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, thisCommand);
        }
        #endregion

        #region F
        /// <summary>
        /// Clones the configuration before setting the wait flag, then waits on the current command
        /// context.
        /// </summary>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, thisCommand).Wait();
        }
        #endregion
        #endregion

        #region Factories
        /// <summary>
        /// Returns a command with no parameters set and no argument names recorded.
        /// </summary>
        public static SetSetupCoordinate Create()
        {
            return new SetSetupCoordinate();
        }

        /// <summary>
        /// Fills all three parameters and records their names, but does not run the command.
        /// </summary>
        public static SetSetupCoordinate Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSetupCoordinate thisCommand = new SetSetupCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return thisCommand;
        }
        #endregion

        #region Documentation
        /// <summary>
        /// Returns the summary text for an empty name, a text for each known parameter (empty for
        /// ForceUpdate and NewCoord), and null for any other name.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Set the Analysis component identifier in the AQWA editor\r\n </summary>";
            if (paramName == "Container")
                return "Setup container";
            if (paramName == "ForceUpdate")
                return "";
            if (paramName == "NewCoord")
                return "";
            return null;
        }
        #endregion
        #endregion

        #region Non-static member functions
        #region Argument setter
        /// <summary>
        /// Each setter stores the value, appends the parameter name to the recorded list, and
        /// returns the command so calls can be chained. Calling a setter twice records the name
        /// twice.
        /// </summary>
        public SetSetupCoordinate SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        #endregion

        #region Argument setter
        public SetSetupCoordinate SetForceUpdate(int new_ForceUpdate)
        {
            ForceUpdate = new_ForceUpdate;
            _arguments_.Add("ForceUpdate");
            return this;
        }
        #endregion

        #region Argument setter
        public SetSetupCoordinate SetNewCoord(string new_NewCoord)
        {
            NewCoord = new_NewCoord;
            _arguments_.Add("NewCoord");
            return this;
        }
        #endregion

        #region Argument list
        /// <summary>
        /// The getter returns the recorded list itself, which is null if nothing was recorded. The
        /// setter replaces it with a new list copied from the given sequence.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Creates the list on first use, so the setters always have a list to append to.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        #endregion

        #region invokers
        #region where the context is given
        #region sync

        /// <summary>
        /// Runs this already-filled command on the given context and blocks until it finishes,
        /// without setting WillBeWaitedFor.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        #endregion

        #region async
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        #endregion
        #endregion

        #region where the context is given
        #region sync

        /// <summary>
        /// Same blocking run, with progress reported through the given monitor.
        /// </summary>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        #endregion

        #region async
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #endregion

        #endregion
        #endregion
        #endregion
    }
}
