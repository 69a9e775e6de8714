using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using System.CodeDom.Compiler;
using Melmedex.DesignXplorer.DataModel;
namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// <para>name="summary">
    /// Get the Parameter Relationships associated to a Model.
    /// If the optional argument Enabled is not specified, the query returns all Parameter Relationships. If it is specified
    /// and True, the query returns only enabled Parameter Relationships. If it is False, the query returns only disabled Parameter Relationships.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can retrieve all the Parameter Relationships defined on a model.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     allParameterRelationships = model.GetParameterRelationships()
    ///     enabledParameterRelationships = model.GetParameterRelationships(Enabled="True")
    ///     disabledParameterRelationships = model.GetParameterRelationships(Enabled="False")
    /// </code>
    /// </example>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetParameterRelationships")]
    [Query("GetParameterRelationships", Namespace="Parameters", Exposure=ExposureLevel.Public)]
    public class GetParameterRelationshipsQuery  : IQuery
    {
        /// <summary>
        /// <para>name="paraminfo">Parent model</para>
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// <para>name="paraminfo">If True, the query returns only enabled Parameter Relationships. If False, the query returns only disabled Parameter Relationships.</para>
        /// <para>
        /// If the argument is ommitted, the query returns all Parameter Relationships.
        /// </para>
        /// </summary>
        [Parameter(IsOptional=true, Default=null)]
        public bool? Enabled;
        /// <summary>
        /// <para>name="paraminfo">The DataReferenceSet of the ParameterRelationship entities.</para>
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<Melmedex.Core.DataModel.DataReferenceSet> ParameterRelationships;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<System.String> _argumentsList_;
        /// <summary>
        /// <para>name="hidden"></para>
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if (Model == null) throw new System.ArgumentException("Invalid data reference", "Model");

            DataReferenceSet prs;
            using (context.ContainerReadLock(Model.Container))
            {
                if (Enabled.HasValue == true)
                {
                    List<DataReference> list = new List<DataReference>();
                    foreach (DataReference prRef in context.Project.GetDataReferencesByType(Model.Container, "ParameterRelationship"))
                    {
                        ParameterRelationshipDataObject prData = context.Project.Bind<ParameterRelationshipDataObject>(prRef);
                        if (prData.Enabled == Enabled.Value) list.Add(prRef);
                    }
                    prs = new DataReferenceSet(list);
                }
                else
                {
                    prs = new DataReferenceSet(context.Project.GetDataReferencesByType(Model.Container, "ParameterRelationship"));
                }
            }
            Output.SetIfNotNull(ParameterRelationships, prs);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<System.String>();
                }
                return _argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            context.InvokeAsync(query);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            context.InvokeAsync(progressMonitor, query);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, query).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetParameterRelationshipsQuery Create()
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            return query;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetParameterRelationshipsQuery Create(Melmedex.Core.DataModel.DataReference Model)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            return query;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetParameterRelationshipsQuery Create(Melmedex.Core.DataModel.DataReference Model, System.Nullable<System.Boolean> Enabled)
        {
            GetParameterRelationshipsQuery query = new GetParameterRelationshipsQuery();
            query.SetModel(Model);
            query.SetEnabled(Enabled);
            Output<Melmedex.Core.DataModel.DataReferenceSet> output = new Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetParameterRelationships(output);
            return query;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipsQuery SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipsQuery SetEnabled(System.Nullable<System.Boolean> new_Enabled)
        {
            Enabled = new_Enabled;
            _arguments_.Add("Enabled");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterRelationshipsQuery SetParameterRelationships(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> new_ParameterRelationships)
        {
            ParameterRelationships = new_ParameterRelationships;
            _arguments_.Add("ParameterRelationships");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (ParameterRelationships == null)
            {
                SetParameterRelationships(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(this).Wait();
            return ParameterRelationships.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (ParameterRelationships == null)
            {
                SetParameterRelationships(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(this);
            return ParameterRelationships;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (ParameterRelationships == null)
            {
                SetParameterRelationships(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ParameterRelationships.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (ParameterRelationships == null)
            {
                SetParameterRelationships(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ParameterRelationships;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<System.String>(value); }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the Parameter Relationships associated to a Model.\r\n If the optional argument Enabled is not specified, the query returns all Parameter Relationships. If it is specified\r\n and True, the query returns only enabled Parameter Relationships. If it is False, the query returns only disabled Parameter Relationships.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can retrieve all the Parameter Relationships defined on a model.\r\n </para>\r\n <code>\r\n" +
"     container = system1.GetContainer(ComponentName=\"Optimization\")\r\n     model = container.GetModel()\r\n     allParameterRelationships = model.GetParameterRelationships()\r\n" +
"     enabledParameterRelationships = model.GetParameterRelationships(Enabled=\"True\")\r\n     disabledParameterRelationships = model.GetParameterRelationships(Enabled=\"False\")\r\n </code>\r\n </example>";
            }
            if (paramName == "Model")
            {
            return "Parent model";}
            if (paramName == "Enabled")
            {
            return "If True, the query returns only enabled Parameter Relationships. If False, the query returns only disabled Parameter Relationships.\r\n" +
" If the argument is ommitted, the query returns all Parameter Relationships.";}
            if (paramName == "ParameterRelationships")
            {
            return "The DataReferenceSet of the ParameterRelationship entities.";}
            return null;
        }
    }
}
