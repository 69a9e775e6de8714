using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Retrieves the specified CFXSetupProviderEntity
    /// (creates the entity if it doesn't exist).
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class GetCFXSetupPropertiesInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The query name "GetCFXSetupProperties".
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
        public static string Name = "GetCFXSetupProperties";

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetCFXSetupPropertiesInvoker q = new GetCFXSetupPropertiesInvoker();
            q.SetContainer(Container);
            Output<DataReference> oDataEntity = new Output<DataReference>();
            q.SetDataEntity(oDataEntity);
            context.InvokeAsync(Name, q._args);
            return oDataEntity;
        }

        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCFXSetupPropertiesInvoker q = new GetCFXSetupPropertiesInvoker();
            q.SetContainer(Container);
            Output<DataReference> oDataEntity = new Output<DataReference>();
            q.SetDataEntity(oDataEntity);
            context.InvokeAsync(Name, q._args).Wait();
            return oDataEntity.Get();
        }

            /// <summary>
            /// Create an invoker, intended to be used for method chaining.
            /// </summary>
            /// <returns>The resulting GetCFXSetupPropertiesInvoker invoker.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static GetCFXSetupPropertiesInvoker Create()
            {
                return new GetCFXSetupPropertiesInvoker();
            }

            // Arguments
            /// <summary>
            /// Sets the value of the Container parameter.
            /// </summary>
            /// <param name="Container">The DataModel.ProjectSystem.DataContainerReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetCFXSetupPropertiesInvoker SetContainer(DataContainerReference Container)
            {
                _args["Container"] = Container;
                return this;
            }

            /// <summary>
            /// Sets the value of the DataEntity output parameter.
            /// </summary>
            /// <param name="DataEntity">An output, given as an instance of Output(Of DataReference).</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetCFXSetupPropertiesInvoker SetDataEntity(Output<DataReference> DataEntity)
            {
                _args["DataEntity"] = DataEntity;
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
