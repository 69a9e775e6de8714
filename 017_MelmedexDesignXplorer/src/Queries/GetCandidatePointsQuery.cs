using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetCandidatePoints")]
    [QueryAttribute("GetCandidatePoints", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class GetCandidatePointsQuery : Melmedex.DesignXplorer.Queries.GetPointsBaseQuery, Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// Get the DataReferenceSet of all of the existing CandidatePoint entities on the model.
        /// </summary> 
        /// <example>
        /// <para>
        /// The following example shows how to retrieve the candidate points of an optimization model. 
        /// </para>
        /// <code>
        ///     system1 = GetSystem(Name="DOP")
        ///     container = system1.GetContainer(ComponentName="Optimization")
        ///     model = container.GetModel()
        ///     candidatePoints = model.GetCandidatePoints()
        /// </code>
        /// </example>
        [ParameterAttribute]
        public DataReference Model;

        /// <summary>
        /// The DataReferenceSet of the CandidatePoint entities.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "candidatePoints")]
        public Output<DataReferenceSet> CandidatePoints;

        public void Execute(IQueryContext context)
        {
            DataReferenceSet candidatePoints = DoExecute(context, Model, "CandidatePoint");

            Output.SetIfNotNull(CandidatePoints, candidatePoints);
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            context.InvokeAsync(wrapper);
            return output0;
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, wrapper).Wait();
            return output0.Get();
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            context.InvokeAsync(progressMonitor, wrapper);
            return output0;
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, wrapper).Wait();
            return output0.Get();
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            context.InvokeAsync(invokeConfiguration, wrapper);
            return output0;
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, wrapper).Wait();
            return output0.Get();
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            CurrentContext.AsQueryContext.InvokeAsync(wrapper);
            return output0;
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, wrapper).Wait();
            return output0.Get();
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, wrapper);
            return output0;
        }

        /// <summary>
        /// Parent Optimization model.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, wrapper).Wait();
            return output0.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCandidatePointsQuery Create()
        {
            return new GetCandidatePointsQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCandidatePointsQuery Create(DataReference Model)
        {
            var wrapper = new GetCandidatePointsQuery();
            wrapper.SetModel(Model);
            var output0 = new Output<DataReferenceSet>();
            wrapper.SetCandidatePoints(output0);
            return wrapper;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCandidatePointsQuery SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCandidatePointsQuery SetCandidatePoints(Output<DataReferenceSet> new_CandidatePoints)
        {
            CandidatePoints = new_CandidatePoints;
            _arguments_.Add("CandidatePoints");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            if (CandidatePoints == null)
            {
                SetCandidatePoints(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(this).Wait();
            return CandidatePoints.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            if (CandidatePoints == null)
            {
                SetCandidatePoints(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(this);
            return CandidatePoints;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CandidatePoints == null)
            {
                SetCandidatePoints(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return CandidatePoints.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CandidatePoints == null)
            {
                SetCandidatePoints(new Output<DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this);
            return CandidatePoints;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the DataReferenceSet of all of the existing CandidatePoint entities on the model.\r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how to retrieve the candidate points of an optimization model. \r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"DOP\")\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     candidatePoints = model.GetCandidatePoints()\r\n </code>\r\n </example>";
            }
            if (paramName == "Model")
            {
                return "Parent Optimization model.";
            }
            if (paramName == "CandidatePoints")
            {
                return "The DataReferenceSet of the CandidatePoint entities.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    }
}
