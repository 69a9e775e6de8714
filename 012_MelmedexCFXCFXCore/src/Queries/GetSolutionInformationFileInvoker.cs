using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Gets the solution information file in the given setup container.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public class GetSolutionInformationFileInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The query name "GetSolutionInformationFile".
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
        public static string Name = "GetSolutionInformationFile";

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<String> InvokeAsync(IQueryContext context, DataContainerReference Setup)
        {
            GetSolutionInformationFileInvoker q = new GetSolutionInformationFileInvoker();
            q.SetSetup(Setup);
            Output<String> oFile = new Output<String>();
            q.SetFile(oFile);
            context.InvokeAsync(Name, q._args);
            return oFile;
        }

        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>
        /// <param name="context">The IQueryContext to be used for the invocation.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String InvokeAndWait(IQueryContext context, DataContainerReference Setup)
        {
            GetSolutionInformationFileInvoker q = new GetSolutionInformationFileInvoker();
            q.SetSetup(Setup);
            Output<String> oFile = new Output<String>();
            q.SetFile(oFile);
            context.InvokeAsync(Name, q._args).Wait();
            return oFile.Get();
        }

            /// <summary>
            /// Create an invoker, intended to be used for method chaining.
            /// </summary>
            /// <returns>The resulting GetSolutionInformationFileInvoker invoker.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static GetSolutionInformationFileInvoker Create()
            {
                return new GetSolutionInformationFileInvoker();
            }

            // Arguments
            /// <summary>
            /// Sets the value of the Setup parameter.
            /// </summary>
            /// <param name="Setup">The DataModel.ProjectSystem.DataContainerReference value.</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetSolutionInformationFileInvoker SetSetup(DataContainerReference Setup)
            {
                _args["Setup"] = Setup;
                return this;
            }

            /// <summary>
            /// Sets the value of the File output parameter.
            /// </summary>
            /// <param name="File">An output, given as an instance of Output(Of String).</param>
            /// <returns>This query invoker object.</returns>
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public GetSolutionInformationFileInvoker SetFile(Output<String> File)
            {
                _args["File"] = File;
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
