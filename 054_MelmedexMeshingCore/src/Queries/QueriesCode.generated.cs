using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.Queries
{
    /// <summary>
    /// An invoker class for the IsMechanicalEditorRunning query.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsMechanicalEditorRunningInvoker
    {
        /// <summary>
        /// The name of the query.
        /// </summary>
        public static string Name = "IsMechanicalEditorRunning";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The asynchronous task.</returns>
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunning(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInvoker.Name, invoker._args);
            return returnedValue;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The value returned by this query.</returns>
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunning(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInvoker.Name, invoker._args).Wait();
            return returnedValue.Get();
        }

        /// <summary>
        /// Creates a new invoker.
        /// </summary>
        /// <returns>The newly created invoker.</returns>
        public static IsMechanicalEditorRunningInvoker Create()
        {
            return new IsMechanicalEditorRunningInvoker();
        }

        /// <summary>
        /// Sets the Container parameter to the given value.
        /// </summary>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the MechanicalEditorRunning parameter to the given value.
        /// </summary>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInvoker SetMechanicalEditorRunning(Output<bool> MechanicalEditorRunning)
        {
            _args["MechanicalEditorRunning"] = MechanicalEditorRunning;
            return this;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(IsMechanicalEditorRunningInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <returns>The asynchronous result.</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(IsMechanicalEditorRunningInvoker.Name, _args);
        }
    }

    /// <summary>
    /// An invoker class for the IsMechanicalEditorRunningInBatchMode query.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsMechanicalEditorRunningInBatchModeInvoker
    {
        /// <summary>
        /// The name of the query.
        /// </summary>
        public static string Name = "IsMechanicalEditorRunningInBatchMode";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The asynchronous task.</returns>
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInBatchModeInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunningInBatchMode(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInBatchModeInvoker.Name, invoker._args);
            return returnedValue;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The value returned by this query.</returns>
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInBatchModeInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunningInBatchMode(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInBatchModeInvoker.Name, invoker._args).Wait();
            return returnedValue.Get();
        }

        /// <summary>
        /// Creates a new invoker.
        /// </summary>
        /// <returns>The newly created invoker.</returns>
        public static IsMechanicalEditorRunningInBatchModeInvoker Create()
        {
            return new IsMechanicalEditorRunningInBatchModeInvoker();
        }

        /// <summary>
        /// Sets the Container parameter to the given value.
        /// </summary>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInBatchModeInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the MechanicalEditorRunningInBatchMode parameter to the given value.
        /// </summary>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInBatchModeInvoker SetMechanicalEditorRunningInBatchMode(Output<bool> MechanicalEditorRunningInBatchMode)
        {
            _args["MechanicalEditorRunningInBatchMode"] = MechanicalEditorRunningInBatchMode;
            return this;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(IsMechanicalEditorRunningInBatchModeInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <returns>The asynchronous result.</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(IsMechanicalEditorRunningInBatchModeInvoker.Name, _args);
        }
    }

    /// <summary>
    /// An invoker class for the IsMechanicalEditorRunningInUIMode query.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsMechanicalEditorRunningInUIModeInvoker
    {
        /// <summary>
        /// The name of the query.
        /// </summary>
        public static string Name = "IsMechanicalEditorRunningInUIMode";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The asynchronous task.</returns>
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInUIModeInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunningInUIMode(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInUIModeInvoker.Name, invoker._args);
            return returnedValue;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>The value returned by this query.</returns>
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new IsMechanicalEditorRunningInUIModeInvoker();
            invoker.SetContainer(Container);
            var returnedValue = new Output<bool>();
            invoker.SetMechanicalEditorRunningInUIMode(returnedValue);
            context.InvokeAsync(IsMechanicalEditorRunningInUIModeInvoker.Name, invoker._args).Wait();
            return returnedValue.Get();
        }

        /// <summary>
        /// Creates a new invoker.
        /// </summary>
        /// <returns>The newly created invoker.</returns>
        public static IsMechanicalEditorRunningInUIModeInvoker Create()
        {
            return new IsMechanicalEditorRunningInUIModeInvoker();
        }

        /// <summary>
        /// Sets the Container parameter to the given value.
        /// </summary>
        /// <param name="Container">The container of the data model entity.</param>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInUIModeInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the MechanicalEditorRunningInUIMode parameter to the given value.
        /// </summary>
        /// <returns>This invoker instance for chaining.</returns>
        public IsMechanicalEditorRunningInUIModeInvoker SetMechanicalEditorRunningInUIMode(Output<bool> MechanicalEditorRunningInUIMode)
        {
            _args["MechanicalEditorRunningInUIMode"] = MechanicalEditorRunningInUIMode;
            return this;
        }

        /// <summary>
        /// Invokes this query and waits for it to complete.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(IsMechanicalEditorRunningInUIModeInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>
        /// <param name="context">The context to use for invoking the query.</param>
        /// <returns>The asynchronous result.</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(IsMechanicalEditorRunningInUIModeInvoker.Name, _args);
        }
    }
}
