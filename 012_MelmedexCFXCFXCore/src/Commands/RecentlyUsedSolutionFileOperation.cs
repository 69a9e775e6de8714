/*
 * Imports a solver results file into the selected CFX solution container through a context-menu
 * entry, and also provides an internal command that refreshes the source object of a setup
 * container. The operation looks up the selected container by entity type twice: once when the
 * menu item is queried, to decide whether it is visible, and again when it runs. On Invoke, the
 * chosen local path or repository file is added to the recently used list under "CFXSolutionFile"
 * and then handed to the matching import invoker. RefreshSetupCommand is built through Create and
 * SetContainer, which record each argument name that was set. Its static InvokeAsync and
 * InvokeAndWait overloads hand the command to an explicit or current command context.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Operation for importing a recently used CFX Solution File
    /// </summary>
    [GuiOperation("Import Solution")]
    [ContextMenu(Priority = 50.1f)]
    [RecentlyUsedFiles("CFXSolutionFile", HasBrowse = true, HasRepository = false)]
    public class RecentlyUsedSolutionFileOperation : RecentlyUsedFilesOperation
    {
        /// <summary>
        /// Filter string for the browse dialog, made of description|pattern pairs: the first pair
        /// allows five solver result extensions, and the second allows any file.
        /// </summary>
        private const string _filter = "CFX Solver Results File (*.res;*.mres;*.bak;*.trn;*.err)|*.res;*.mres;*.bak;*.trn;*.err|All Files(*)|*";

        /// <summary>
        /// Gui item callback.
        /// </summary>
        /// <param name="guiInformation">The GUI information.</param>
        public override void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Visibility is decided entirely by the static DetermineVisibility, so the menu item
            // and any other caller of that method apply the same rule.
            DetermineVisibility(guiInformation);
        }

        /// <summary>
        /// Invokes the operation
        /// </summary>
        /// <param name="context">Operation context</param>
        public override void Invoke(GuiOperationContext context)
        {

            // Uses the same entity type string as DetermineVisibility; if no container of that
            // type is selected, the operation returns without importing or touching the recent
            // list.
            DataContainerReference container =
                UIHelpers.GetSelectedContainerByEntityType(context.View,
                                                           context.Project,
                                                           "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

            if (container == null)
                return;

            // A non-null repository file selects the repository import; otherwise the local path
            // from GetPath is used.
            var repositoryFile = GetRepositoryFile();
            if (repositoryFile == null)
            {
                string filePath = GetPath();
                // The entry is added to the recent list before the import starts, so an exception
                // thrown by the import still leaves the path recorded.
                RecentlyUsedFilesManager.AddFile(filePath, "CFXSolutionFile");
                ImportSolutionInvoker.InvokeAndWait(context.CommandContext, container, filePath);
            }
            else
            {
                // Repository files are recorded under the same "CFXSolutionFile" key as local
                // paths, so both kinds appear in one list.
                RecentlyUsedFilesManager.AddFile(repositoryFile, "CFXSolutionFile");
                ImportRepositorySolutionInvoker.InvokeAndWait(context.CommandContext, container, repositoryFile);
            }
        }

        /// <summary>
        /// Gets the name of the image.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <returns></returns>
        public override string GetImageName(string filePath, string fileType)
        {
            // No image name is supplied for any recent-file entry.
            return string.Empty;
        }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="fileIndex">Index of the file.</param>
        /// <returns>The display text.</returns>
        protected override string GetDisplayText(string filePath, string fileType, int fileIndex)
        {
            // Only the last path segment is shown, e.g. "C:\runs\case_001.res" is displayed as
            // "case_001.res", so two files with the same name in different folders look alike.
            return Path.GetFileName(filePath);
        }

        /// <summary>
        /// Gets the file filter
        /// </summary>
        /// <param name="context"></param>
        /// <returns>A file filter string</returns>
        public override string GetFileFilter(GuiOperationContext context)
        {
            return _filter;
        }

        /// <summary>
        /// Determines the visibility and enablement of this operation.
        /// </summary>
        /// <param name="guiInformation">The global information object.</param>
        public static void DetermineVisibility(GuiInformationContext guiInformation)
        {
            // The container must be found again here because this method is static and is called
            // with only the GUI information context.
            DataContainerReference container =
                UIHelpers.
                    GetSelectedContainerByEntityType(guiInformation.View,
                                                     guiInformation.QueryContext.Project, 
                                                     "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            
            // With no matching container selected, the item is hidden and none of the checks below
            // run.
            if (container == null)
            {
                guiInformation.Visible = false;
                return;
            }
            
            // attached becomes true when the first CFXSolutionProperties object in the container
            // has a non-null ResultsFile; it stays false if there is no such object.
            bool attached = false;
            // The container read lock is held only while the data references are enumerated and
            // the property is read.
            using(guiInformation.QueryContext.ContainerReadLock(container))
            {
                foreach (var dataReference in guiInformation.QueryContext.Project.GetDataReferencesByType(container,
                                                                                                           "CFXSolutionProperties"))
                {
                    attached = guiInformation.QueryContext.Project.GetProperty(dataReference, "ResultsFile") !=
                               null;
                    // Only the first matching data reference is examined.
                    break;
                }
            }
            // The cell state decides whether the setup still counts as unfinished; every other
            // state leaves unfinished false.
            var cellState = FoundationAddin.GetCellStateForContainer(guiInformation.QueryContext, container);
            bool unfinished = cellState.State == ProjectSchematic.State.Unfinished;
            bool used = false;
            bool isParent = false;
            // The sources query returns entries grouped by name; only the "CFXSolution" group is
            // inspected, and a null result leaves both used and isParent false.
            var sources = ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(guiInformation.QueryContext, container);
            if (sources != null)
            {
                if (sources.TryGetValue("CFXSolution", out var foundSources))
                {
                    foreach (var source in foundSources)
                    {
                        // A source equal to this container marks it as its own parent; any other
                        // source marks the solution as used by another container.
                        if (source.Equals(container))
                        {
                            isParent = true;
                        }
                        else
                        {
                            used = true;
                        }
                    }
                }
            }
            // Visible when nothing is attached, the cell is unfinished and no other container uses
            // it; otherwise visibility equals isParent. For example, attached = true and isParent
            // = true still shows the item, while attached = false, unfinished = true, used = true
            // and isParent = false hides it.
            guiInformation.Visible = !attached && unfinished && !used ? true : isParent;
        }
    }

    /// <summary>
    /// This command was added to explicitly invoke a method on the Setup Container, 
    /// in order to provide the journaling information necessary to refresh a CFXSetup cell. 
    /// An alternative would be to call the Update() method on the CFXInit data object 
    /// but that approach creates a record for each data object whereas this approach 
    /// creates only one record.
    /// </summary>
    [Command("RefreshSetup", Namespace = "CFX", Exposure = ExposureLevel.Internal)] public class RefreshSetupCommand : ICommand, ICommandBase
    {
        /// <summary>
        /// reference to a CFXSetupContainer
        /// </summary>
        [Parameter]
		public DataContainerReference Container;

        /// <summary>
        /// Whether the argument list has been processed.
        /// </summary>
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing list for the specified argument names; it is null until a setter runs or
        /// _SpecifiedArguments_ is assigned.
        /// </summary>
        private List<string> _argumentsList_;

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // Only the first CFXSetupSource in the container is used; if there are several, the
            // rest are ignored.
            CFXSetupSource source = null;
            var setupContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey);
            foreach (var item in setupContainer.GetDataObjectsByType<CFXSetupSource>())
            {
                source = item;
                break;
            }
            // With no CFXSetupSource present, the command throws and nothing is refreshed.
            if (source == null)
            {
                throw new Exception("No CFXPhysics object found in Setup Cell.");
            }

            if (source.UseInitCCL)
            {
                // in order to execute this command in a runner CCL must be reloaded, 
                // which means we need to exit CFX after Refresh.  Otherwise the CCL actions
                // taken in this command are lost when the command next exits.
                EditSetupCommand.InvokeAndWait(Container, false);
            
                // Refresh sits between the edit call and the Exit method call, so its changes are
                // made in the session that Exit then closes.
                source.Refresh(context);

                ((IQueryContext)context).InvokeMethodAndWait(Container, "Exit", new ArgumentDictionary());
            }
            else
                source.Refresh(context);
        }

        /// <summary>
        /// Each static overload builds a fresh command through Create(Container), so "Container" is
        /// always listed as a specified argument.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// The waiting overloads set WillBeWaitedFor on the configuration and then block on Wait
        /// until the command completes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            // WillBeWaitedFor is set on the object returned by Clone, not on the configuration the
            // caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The overloads without a context argument run the command in
        /// CurrentContext.AsCommandContext.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// The parameterless Create leaves Container null and no arguments recorded.
        /// </summary>
        public static RefreshSetupCommand Create()
        {
            return new RefreshSetupCommand();
        }

        public static RefreshSetupCommand Create(DataContainerReference Container)
        {
            var command = new RefreshSetupCommand();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Each call appends "Container" to the argument list again, so repeated calls produce
        /// duplicate names.
        /// </summary>
        public RefreshSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// The instance invoke methods pass no InvokeConfiguration, so WillBeWaitedFor is not set
        /// before they wait.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Names of the arguments that were set.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // Returns null when no argument has been set; the setter stores a new list built from
            // the given names.
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Returns null for every parameter name.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        private List<string> _arguments_
        {
            get
            {
                // Creates the list the first time a setter needs it.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
