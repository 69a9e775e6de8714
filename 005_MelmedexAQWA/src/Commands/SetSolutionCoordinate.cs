/*
 * Stores a new identifier string on the AqwaSolution entity that belongs to the same system as a
 * given AQWA container, and on request pushes it to a running AQWA editor session. Execute reads
 * the AqwaModel entity from the given container, resolves the owning system, finds that system's
 * AqwaSolution container and writes the "coordinate" property there. With ForceUpdate equal to 1,
 * it looks up a connection manager in the add-in's shared static dictionary by the model's
 * ModelHash. If that manager's client is running and connected, it sends the solution's StableHash
 * with the new identifier. The Invoke and Create members fill the three parameters through chained
 * setters that record each parameter name, then hand the command to a context.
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
using Melmedex.Core;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    ///  Set the Solution component identifier in the AQWA editor
    ///  </summary>
    [SessionCommand("SetSolutionCoordinate", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public class SetSolutionCoordinate : ICommand
    {
        #region Parameters

        /// <summary>
        /// Solution container
        /// </summary>
        #region Container
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        #endregion

        #region ForceUpdate
        /// <summary>
        /// Defaults to 0, which only stores the identifier. A value of 1 also pushes it to the
        /// editor.
        /// </summary>
        [Parameter(Default = 0)]
        public int ForceUpdate;
        #endregion

        #region NewCoord
        /// <summary>
        /// Stored as given. No null or length check is applied before storing or pushing.
        /// </summary>
        [Parameter()]
        public string NewCoord;
        #endregion

        #endregion

        #region Argument tracking
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Recorded parameter names. Null until a setter or the _SpecifiedArguments_ setter runs.
        /// </summary>
        private List<string> _argumentsList_;
        #endregion

        #region Execution
        /// Sets the Solution component identifier in the AQWA editor.
        /// <param name="context">Context for Command execution</param>
        public void Execute(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            // Read from the given container itself rather than from its sources, and used only for
            // its ModelHash.
            DataReference da = helper.GetEntity(Container, "AqwaModel");
            // If no system reference is found, nothing is stored or pushed.
            DataReference system = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);

            if (system != null)
            {
                // The solution container is located among the system's containers by its full type
                // name.
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference solutionContainerRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, system);
                DataReference solution = helper.GetEntity(solutionContainerRef, "AqwaSolution");

                // The identifier is stored before any editor work, so a missing connection still
                // leaves the new value on the solution.
                DataModelHelper.SetProperty<string>(context, solution, "coordinate", NewCoord);
                if (ForceUpdate == 1)
                {
                    // A missing model entity gives a null hash, which skips the dictionary lookup
                    // and therefore the push.
                    string modelHashId = da != null ? DataModelHelper.GetProperty<string>(context, da, "ModelHash") : null;
                    string solutionStableHashId = DataModelHelper.GetProperty<string>(context, solution, "StableHash");

                    CoreAddin.AddinConnectionManager mgr = null;
                    // mgr stays null when there is no hash or no manager is registered under it.
                    if (modelHashId != null)
                        CoreAddin._addinConMgrDic.TryGetValue(modelHashId, out mgr);
                    // Every part of the chain is tested, so an absent manager or connection just
                    // skips the editor call.
                    bool isConnected = mgr != null && mgr._AQWAConnection != null && mgr._AQWAConnection.IsClientRunningAndConnected();
                    if (isConnected)
                    {
                        // The solution's StableHash identifies it to the editor alongside the new
                        // identifier.
                        mgr._melvirenHelper.WB2SetupID(solutionStableHashId, NewCoord);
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
        /// Fills the command from the arguments and starts it on the given context without
        /// blocking.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(thisCommand);
        }
        #endregion

        #region B
        /// <summary>
        /// Requests a waited-for run and blocks the caller until the command ends.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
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
        /// Asynchronous run that reports progress through the supplied monitor.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(progressMonitor, thisCommand);
        }
        #endregion

        #region D
        /// <summary>
        /// Blocking run whose new configuration carries both the wait flag and the progress
        /// monitor.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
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
        /// The caller's configuration goes to the context unchanged.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return context.InvokeAsync(invokeConfiguration, thisCommand);
        }
        #endregion

        #region F
        /// <summary>
        /// Sets the wait flag on the result of Clone, not on the argument, then blocks until done.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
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
        /// Uses CurrentContext.AsCommandContext in place of a passed context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return CurrentContext.AsCommandContext.InvokeAsync(thisCommand);
        }
        #endregion

        #region B
        /// <summary>
        /// Blocking run on the current command context.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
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
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, thisCommand);
        }
        #endregion

        #region F
        /// <summary>
        /// Clones the given configuration, marks the clone as waited for, and blocks on the current
        /// command context.
        /// </summary>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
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
        /// An empty command with no parameters set and no names recorded.
        /// </summary>
        public static SetSolutionCoordinate Create()
        {
            return new SetSolutionCoordinate();
        }

        /// <summary>
        /// Returns a filled command without running it.
        /// </summary>
        public static SetSolutionCoordinate Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int ForceUpdate, string NewCoord)
        {
            SetSolutionCoordinate thisCommand = new SetSolutionCoordinate();
            thisCommand.SetContainer(Container);
            thisCommand.SetForceUpdate(ForceUpdate);
            thisCommand.SetNewCoord(NewCoord);
            return thisCommand;
        }
        #endregion

        #region Documentation
        /// <summary>
        /// Empty name yields the summary, known parameter names yield their texts (empty for
        /// ForceUpdate and NewCoord), and any other name yields null.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Set the Solution component identifier in the AQWA editor\r\n </summary>";
            if (paramName == "Container")
                return "Solution container";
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
        /// Stores the value, adds its name to the recorded list, and returns this command for
        /// chaining. Repeated calls add the name again.
        /// </summary>
        public SetSolutionCoordinate SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        #endregion

        #region Argument setter
        public SetSolutionCoordinate SetForceUpdate(int new_ForceUpdate)
        {
            ForceUpdate = new_ForceUpdate;
            _arguments_.Add("ForceUpdate");
            return this;
        }
        #endregion

        #region Argument setter
        public SetSolutionCoordinate SetNewCoord(string new_NewCoord)
        {
            NewCoord = new_NewCoord;
            _arguments_.Add("NewCoord");
            return this;
        }
        #endregion

        #region Argument list
        /// <summary>
        /// Getting returns the stored list itself, which is null if nothing was recorded. Setting
        /// copies the given sequence into a new list.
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
        /// Lazily creates the list, so the setters never append to null.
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
        /// Runs this command on the given context and blocks, without the WillBeWaitedFor flag.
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
        /// Blocking run on the given context with a progress monitor.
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
