using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Queries
{

    [Query("ShouldDisplayParametersQuery")]
    public partial class ShouldDisplayParametersQuery : IQuery
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Indicates if the parameters should be displayed for promotion externally
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public  Output<bool> DisplayParameters;
        

        #region IQuery Members
        /// <summary>
        /// Leaves DisplayParameters untouched when the container's Geometry data cannot be bound,
        /// so callers then see the output's unset value rather than false.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Looks up the data reference stored under the "Geometry" key of the given container.
            Melmedex.Core.DataModel.DataReference dr = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");

            DataModel.GeometryDataObject geoData;

            // Bind may return null, and the branch below relies on that to skip the whole
            // decision.
            geoData = context.Project.Bind<DataModel.GeometryDataObject>(dr);

            if (geoData != null)
            {
                string file = geoData.GeometryFilePath;

                // Both file-type checks run on the same path; the two flags are computed
                // independently of each other.
                bool isGDB = Addin.IsGeometryFileAGDB(file);
                bool isSCDOC = Addin.IsGeometryFileSCDOC(file);
                // An .scdoc file only counts as native when the editor is in add-in mode. Example:
                // an .scdoc with add-in mode off gives isSC false, so parameters are still shown.
                bool isSC = !Addin.IsSCInAddinMode(context, Container) ? false : isSCDOC;

                // Hidden for a GDB file or for an add-in mode .scdoc, because those editors
                // promote their own parameters; every other file shows them.
                bool showParameters = !isGDB && !isSC;

                // SetIfNotNull lets the query run without an output attached and not fail.
                Output.SetIfNotNull(DisplayParameters, showParameters);
            }
        }
        #endregion
    }

    public partial class ShouldDisplayParametersQuery : IQuery
    {
        #region IQuery Members
        
        /// <summary>
        /// Public and starts false; nothing in this class reads or sets it.
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        /// <summary>
        /// Stays null until a Set call or an assignment to _SpecifiedArguments_.
        /// </summary>
        private List<String> _argumentsList_ = null;

        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a blocking call, and this function will not return until the query has completed.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public bool InvokeAndWait(IQueryContext context)
        {
            // Creates the output when needed so the Get after the wait has an object to read.
            if (DisplayParameters == null)
                SetDisplayParameters(new Output<bool>());
            // Blocks on the context's task without building a WillBeWaitedFor configuration.
            context.InvokeAsync(this).Wait();
            return DisplayParameters.Get();
        }


        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a non-blocking call, and this function will return before the query has completed.
        /// In order to wait until this Query has completed you can call .Wait() on the returned Task.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            if (DisplayParameters == null)
                SetDisplayParameters(new Output<bool>());
            // Fire-and-forget with respect to the task; completion shows only through the returned
            // Output.
            context.InvokeAsync(this);
            return DisplayParameters;
        }


        /// <summary>
        /// Calls this <see cref="Query"/> in the given <paramref name="context"/>.
        /// Note that this is a blocking call, and this function will not return until the query has completed.
        /// If <paramref name="progressMonitor"/> is given, progress will be reported to that monitor.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DisplayParameters == null)
                SetDisplayParameters(new Output<bool>());
            // The progress monitor is forwarded directly, and the call blocks until the query
            // finishes.
            context.InvokeAsync(progressMonitor, this).Wait();
            return DisplayParameters.Get();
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
            // Ensures the returned Output is non-null before the asynchronous start.
            if (DisplayParameters == null)
                SetDisplayParameters(new Output<bool>());
            context.InvokeAsync(progressMonitor, this);
            return DisplayParameters;
        }

        /// <summary>
        /// Parameters that have been specified via Set methods, or that have been recorded via a recording session
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // Exposes the internal list itself; returns null when no argument has been specified.
            get { return _argumentsList_; }
            // Copies the input; assigning null throws.
            set { _argumentsList_ = new List<string>(value); }
        }

        #endregion


        /// <summary>
        /// Method to create an instance of this class
        /// </summary>
        /// <returns></returns>
        public static ShouldDisplayParametersQuery Create()
        {
            // No container is set here, so Execute would look up data with a null container
            // reference.
            return new ShouldDisplayParametersQuery();
        }


        #region Factory Method Create
        /// <summary>
        /// Method to create an instance of this class
        /// </summary>
        /// <returns></returns>
        /// <param name="Container">The Geometry Container data reference</param>
        public static ShouldDisplayParametersQuery Create
        (
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery newShouldDisplayParametersQuery = new ShouldDisplayParametersQuery();
            newShouldDisplayParametersQuery.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            newShouldDisplayParametersQuery.SetDisplayParameters(DisplayParameters);
            return newShouldDisplayParametersQuery;
        }

        #endregion


        #region Container Property
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        /// <returns></returns>
        public ShouldDisplayParametersQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container; 
            // Appends on every call, so setting the container twice records "Container" twice.
            this._arguments_.Add("Container");
            return this;
        }
        #endregion


        #region DisplayParameters Property
        /// <summary>
        /// Indicates if the parameters should be displayed for promotion externally
        /// </summary>
        /// <returns></returns>
        public ShouldDisplayParametersQuery SetDisplayParameters(Output<bool> new_DisplayParameters)
        {
            DisplayParameters = new_DisplayParameters; 
            // The output is tracked as a specified argument like the input.
            this._arguments_.Add("DisplayParameters");
            return this;
        }
        #endregion


        #region Invokation Methods
        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class and wait for it to execute before returning.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // WillBeWaitedFor signals that the caller blocks on the result.
            context.InvokeAsync(invokeConfig, obj).Wait();
            return DisplayParameters.Get();
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class asynchronously and return its output.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            context.InvokeAsync(obj);
            return DisplayParameters;
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class and wait for it to execute before returning.
        /// Progress will be reported to the given <paramref name="progressMonitor"/>
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // The monitor rides on the configuration together with the wait flag.
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, obj).Wait();
            return DisplayParameters.Get();
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class asynchronously and return its output.
        /// Progress will be reported to the given <paramref name="progressMonitor"/>
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            context.InvokeAsync(progressMonitor, obj);
            return DisplayParameters;
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class and wait for it to execute before returning.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static bool InvokeAndWait
        (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            // The clone keeps the caller's configuration unchanged; passing null throws.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, obj).Wait();
            return DisplayParameters.Get();
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class asynchronously and return its output.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <param name="context">The context that the query will be invoked within</param>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            // Forwarded without cloning since nothing on it is modified.
            context.InvokeAsync(invokeConfiguration, obj);
            return DisplayParameters;
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class asynchronously in the current context and return its output.
        /// </summary>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            // Depends on an ambient CurrentContext being available to this caller.
            CurrentContext.AsQueryContext.InvokeAsync(obj);
            return DisplayParameters;
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class and wait for it to execute before returning.
        /// </summary>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static bool InvokeAndWait(DataContainerReference Container)
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, obj).Wait();
            return DisplayParameters.Get();
        }
        #endregion


        #region InvokeConfiguration Methods
        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class asynchronously and return its output.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync
        (
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, obj);
            return DisplayParameters;
        }


        /// <summary>
        /// Method invokes this command with the ShouldDisplayParametersQuery class and wait for it to execute before returning.
        /// Execution behaviour can be modified by passing a custom <paramref name="invokeConfiguration"/>.
        /// </summary>
        /// <returns>DisplayParameters - Indicates if the parameters should be displayed for promotion externally</returns>
        public static bool InvokeAndWait
        (
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            DataContainerReference Container
        )
        {
            ShouldDisplayParametersQuery obj = new ShouldDisplayParametersQuery();
            obj.SetContainer(Container);
            Output<bool> DisplayParameters = new Output<bool>();
            obj.SetDisplayParameters(DisplayParameters);
            // Copy first, then set the wait flag, as in the overloads that take an explicit
            // context.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, obj).Wait();
            return DisplayParameters.Get();
        }

        #endregion


        #region private methods
        /// <summary>
        /// Lazy creation means Set methods never see a null list.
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
            // An empty string returns the class summary; null is not accepted and throws.
            if (paramName.Length == 0)
                return "<summary>\r\n Indicates if parameters should be displayed for promotion externally.  Geometry\r\n editors promote their parameters automatically and should not be\r\n shown or promotable in external applications like Mesh/Mechanical\r\n </summary>";

            if (paramName == "Container")

                return "The Geometry Container data reference";

            if (paramName == "DisplayParameters")

                return "Indicates if the parameters should be displayed for promotion externally";

            // Unknown parameter names yield null rather than an empty string.
            return null;
        }

        #endregion

    }
}
