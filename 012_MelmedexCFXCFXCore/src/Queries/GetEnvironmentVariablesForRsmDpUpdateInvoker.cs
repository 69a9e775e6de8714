using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Gets the values necessary to run an update on a DP via RSM.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class GetEnvironmentVariablesForRsmDpUpdateInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The query name "GetEnvironmentVariablesForRsmDpUpdate".
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
        public static string Name = "GetEnvironmentVariablesForRsmDpUpdate";

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<ReadOnlyCollection<String>> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker q = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            q.SetContainer(Container);
            Output<ReadOnlyCollection<String>> oEnvironment = new Output<ReadOnlyCollection<String>>();
            q.SetEnvironment(oEnvironment);
            context.InvokeAsync(Name, q._args);
            return oEnvironment;
        }

        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadOnlyCollection<String> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker q = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            q.SetContainer(Container);
            Output<ReadOnlyCollection<String>> oEnvironment = new Output<ReadOnlyCollection<String>>();
            q.SetEnvironment(oEnvironment);
            context.InvokeAsync(Name, q._args).Wait();
            return oEnvironment.Get();
        }

            /// <summary>
            /// Create an invoker, intended to be used for method chaining.
            /// </summary>
            /// <returns>The resulting GetEnvironmentVariablesForRsmDpUpdateInvoker invoker.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create()
            {
                return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            }

            // Arguments
            /// <summary>
            /// Sets the value of the Container parameter.
            /// </summary>
            /// <param name="Container">The DataModel.ProjectSystem.DataContainerReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetEnvironmentVariablesForRsmDpUpdateInvoker SetContainer(DataContainerReference Container)
            {
                _args["Container"] = Container;
                return this;
            }

            /// <summary>
            /// Sets the value of the Environment output parameter.
            /// </summary>
            /// <param name="Environment">An output, given as an instance of Common.Output(Of ReadOnlyCollection(Of String)).</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetEnvironmentVariablesForRsmDpUpdateInvoker SetEnvironment(Object Environment)
            {
                _args["Environment"] = Environment;
                return this;
            }
            // End Arguments

        /// <summary>
        /// Invoke this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
