using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;


namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// 
    /// Get the DataReference of the OptimizationCriterion associated with a Parameter.
    /// An exception is thrown if the entity is not found.
    /// 
    /// <example>
    /// <para>
    /// The following example shows how the user can get a OptimizationCriterion to change one of its properties.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
    ///     optimizationModel1 = optimization1.GetModel()
    ///     parameter3 = optimizationModel1.GetParameter(Name="P3")
    ///     optimizationCriterion = parameter3.GetOptimizationCriterion()
    ///     optimizationCriterion.ObjectiveType = "eGT_MinimumPossible"
    /// </code>
    /// </example>
    /// </summary>
    /// <returns>
    /// The DataReference of the OptimizationCriterion.
    /// </returns>
    [Melmedex.Core.Commands.QueryAttribute("GetOptimizationCriterion", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OutputParameter", "GetOptimizationCriterion")]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "GetOptimizationCriterion")]
    public class GetOptimizationCriterionQuery: Melmedex.DesignXplorer.Queries.BaseGetOptimizationCriterionQuery
    {
        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            context.InvokeAsync(query);
            return OptimizationCriterion;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        /// <returns>
        /// The DataReference of the OptimizationCriterion.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            context.InvokeAsync(progressMonitor, query);
            return OptimizationCriterion;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        /// <returns>
        /// The DataReference of the OptimizationCriterion.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            context.InvokeAsync(invokeConfiguration, query);
            return OptimizationCriterion;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        /// <returns>
        /// The DataReference of the OptimizationCriterion.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return OptimizationCriterion;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        /// <returns>
        /// The DataReference of the OptimizationCriterion.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return OptimizationCriterion;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        /// <returns>
        /// The DataReference of the OptimizationCriterion.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Parameter)
        {
            GetOptimizationCriterionQuery query = new GetOptimizationCriterionQuery();
            query.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            query.SetOptimizationCriterion(OptimizationCriterion);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Constructor for this Query.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery Create()
        {
            return new Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery();
        }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery Create(Melmedex.Core.DataModel.DataReference Parameter)
        {
            Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery obj = new Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery();
            obj.SetParameter(Parameter);
            Output<Melmedex.Core.DataModel.DataReference> OptimizationCriterion = new Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetOptimizationCriterion(OptimizationCriterion);
            return obj;
        }

        /// <summary>
        /// Parent Parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery SetParameter(Melmedex.Core.DataModel.DataReference new_Parameter)
        {
            this.Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        /// <summary>
        /// The DataReference of the OptimizationCriterion.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.DesignXplorer.Queries.GetOptimizationCriterionQuery SetOptimizationCriterion(Output<Melmedex.Core.DataModel.DataReference> new_OptimizationCriterion)
        {
            this.OptimizationCriterion = new_OptimizationCriterion;
            _arguments_.Add("OptimizationCriterion");
            return this;
        }

        /// <summary>
        /// Execute the command: GetOptimizationCriterionQuery.
        /// Synchronous call: waits for query to finish.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (OptimizationCriterion == null)
            {
                SetOptimizationCriterion(new Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this).Wait();

            return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Execute the command: GetOptimizationCriterionQuery
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (OptimizationCriterion == null)
            {
                SetOptimizationCriterion(new Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);

            return OptimizationCriterion;
        }

        /// <summary>
        /// Execute the command: GetOptimizationCriterionQuery.
        /// Synchronous call: waits for query to finish.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (OptimizationCriterion == null)
            {
                SetOptimizationCriterion(new Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();

            return OptimizationCriterion.Get();
        }

        /// <summary>
        /// Execute the command: GetOptimizationCriterionQuery
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (OptimizationCriterion == null)
            {
                SetOptimizationCriterion(new Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);

            return OptimizationCriterion;
        }

        /// <summary>
        /// Specify which arguments are specified, keyed by long name.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
            get
            {
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;


        /// <summary>
        /// Documentation for this query is only used as a backup
        /// in case no other documentation for query is found.  
        /// For users wishing to write their own queries we
        /// encourage to get the documentation from attributes
        /// instead.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {return "<summary>\r\n Get the DataReference of the OptimizationCriterion associated with a Parameter.\r\n An exception is thrown if the entity is not found.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can get a OptimizationCriterion to change one of its properties.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     optimization1 = system1.GetContainer(ComponentName=\"Optimization\")\r\n     optimizationModel1 = optimization1.GetModel()\r\n     parameter3 = optimizationModel1.GetParameter(Name=\"P3\")\r\n     optimizationCriterion = parameter3.GetOptimizationCriterion()\r\n     optimizationCriterion.ObjectiveType = \"eGT_MinimumPossible\"\r\n </code>\r\n </example>";}
            else if (paramName == "Parameter")
            {return @"Parent Parameter.";}
            else if (paramName == "OptimizationCriterion")
            {return @"The DataReference of the OptimizationCriterion.";}
            else return null;
        }

        public GetOptimizationCriterionQuery()
        {
        }
    }
}
