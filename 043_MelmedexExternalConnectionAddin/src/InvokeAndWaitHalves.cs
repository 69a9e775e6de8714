/*
 * Gives static InvokeAndWait entry points on partial command and query classes. Most of them pass
 * their arguments unchanged to a matching invoker class and return its result.
 * ExecuteOperationCommand instead builds its command and waits on the context's InvokeAsync
 * itself. Overloads without a context parameter use CurrentContext.AsQueryContext, so they run in
 * whatever query context is current at the time of the call.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

// The generated halves of the add-in's commands and queries that their callers use: the command
// interfaces, and InvokeAndWait, which runs the command by its registered name through the
// generated invoker classes (with the session's current context where the caller passes none).
namespace Melmedex.ExternalConnectionAddin
{
    public partial class ExecuteOperationCommand : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Operation)
        {
            // The parameters are set through the object initializer, so the command carries
            // exactly the caller's container and operation name.
            var command = new ExecuteOperationCommand { Container = Container, Operation = Operation };
            var configuration = new InvokeConfiguration();
            // WillBeWaitedFor is set true because the call is waited on just below. The caller's
            // progress monitor goes in the same configuration, so it reports this command's
            // progress.
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            // Wait blocks until the command has ended, so the caller sees its effects on return.
            context.InvokeAsync(configuration, command).Wait();
        }
    }

    public partial class GetToolbarContainerQuery : IQuery
    {
        public static DataContainerReference InvokeAndWait(IQueryContext context)
        {
            // Returns the container the invoker reports. This query has no context-free overload,
            // so the caller must pass a context.
            return GetToolbarContainerInvoker.InvokeAndWait(context);
        }
    }

    public partial class GetWorkingDirectoryQuery
    {
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return GetWorkingDirectoryInvoker.InvokeAndWait(context, Container);
        }

        /// <summary>
        /// The same query without a context: it runs in CurrentContext's query context, so a
        /// current context must exist at the moment of the call.
        /// </summary>
        public static string InvokeAndWait(DataContainerReference Container)
        {
            return GetWorkingDirectoryInvoker.InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }
    }

    public partial class StartProcessCommand
    {
        public static string InvokeAndWait(IProtectedContext context, string FileName, string Arguments, bool WaitForExit, string WorkingDirectory, string ErrorFile)
        {
            // All five arguments go to the invoker unchanged, and its string result is returned as
            // is.
            return StartProcessInvoker.InvokeAndWait(context, FileName, Arguments, WaitForExit, WorkingDirectory, ErrorFile);
        }
    }

    public partial class WriteInputParametersCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            WriteInputParametersInvoker.InvokeAndWait(context, Container);
        }
    }

    public partial class CreateContainerForToolbarCommand
    {
        public static DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            return CreateContainerForToolbarInvoker.InvokeAndWait(context);
        }
    }

    public partial class ReadToolbarConfigurationFilesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ReadToolbarConfigurationFilesInvoker.InvokeAndWait(context, Container);
        }
    }

    public partial class ReadProcessConfigurationCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            // This command runs through ReadConfigurationInvoker, with FilePath passed unchanged.
            ReadConfigurationInvoker.InvokeAndWait(context, Container, FilePath);
        }
    }
}

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    public partial class GetInputDataTypeFromTemplateQuery
    {
        public static string InvokeAndWait(DataContainerReference Container, string InputType)
        {
            // Runs in CurrentContext's query context, like the context-free overload above, and
            // passes InputType unchanged.
            return GetInputDataTypeFromTemplateInvoker.InvokeAndWait(CurrentContext.AsQueryContext, Container, InputType);
        }
    }

    public partial class GetGenericTransferComponentUpstreamTrackerQuery
    {
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            // Returns the invoker's DataReference unchanged, using the current query context.
            return GetGenericTransferComponentUpstreamTrackerInvoker.InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }
    }
}
