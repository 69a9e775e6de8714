using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Retrieves queryable information about DataReferences.
    /// This query is designed to assist in investigating
    /// Implicit Command Execution issues.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class GetDataEntityQueryInfoInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The query name "GetDataEntityQueryInfo".
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
        public static string Name = "GetDataEntityQueryInfo";

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Object Query, Object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker q = new GetDataEntityQueryInfoInvoker();
            q.SetContainer(Container);
            q.SetEntity(Entity);
            q.SetQuery(Query);
            q.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, q._args);
        }

        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Object Query, Object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker q = new GetDataEntityQueryInfoInvoker();
            q.SetContainer(Container);
            q.SetEntity(Entity);
            q.SetQuery(Query);
            q.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, q._args).Wait();
        }

            /// <summary>
            /// Create an invoker, intended to be used for method chaining.
            /// </summary>
            /// <returns>The resulting GetDataEntityQueryInfoInvoker invoker.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static GetDataEntityQueryInfoInvoker Create()
            {
                return new GetDataEntityQueryInfoInvoker();
            }

            // Arguments
            /// <summary>
            /// Sets the value of the Container parameter.
            /// </summary>
            /// <param name="Container">The DataModel.ProjectSystem.DataContainerReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
            {
                _args["Container"] = Container;
                return this;
            }

            /// <summary>
            /// Sets the value of the Entity parameter.
            /// </summary>
            /// <param name="Entity">The DataModel.DataReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
            {
                _args["Entity"] = Entity;
                return this;
            }

            /// <summary>
            /// Sets the value of the Query parameter.
            /// </summary>
            /// <param name="Query">The Object value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetDataEntityQueryInfoInvoker SetQuery(Object Query)
            {
                _args["Query"] = Query;
                return this;
            }

            /// <summary>
            /// Sets the value of the QueryArguments parameter.
            /// </summary>
            /// <param name="QueryArguments">The Object value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetDataEntityQueryInfoInvoker SetQueryArguments(Object QueryArguments)
            {
                _args["QueryArguments"] = QueryArguments;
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
