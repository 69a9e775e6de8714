/*
 * Refreshes the solution source of a CFX solution container, either completely or, when specific
 * repository files are named, by reimporting only when the current results come from one of those
 * files. The attribute journals the command as the container's "Refresh" method. Execute picks the
 * first CFXSolutionProperties object that is a CFXSolutionSource and throws if there is none. An
 * empty or missing file list leads to a full Refresh, while a non-empty list either resets and
 * reimports, or does nothing when the current results are not in the list. Commands are built with
 * Create and setters that record each argument name, then run through static or instance invoke
 * methods.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>CCL version of RefreshSolution command required for journaling</summary>
    [Command("RefreshSolution", Namespace = "CFX", Exposure = ExposureLevel.Internal)] [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Refresh")] public class RefreshSolutionCommand : ICommand, ICommandBase
    {
        /// <summary>
        /// Reference to a CFXSolutionContainer
        /// </summary> 
        /// <seealso cref="Melmedex.CFX.CFXCore.Data.CFXSolutionSource"/>
		[Parameter]
		public DataContainerReference Container;

        /// <summary>
        /// List of specific repository files to refresh
        /// </summary> 
		[Parameter(IsOptional=true,Default=null)]
		public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;

        /// <summary>
        /// Whether the argument list has been processed.
        /// </summary>
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing list for the specified argument names; it stays null until a setter runs or
        /// _SpecifiedArguments_ is assigned.
        /// </summary>
        private List<string> _argumentsList_;

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // The container object is cast directly to DataObjectContainer before its data objects
            // are searched.
            var cntr = (DataObjectContainer)context.Project.GetContainerObject(Container,FoundationAddin.ContainerKey);
            CFXSolutionSource source = null;
            // Objects of type CFXSolutionProperties that are not a CFXSolutionSource are skipped;
            // the first one that is a CFXSolutionSource is used.
            foreach(var obj in cntr.GetDataObjectsByType("CFXSolutionProperties"))
            {
                if (obj is CFXSolutionSource)
                {
                    source = (CFXSolutionSource) obj;
                    break;
                }
            }
            if (source == null)
            {
                // Thrown when no CFXSolutionSource exists, before any data is reset or refreshed.
                throw new System.ApplicationException(
                    "Cannot update Solution: could not locate Solution Entity in Container");
            }
            else
            {
                // A null or empty list selects the full Refresh. With a non-empty list whose
                // entries do not include the current run's repository file, neither branch does
                // anything.
                if (RepositoryFilesToRefresh != null && RepositoryFilesToRefresh.Count > 0)
                {
                    // The 'as' cast gives null when the current results object is not a
                    // CFXSolverRun, and such results are treated as not being in the list.
                    var sourceCfxSolverRun = cntr.GetDataObject(source.CurrentResultsRef) as CFXSolverRun;
                    // Membership is tested with the collection's Contains against the current
                    // run's RepositoryFile reference.
                    if (sourceCfxSolverRun != null && RepositoryFilesToRefresh.Contains(sourceCfxSolverRun.RepositoryFile))
                    {
                        // The data is reset first, and then the run's "ExternalSource" property is
                        // read and passed to the repository import.
                        source.ResetData(context);
                        // The external source of the matched repository file is followed.
                        var ExportRefRef = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(sourceCfxSolverRun.RepositoryFile,"ExternalSource") as DataReference;
                        //ExportRefRef should be the dataReference to the CFXRun container of the appropriate file.
                        ImportRepositorySolutionInvoker.InvokeAndWait(context,Container, ExportRefRef);
                    }
                }
                else
                {
                    // The full refresh path, used whenever no repository files are listed.
                    source.Refresh(context);
                }
            }
        }

        /// <summary>
        /// Every static overload goes through the two-argument Create, so
        /// "RepositoryFilesToRefresh" is recorded as specified even when it is null.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Waiting overloads mark WillBeWaitedFor and then block on Wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            return context.InvokeAsync(progressMonitor, command);
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            // WillBeWaitedFor is set on the clone, leaving the caller's configuration object
            // unchanged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// These overloads use CurrentContext.AsCommandContext instead of an explicit context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        public static void InvokeAndWait(DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = Create(Container, RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Leaves both parameters null and records no argument names.
        /// </summary>
        public static RefreshSolutionCommand Create()
        {
            return new RefreshSolutionCommand();
        }

        /// <summary>
        /// RepositoryFilesToRefresh stays null and unrecorded, so Execute takes the full Refresh
        /// path.
        /// </summary>
        public static RefreshSolutionCommand Create(DataContainerReference Container)
        {
            var command = new RefreshSolutionCommand();
            command.SetContainer(Container);
            return command;
        }

        public static RefreshSolutionCommand Create(DataContainerReference Container, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            var command = new RefreshSolutionCommand();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return command;
        }

        public RefreshSolutionCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Adds the parameter name on every call, so repeated calls record it more than once.
        /// </summary>
        public RefreshSolutionCommand SetRepositoryFilesToRefresh(ReadOnlyCollection<DataReference> new_RepositoryFilesToRefresh)
        {
            RepositoryFilesToRefresh = new_RepositoryFilesToRefresh;
            _arguments_.Add("RepositoryFilesToRefresh");
            return this;
        }

        /// <summary>
        /// The instance methods invoke without a configuration, so WillBeWaitedFor is not set.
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
            // Returns null when nothing has been set; the setter builds a new list from the given
            // names.
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Supplies no documentation for any parameter.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        private List<string> _arguments_
        {
            get
            {
                // Lazily creates the list the first time a setter records an argument.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
