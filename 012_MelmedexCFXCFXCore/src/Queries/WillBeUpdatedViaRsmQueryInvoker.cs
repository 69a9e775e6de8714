using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Query to determine if an update related to this solver data component
    /// will need to be run via rsm.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class WillBeUpdatedViaRsmQueryInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The query name "WillBeUpdatedViaRsmQuery".
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
        public static string Name = "WillBeUpdatedViaRsmQuery";

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Boolean> InvokeAsync(IQueryContext context, DataContainerReference Container, Boolean CheckingForSystemCoupling, Output<String> RsmQueue)
        {
            WillBeUpdatedViaRsmQueryInvoker q = new WillBeUpdatedViaRsmQueryInvoker();
            q.SetContainer(Container);
            q.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            q.SetRsmQueue(RsmQueue);
            Output<Boolean> oWillBeUpdatedViaRsm = new Output<Boolean>();
            q.SetWillBeUpdatedViaRsm(oWillBeUpdatedViaRsm);
            context.InvokeAsync(Name, q._args);
            return oWillBeUpdatedViaRsm;
        }

        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Boolean InvokeAndWait(IQueryContext context, DataContainerReference Container, Boolean CheckingForSystemCoupling, Output<String> RsmQueue)
        {
            WillBeUpdatedViaRsmQueryInvoker q = new WillBeUpdatedViaRsmQueryInvoker();
            q.SetContainer(Container);
            q.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            q.SetRsmQueue(RsmQueue);
            Output<Boolean> oWillBeUpdatedViaRsm = new Output<Boolean>();
            q.SetWillBeUpdatedViaRsm(oWillBeUpdatedViaRsm);
            context.InvokeAsync(Name, q._args).Wait();
            return oWillBeUpdatedViaRsm.Get();
        }

            /// <summary>
            /// Create an invoker, intended to be used for method chaining.
            /// </summary>
            /// <returns>The resulting WillBeUpdatedViaRsmQueryInvoker invoker.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static WillBeUpdatedViaRsmQueryInvoker Create()
            {
                return new WillBeUpdatedViaRsmQueryInvoker();
            }

            // Arguments
            /// <summary>
            /// Sets the value of the Container parameter.
            /// </summary>
            /// <param name="Container">The DataModel.ProjectSystem.DataContainerReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public WillBeUpdatedViaRsmQueryInvoker SetContainer(DataContainerReference Container)
            {
                _args["Container"] = Container;
                return this;
            }

            /// <summary>
            /// Sets the value of the CheckingForSystemCoupling parameter.
            /// </summary>
            /// <param name="CheckingForSystemCoupling">A Boolean value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public WillBeUpdatedViaRsmQueryInvoker SetCheckingForSystemCoupling(Boolean CheckingForSystemCoupling)
            {
                _args["CheckingForSystemCoupling"] = CheckingForSystemCoupling;
                return this;
            }

            /// <summary>
            /// Sets the value of the RsmQueue parameter.
            /// </summary>
            /// <param name="RsmQueue">A reference to an instance of Common.Output(Of String).</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public WillBeUpdatedViaRsmQueryInvoker SetRsmQueue(Output<String> RsmQueue)
            {
                _args["RsmQueue"] = RsmQueue;
                return this;
            }

            /// <summary>
            /// Sets the value of the WillBeUpdatedViaRsm output parameter.
            /// </summary>
            /// <param name="WillBeUpdatedViaRsm">An output, given as an instance of Output(Of Boolean).</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public WillBeUpdatedViaRsmQueryInvoker SetWillBeUpdatedViaRsm(Output<Boolean> WillBeUpdatedViaRsm)
            {
                _args["WillBeUpdatedViaRsm"] = WillBeUpdatedViaRsm;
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
