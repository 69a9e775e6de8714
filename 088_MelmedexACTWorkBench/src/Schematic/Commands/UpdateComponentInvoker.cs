using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// ACT generated command for UpdateComponent.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateComponentInvoker
    {
        /// <summary>
        /// Calls the command on the specified context asynchronously.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="Container">``Container``.</param>
        /// <param name="UpdateState">``UpdateState``.</param>
        /// <param name="RemainingDownstreamContainers">``RemainingDownstreamContainers``.</param>
        /// <returns>A CommandAsyncResult, which will provide the command result upon asynchronous completion.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateState, object RemainingDownstreamContainers)
        {
            var invoker = new UpdateComponentInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdateState(UpdateState);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            return context.InvokeAsync(UpdateComponentInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Calls the command on the specified context and wait for it to finish.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <param name="Container">``Container``.</param>
        /// <param name="UpdateState">``UpdateState``.</param>
        /// <param name="RemainingDownstreamContainers">``RemainingDownstreamContainers``.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateState, object RemainingDownstreamContainers)
        {
            var invoker = new UpdateComponentInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdateState(UpdateState);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            var result = context.InvokeAsync(UpdateComponentInvoker.Name, invoker._args);
            result.Wait();
        }

        /// <summary>
        /// Create a new invoker for this command.
        /// </summary>
        /// <returns>An invoker for setting arguments and invoking.</returns>
        public static UpdateComponentInvoker Create()
        {
            return new UpdateComponentInvoker();
        }

        /// <summary>
        /// Sets ``Container``.
        /// </summary>
        public UpdateComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets ``UpdateState``.
        /// </summary>
        public UpdateComponentInvoker SetUpdateState(object UpdateState)
        {
            _args["UpdateState"] = UpdateState;
            return this;
        }

        /// <summary>
        /// Sets ``RemainingDownstreamContainers``.
        /// </summary>
        public UpdateComponentInvoker SetRemainingDownstreamContainers(object RemainingDownstreamContainers)
        {
            _args["RemainingDownstreamContainers"] = RemainingDownstreamContainers;
            return this;
        }

        /// <summary>
        /// Invokes the command on the specified context and waits for it to finish.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            var result = context.InvokeAsync(UpdateComponentInvoker.Name, _args);
            result.Wait();
        }

        /// <summary>
        /// Invokes the command on the specified context asynchronously.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        /// <returns>A CommandAsyncResult, which will provide the command result upon asynchronous completion.
        /// Use the results Output<> object to access the query output when it completes.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(UpdateComponentInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static String Name = "UpdateComponent";
    }
}
