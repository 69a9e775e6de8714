using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    ///  Get the DataReferences of the GoodnessOfFit entities associated with a Model.
    ///  </summary> 
    ///  <example>
    /// <para>
    ///  The following example shows how to retrieve the GoodnessOfFit entities of a response surface model.
    /// </para>
    /// <code>
    ///      system1 = GetSystem(Name="RSO")
    ///      responseSurface1 = system1.GetContainer(ComponentName="Response Surface")
    ///      responseSurfaceModel1 = responseSurface1.GetModel()
    ///      gof = responseSurfaceModel1.GetGoodnessOfFits()
    ///  </code>
    ///  </example>
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetGoodnessOfFits")]
    [QueryAttribute("GetGoodnessOfFits", Namespace="Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Private )]
    public class GetGoodnessOfFitsQuery : IQuery
    {
        /// <summary>
        /// Parent Model.
        /// </summary>
        [ParameterAttribute()]
        public DataReference Model;
        /// <summary>
        /// The DataReferences of the GoodnessOfFits.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true,ReturnValueVariableName="goodnessOfFits")]
        public Output<DataReferenceSet> GoodnessOfFits;
        public void Execute(IQueryContext context)
        {
            EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, Model);
            if (evalContainer == null)
            {
                Output.SetIfNotNull(GoodnessOfFits, null);
                return;
            }

            using(context.ContainerReadLock(evalContainer.ContainerReference))
            {
                Output.SetIfNotNull(GoodnessOfFits, new DataReferenceSet(context.Project.GetDataReferencesByType(evalContainer.ContainerReference, "GoodnessOfFit")));
            }
        }
    #region Generated code

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Invokes query asynchronously. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            context.InvokeAsync(query);
            return goodnessOfFits;
        }

        /// <summary>
        /// Invokes query and blocks the current thread until the query completes.
        /// Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            context.InvokeAsync(
                new InvokeConfiguration() {WillBeWaitedFor=true},
                query).Wait();
            return goodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes query asynchronously. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<DataReferenceSet> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            context.InvokeAsync(
                progressMonitor,
                query);
            return goodnessOfFits;
        }

        /// <summary>
        /// Invokes query and blocks the current thread until the query completes.
        /// Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public DataReferenceSet InvokeAndWait(
            IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            context.InvokeAsync(
                new InvokeConfiguration() {WillBeWaitedFor=true, ProgressMonitor=progressMonitor},
                query).Wait();
            return goodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes query asynchronously. Client is responsible for defaulting all required parameters.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            context.InvokeAsync(
                invokeConfiguration,
                query);
            return goodnessOfFits;
        }

        /// <summary>
        /// Invokes query and blocks the current thread until the query completes.
        /// Client is responsible for defaulting all required parameters.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public DataReferenceSet InvokeAndWait(
            IQueryContext context,
            InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(
                invokeConfiguration,
                query).Wait();
            return goodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes query asynchronously using the current context. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<DataReferenceSet> InvokeAsync(DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return goodnessOfFits;
        }

        /// <summary>
        /// Invokes query using the current context. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public DataReferenceSet InvokeAndWait(DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            CurrentContext.AsQueryContext.InvokeAsync(
                new InvokeConfiguration() { WillBeWaitedFor = true },
                query).Wait();
            return goodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes query asynchronously using the current context. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return goodnessOfFits;
        }

        /// <summary>
        /// Invokes query using the current context. Parameters that are not specified are defaulted.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(
                invokeConfiguration,
                query).Wait();
            return goodnessOfFits.Get();
        }

        /// <summary>
        /// Creates a new query object with no defaults.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetGoodnessOfFitsQuery Create()
        {
            return new GetGoodnessOfFitsQuery();
        }

        /// <summary>
        /// Creates a new query object with defaults for all optional parameters.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetGoodnessOfFitsQuery Create(DataReference Model)
        {
            GetGoodnessOfFitsQuery query = new GetGoodnessOfFitsQuery();
            query.SetModel(Model);
            Output<DataReferenceSet> goodnessOfFits = new Output<DataReferenceSet>();
            query.SetGoodnessOfFits(goodnessOfFits);
            return query;
        }

        /// <summary>
        /// Sets a value for Model
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGoodnessOfFitsQuery SetModel(DataReference new_Model)
        {
            Model=new_Model;
            _arguments_.Add("Model");
            return this;
        }
        /// <summary>
        /// Sets GoodnessOfFits
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGoodnessOfFitsQuery SetGoodnessOfFits(Output<DataReferenceSet> new_GoodnessOfFits)
        {
            GoodnessOfFits=new_GoodnessOfFits;
            _arguments_.Add("GoodnessOfFits");
            return this;
        }

        /// <summary>
        /// Invoke the query, waits for the result, sets all pass by reference output parameters, and returns the optional return value.
        /// Examples of pass by reference output parameters are Output(Of T), ObjectHandle, LockedResource.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            if (GoodnessOfFits==null)
                SetGoodnessOfFits(new Output<DataReferenceSet>());

            context.InvokeAsync(this).Wait();
            return GoodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes the query, child queries are answered but not waited for.
        /// When they eventually complete, the main query (that is, this query) is completed.
        /// Returns the command 'GoodnessOfFits' result.
        /// All calls are thread safe in that this query is returned before Execute method is called.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            if (GoodnessOfFits==null)
                SetGoodnessOfFits(new Output<DataReferenceSet>());

            context.InvokeAsync(this);
            return GoodnessOfFits;
        }

        /// <summary>
        /// Invoke the query with a progress monitor, waits for the result, sets all pass by reference output parameters, and returns the optional return value.
        /// Examples of pass by reference output parameters are Output(Of T), ObjectHandle, LockedResource.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (GoodnessOfFits==null)
                SetGoodnessOfFits(new Output<DataReferenceSet>());

            context.InvokeAsync(progressMonitor, this).Wait();
            return GoodnessOfFits.Get();
        }

        /// <summary>
        /// Invokes the query using the specified progress monitor, child queries are answered but not waited for.
        /// When they eventually complete, the main query (that is, this query) is completed.
        /// Returns the command 'GoodnessOfFits' result.
        /// All calls are thread safe in that this query is returned before Execute method is called.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (GoodnessOfFits==null)
                SetGoodnessOfFits(new Output<DataReferenceSet>());

            context.InvokeAsync(progressMonitor, this);
            return GoodnessOfFits;
        }

        /// <summary>
        /// Gets the names of arguments of _arguments_ list.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Gets the description of the parameter
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName.Length == 0))
            {
                return @"<summary>
 Get the DataReferences of the GoodnessOfFit entities associated with a Model.
 </summary> 
 <example>
 <para>
 The following example shows how to retrieve the GoodnessOfFit entities of a response surface model.
 </para>
 <code>
     system1 = GetSystem(Name=""RSO"")
     responseSurface1 = system1.GetContainer(ComponentName=""Response Surface"")
     responseSurfaceModel1 = responseSurface1.GetModel()
     gof = responseSurfaceModel1.GetGoodnessOfFits()
 </code>
 </example>";
            }
            if ((paramName == "Model"))
            {
                return @"Parent Model.";
            }
            if ((paramName == "GoodnessOfFits"))
            {
                return @"The DataReferences of the GoodnessOfFits.";
            }
            return null;
        }

        /// <summary>
        /// Holds all initialized parameters that not specified during query creation.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }

    #endregion
    }
}
