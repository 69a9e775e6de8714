using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.DesignModeler.Core.Queries
{
    [Query("IsSCAddinMode", Namespace = "Geometry", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.NonUserScriptable)]
    public partial class IsSCAddinMode : IQuery
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        /// <summary>
        /// Output parameter indicating if SpaceClaim is in Addin mode
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public  Output<bool> IsAddinMode;

        #region IQuery Members

        /// <summary>
        /// Runs inside the query framework once invoked; the result is written into the IsAddinMode
        /// output, so that field must be non-null before Execute runs, which every Invoke helper
        /// and the Create overload that takes a container make sure of.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Addin.IsSCInAddinMode takes the same context and container reference as the query,
            // so a null GeometryContainer is passed straight through to it unchanged.
            IsAddinMode.Set(Addin.IsSCInAddinMode(context, GeometryContainer));
        }

        #endregion
    }

    /// <summary>
    /// Queries the Geometry Container to see if SpaceClaim is in Addin mode
    /// </summary>
    public partial class IsSCAddinMode : IQuery
    {
        #region IQuery Members
        
        /// <summary>
        /// Public and starts false; nothing in this class reads or sets it, so whatever meaning it
        /// has comes from the code that invokes queries.
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        /// <summary>
        /// Left null until the first Set call or until _SpecifiedArguments_ is assigned, so a
        /// freshly created query reports null, not an empty list, for its specified arguments.
        /// </summary>
        private List<String> _argumentsList_ = null;

        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a blocking call, and this function will not return until the query has completed.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public bool InvokeAndWait(IQueryContext context)
        {
            // Instance invokes create the output on demand so a query made by the parameterless
            // Create can still return a value; a null output would throw on Get after the wait.
            if (IsAddinMode == null)
                SetIsAddinMode(new Output<bool>());
            // Blocks the calling thread on the task returned by the context, so calling this from
            // a thread the query itself needs can deadlock.
            context.InvokeAsync(this).Wait();
            // Read only after Wait returns; if Execute never sets the output, this returns
            // whatever Get yields for an unset Output.
            return IsAddinMode.Get();
        }


        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a non-blocking call, and this function will return before the query has completed.
        /// In order to wait until this Query has completed you can call .Wait() on the returned Task.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            // Same on-demand output creation as the blocking form, so the returned Output is never
            // null.
            if (IsAddinMode == null)
                SetIsAddinMode(new Output<bool>());
            // The task is dropped here; the caller only gets the Output, which is filled in later,
            // so reading it before completion gives no settled value.
            context.InvokeAsync(this);
            return IsAddinMode;
        }


        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a blocking call, and this function will not return until the query has completed.
        /// If <paramref name="progressMonitor"/> is given, progress will be reported to that monitor.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            // Ensures an output exists before invocation, as in the overload without a monitor.
            if (IsAddinMode == null)
                SetIsAddinMode(new Output<bool>());
            // The monitor goes straight to the context; unlike the static overloads, no
            // InvokeConfiguration with WillBeWaitedFor is built here even though the call blocks.
            context.InvokeAsync(progressMonitor, this).Wait();
            return IsAddinMode.Get();
        }


        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a non-blocking call, and this function will return before the query has completed.
        /// In order to wait until this Query has completed you can call .Wait() on the returned Task.
        /// If <paramref name="progressMonitor"/> is given, progress will be reported to that monitor.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            // Ensures an output exists so the returned reference is usable once the query
            // finishes.
            if (IsAddinMode == null)
                SetIsAddinMode(new Output<bool>());
            context.InvokeAsync(progressMonitor, this);
            return IsAddinMode;
        }

        /// <summary>
        /// Parameters that have been specified via Set methods, or that have been recorded via a recording session
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // Returns the live list, not a copy, so callers that change it change what this query
            // records as specified.
            get { return _argumentsList_; }
            // Copies the incoming sequence, so later edits to the source do not leak in; a null
            // value throws from the List constructor.
            set { _argumentsList_ = new List<string>(value); }
        }

        #endregion


        /// <summary>
        /// Method to create an instance of this class
        /// </summary>
        /// <returns></returns>
        public static IsSCAddinMode Create()
        {
            // Leaves both parameters unset; GeometryContainer stays null and IsAddinMode is
            // created only when an instance Invoke method runs.
            return new IsSCAddinMode();
        }


        #region Factory Method Create
        /// <summary>
        /// Method to create an instance of this class
        /// </summary>
        /// <returns></returns>
        /// <param name="GeometryContainer">The Geometry Container data reference</param>
        public static IsSCAddinMode Create
        (
            DataContainerReference GeometryContainer
        )
        {
            // Builds a query ready to run: both parameters are set and recorded as specified
            // arguments.
            IsSCAddinMode newIsSCAddinMode = new IsSCAddinMode();
            newIsSCAddinMode.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            newIsSCAddinMode.SetIsAddinMode(IsAddinMode);
            return newIsSCAddinMode;
        }

        #endregion


        #region GeometryContainer Property
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        /// <returns></returns>
        public IsSCAddinMode SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer; 
            // Records the name for _SpecifiedArguments_; repeat calls add the name again, so the
            // list may hold duplicates.
            this._arguments_.Add("GeometryContainer");
            return this;
        }
        #endregion


        #region IsAddinMode Property
        /// <summary>
        /// Output parameter indicating if SpaceClaim is in Addin mode
        /// </summary>
        /// <returns></returns>
        public IsSCAddinMode SetIsAddinMode(Output<bool> new_IsAddinMode)
        {
            IsAddinMode = new_IsAddinMode; 
            // Also recorded by name, so the output counts as a specified argument just like the
            // input.
            this._arguments_.Add("IsAddinMode");
            return this;
        }
        #endregion


        #region Invokation Methods
        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class and wait for it to execute before returning.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            // A fresh configuration marks the call as waited for, telling the context the caller
            // blocks on the result.
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, obj).Wait();
            return IsAddinMode.Get();
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class asynchronously and return its output.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            context.InvokeAsync(obj);
            return IsAddinMode;
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class and wait for it to execute before returning.
        /// Progress will be reported to the given <paramref name="progressMonitor"/>
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // Monitor is placed on the configuration rather than passed separately so
            // WillBeWaitedFor can travel with it.
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, obj).Wait();
            return IsAddinMode.Get();
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class asynchronously and return its output.
        /// Progress will be reported to the given <paramref name="progressMonitor"/>
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            context.InvokeAsync(progressMonitor, obj);
            return IsAddinMode;
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class and wait for it to execute before returning.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            // Clones before setting WillBeWaitedFor so the caller's configuration object is never
            // changed; a null configuration throws here.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, obj).Wait();
            return IsAddinMode.Get();
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class asynchronously and return its output.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            // Passed through unchanged, and not cloned, because the asynchronous form sets nothing
            // on it.
            context.InvokeAsync(invokeConfiguration, obj);
            return IsAddinMode;
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class asynchronously in the current context and return its output.
        /// </summary>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            // Uses the ambient CurrentContext; this needs a current context to be established when
            // called.
            CurrentContext.AsQueryContext.InvokeAsync(obj);
            return IsAddinMode;
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class and wait for it to execute before returning.
        /// </summary>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static bool InvokeAndWait(DataContainerReference GeometryContainer)
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // Blocks on the ambient context with WillBeWaitedFor set, like the overload that takes
            // an explicit context.
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, obj).Wait();
            return IsAddinMode.Get();
        }
        #endregion


        #region InvokeConfiguration Methods
        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class asynchronously and return its output.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, obj);
            return IsAddinMode;
        }


        /// <summary>
        /// Method invokes this command with the IsSCAddinMode class and wait for it to execute before returning.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <returns>IsAddinMode - Output parameter indicating if SpaceClaim is in Addin mode</returns>
        public static bool InvokeAndWait
        (
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            DataContainerReference GeometryContainer
        )
        {
            IsSCAddinMode obj = new IsSCAddinMode();
            obj.SetGeometryContainer(GeometryContainer);
            Output<bool> IsAddinMode = new Output<bool>();
            obj.SetIsAddinMode(IsAddinMode);
            // Same clone-before-mutate rule as the overload with an explicit context.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, obj).Wait();
            return IsAddinMode.Get();
        }

        #endregion


        #region private methods
        /// <summary>
        /// Created lazily so every Set method can add to it without a null check.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
        #endregion


        #region Documentation Methods
        /// <summary>
        /// Method to get the xml documentation for this command class, or its Parameters.
        /// </summary>
        /// <param name="paramName">specify the name of the parameter to get documentation for. For command, 
        /// pass an empty string (not null).</param>
        /// <returns></returns>
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name selects the class summary; a null name throws on Length instead of
            // returning null.
            if (paramName.Length == 0)
                return "<summary>\r\n Queries the Geometry Container to see if SpaceClaim is in Addin mode\r\n </summary>";

            if (paramName == "GeometryContainer")

                return "The Geometry Container data reference";

            if (paramName == "IsAddinMode")

                return "Output parameter indicating if SpaceClaim is in Addin mode";

            // Any name other than the two parameters gets null, including case variants, because
            // the comparisons are ordinal.
            return null;
        }

        #endregion

    }
}
