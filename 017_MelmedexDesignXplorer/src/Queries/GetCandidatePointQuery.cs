namespace Melmedex.DesignXplorer.Queries
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [Query("GetCandidatePoint", Exposure=ExposureLevel.Forbidden, Namespace="Parameters"), DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetCandidatePoint")]
    public class GetCandidatePointQuery : GetPointBaseQuery, IQuery
    {
        public bool _IsArgListProcessed_;
        private List<string> _argumentsList_;
        [Parameter]
        public DataReference Model;
        [Parameter]
        public string Name;
        [Parameter(IsReturnValue=true, ReturnValueVariableName="candidatePoint")]
        public Output<DataReference> CandidatePoint;

        public void Execute(IQueryContext context)
        {
            DataReference reference = this.DoExecute(context, this.Model, this.Name, "CandidatePoint");
            if (reference == null)
            {
                throw new ArgumentException(Message.Format("Candidate Point of name '{0}' not found in model '{1}'.", new object[] { this.Name, this.Model.Name }));
            }
            Output.SetIfNotNull<DataReference>(this.CandidatePoint, reference);
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            context.InvokeAsync(query);
            return ret;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            InvokeConfiguration configuration1 = new InvokeConfiguration();
            configuration1.WillBeWaitedFor = true;
            context.InvokeAsync(configuration1, query).Wait();
            return ret.Get();
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            context.InvokeAsync(progressMonitor, query);
            return ret;
        }

        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            InvokeConfiguration configuration1 = new InvokeConfiguration();
            configuration1.WillBeWaitedFor = true;
            configuration1.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration1, query).Wait();
            return ret.Get();
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            context.InvokeAsync(invokeConfiguration, query);
            return ret;
        }

        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return ret.Get();
        }

        public static Output<DataReference> InvokeAsync(DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return ret;
        }

        public static DataReference InvokeAndWait(DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            InvokeConfiguration configuration1 = new InvokeConfiguration();
            configuration1.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration1, query).Wait();
            return ret.Get();
        }

        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return ret;
        }

        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return ret.Get();
        }


        public static GetCandidatePointQuery Create()
        {
            return new GetCandidatePointQuery();
        }

        public static GetCandidatePointQuery Create(DataReference Model, string Name)
        {
            GetCandidatePointQuery query = new GetCandidatePointQuery();
            query.SetModel(Model);
            query.SetName(Name);
            Output<DataReference> ret = new Output<DataReference>();
            query.SetCandidatePoint(ret);
            return query;
        }

        public GetCandidatePointQuery SetModel(DataReference new_Model)
        {
            this.Model = new_Model;
            this._arguments_.Add("Model");
            return this;
        }

        public GetCandidatePointQuery SetName(string new_Name)
        {
            this.Name = new_Name;
            this._arguments_.Add("Name");
            return this;
        }

        public GetCandidatePointQuery SetCandidatePoint(Output<DataReference> new_CandidatePoint)
        {
            this.CandidatePoint = new_CandidatePoint;
            this._arguments_.Add("CandidatePoint");
            return this;
        }

        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (this.CandidatePoint == null)
            {
                this.SetCandidatePoint(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return this.CandidatePoint.Get();
        }

        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (this.CandidatePoint == null)
            {
                this.SetCandidatePoint(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return this.CandidatePoint;
        }

        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.CandidatePoint == null)
            {
                this.SetCandidatePoint(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.CandidatePoint.Get();
        }

        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.CandidatePoint == null)
            {
                this.SetCandidatePoint(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.CandidatePoint;
        }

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

        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the DataReference of a CandidatePoint entity.\r\n An exception is thrown if the entity is not found.\r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how to retrieve an existing CandidatePoint entity.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"DOP\")\r\n     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     candidatePoint = model.GetCandidatePoint(Name=\"CandidatePoint 1\")\r\n </code>\r\n </example>";
            }
            if (paramName == "Model")
            {
                return "Parent Optimization model.";
            }
            if (paramName == "Name")
            {
                return "Name of the CandidatePoint to retrieve.";
            }
            if (paramName == "CandidatePoint")
            {
                return "The DataReference of the CandidatePoint entity.";
            }
            return null;
        }
    }
}
