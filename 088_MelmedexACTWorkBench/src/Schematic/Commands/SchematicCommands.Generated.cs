/*
 * Gives synchronous entry points to four schematic commands. Each helper copies its arguments into
 * the command's fields, invokes the command and blocks until it completes. RefreshComponentCommand
 * runs in a protected context that the caller supplies. The other three always use the session's
 * command context, so callers need no context. None of these helpers returns a value.
 */
using System.Collections.Generic;
using Melmedex.ACT.WorkBench.Schematic.Gui;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    // The invocation helpers of the schematic commands, written the way the generated ones of the
    // other commands are.

    public partial class RefreshComponentCommand
    {
        /// <summary>
        /// UpstreamList is handed over as the enumerable itself, so a lazy sequence is enumerated
        /// when the command reads it, not here.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            context.InvokeAsync(new RefreshComponentCommand { Container = Container, UpstreamList = UpstreamList }).Wait();
        }
    }

    public partial class SignalTaskModifiedCommand
    {
        public static void InvokeAndWait(DataContainerReference Container)
        {
            // Blocks the caller until the command has finished, so the task's modified signal is
            // in place when the helper returns.
            CurrentContext.AsCommandContext.InvokeAsync(new SignalTaskModifiedCommand { Container = Container }).Wait();
        }
    }

    public partial class SignalTaskOutputsGeneratedCommand
    {
        public static void InvokeAndWait(DataContainerReference Container)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new SignalTaskOutputsGeneratedCommand { Container = Container }).Wait();
        }
    }

    public partial class CreateTaskParameterCommand
    {
        public static void InvokeAndWait(DataContainerReference Container, string ParameterName, TaskParameterType ParameterType,
            string ParameterPreString, string ParameterToken, string InitialValue, bool IsOutput)
        {
            // Each argument goes into the command field of the same name unchanged, and the helper
            // returns only after the parameter has been created.
            CurrentContext.AsCommandContext.InvokeAsync(new CreateTaskParameterCommand
            {
                Container = Container,
                ParameterName = ParameterName,
                ParameterType = ParameterType,
                ParameterPreString = ParameterPreString,
                ParameterToken = ParameterToken,
                InitialValue = InitialValue,
                IsOutput = IsOutput
            }).Wait();
        }
    }
}
