using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.ICEngine.Queries
{
    /// <summary>
    /// the class for Query
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateICEComponentInvoker
    {
        /// <summary>
        /// The name of this Query
        /// </summary>
        public static string Name = "CanDuplicateICEComponent";
        private ArgumentDictionary _args = new Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invoke method in Asynchronus way
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in Outout<bool> type.</returns>
        public static Output<bool> InvokeAsync(IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateICEComponentInvoker invoker = new CanDuplicateICEComponentInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);

            var CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(Name, invoker._args);
            return CanDuplicateOutput;
        }

        /// <summary>
        /// Invoke method in Synchronous way 
        /// Return value is Boolean
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in Boolean.</returns>
        public static bool InvokeAndWait(IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateICEComponentInvoker invoker = new CanDuplicateICEComponentInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);

            var CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanDuplicateOutput.Get();
        }

        /// <summary>
        /// Create the the invoker object
        /// </summary>
        /// <returns>The CanDuplicateICEComponentInvoker invoker object</returns>
        public static CanDuplicateICEComponentInvoker Create()
        {
            return new CanDuplicateICEComponentInvoker();
        }

        /// <summary>
        /// The DuplicatingSystemProperties parameter command argument for the query.
        /// </summary>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in CanDuplicateICEComponentInvoker object.</returns>
        public CanDuplicateICEComponentInvoker SetDuplicatingSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties)
        {
            _args["DuplicatingSystemProperties"] = (object)DuplicatingSystemProperties;
              return this;
        }

        /// <summary>
        /// The NewSystemProperties parameter command argument for the query.
        /// </summary>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in CanDuplicateICEComponentInvoker object.</returns>
        public CanDuplicateICEComponentInvoker SetNewSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            _args["NewSystemProperties"] = (object)NewSystemProperties;
              return this;
        }

        /// <summary>
        /// The CanDuplicate output command argument for the query.
        /// </summary>
        /// <param name="CanDuplicate">the output parameter to set.</param>
        /// <returns>returns the output in CanDuplicateICEComponentInvoker object.</returns>
        public CanDuplicateICEComponentInvoker SetCanDuplicate(Output<bool> CanDuplicate)
        {
            _args["CanDuplicate"] = (object)CanDuplicate;
            return this;
        }

        /// <summary>
        /// Invoke method in Synchrous way 
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke method in Asynchronous way
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <returns>The command Async result of this query</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

    /// <summary>
    /// the class for Query
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateICESetupComponentInvoker
    {
        /// <summary>
        /// The name of this Query
        /// </summary>
        public static string Name = "CanDuplicateICESetupComponent";
        private ArgumentDictionary _args = new Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Invoke method in Asynchronus way
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in Outout<bool> type.</returns>
        public static Output<bool> InvokeAsync(IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateICESetupComponentInvoker invoker = new CanDuplicateICESetupComponentInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);

            var CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(Name, invoker._args);
            return CanDuplicateOutput;
        }

        /// <summary>
        /// Invoke method in Synchronous way 
        /// Return value is Boolean
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in Boolean.</returns>
        public static bool InvokeAndWait(IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            CanDuplicateICESetupComponentInvoker invoker = new CanDuplicateICESetupComponentInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);

            var CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanDuplicateOutput.Get();
        }

        /// <summary>
        /// Create the the invoker object
        /// </summary>
        /// <returns>The CanDuplicateICESetupComponentInvoker invoker object</returns>
        public static CanDuplicateICESetupComponentInvoker Create()
        {
            return new CanDuplicateICESetupComponentInvoker();
        }

        /// <summary>
        /// The DuplicatingSystemProperties parameter command argument for the query.
        /// </summary>
        /// <param name="DuplicatingSystemProperties">The DuplicatingSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in CanDuplicateICESetupComponentInvoker object.</returns>
        public CanDuplicateICESetupComponentInvoker SetDuplicatingSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties)
        {
            _args["DuplicatingSystemProperties"] = (object)DuplicatingSystemProperties;
              return this;
        }

        /// <summary>
        /// The NewSystemProperties parameter command argument for the query.
        /// </summary>
        /// <param name="NewSystemProperties">The NewSystemProperties parameter command argument for the query.</param>
        /// <returns>returns the output in CanDuplicateICESetupComponentInvoker object.</returns>
        public CanDuplicateICESetupComponentInvoker SetNewSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            _args["NewSystemProperties"] = (object)NewSystemProperties;
              return this;
        }

        /// <summary>
        /// The CanDuplicate output command argument for the query.
        /// </summary>
        /// <param name="CanDuplicate">the output parameter to set.</param>
        /// <returns>returns the output in CanDuplicateICESetupComponentInvoker object.</returns>
        public CanDuplicateICESetupComponentInvoker SetCanDuplicate(Output<bool> CanDuplicate)
        {
            _args["CanDuplicate"] = (object)CanDuplicate;
            return this;
        }

        /// <summary>
        /// Invoke method in Synchrous way 
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke method in Asynchronous way
        /// </summary>
        /// <param name="context">Metadata for execution of command.</param>
        /// <returns>The command Async result of this query</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
