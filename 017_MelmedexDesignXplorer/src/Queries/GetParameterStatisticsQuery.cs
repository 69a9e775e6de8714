using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using System.ComponentModel;
using System.Collections.Generic;
using Melmedex.Utilities;
using System;
using Melmedex.DesignXplorer.Commands;
namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    ///  Get the DataReference of the ParameterStatistics entity associated with a Parameter.
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how the user can get a ParameterStatistics entity and examine its Mean property.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="SSA")
    ///     sixSigmaAnalysis1 = system1.GetContainer(ComponentName="Six Sigma Analysis")
    ///     sixSigmaModel1 = sixSigmaAnalysis1.GetModel()
    ///     parameter4 = sixSigmaModel1.GetParameter(Name="P4")
    ///     parameterStatistics1 = parameter4.GetParameterStatistics()
    ///     mean = parameterStatistics1.Mean
    /// </code>
    /// </example>
    [Query("GetParameterStatistics", Namespace = "Parameters", Exposure = ExposureLevel.Undocumented)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma","InputParameter","GetParameterStatistics")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma","OutputParameter","GetParameterStatistics")]
    public class GetParameterStatisticsQuery : IQuery
    {
        /// <summary>
        /// Parent Parameter
        /// </summary>
        [Parameter]
        public DataReference Parameter;

        /// <summary>
        /// The DataReference of the ParameterStatistics entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ParameterStatistics;


        public void Execute(IQueryContext context)
        {
            if (Parameter == null)
            {
                throw new ArgumentException(("Invalid data reference"), "Parameter");
            }

            DataReference sixSigmaModel = Addin.GetMetaModelFromContainer(context, Parameter.Container);

            DataReference parameterStatisticsRef = null;
            if(sixSigmaModel != null) { 
                SixSigmaModelDataObject sixSigmaModelObject = context.Project.TryBind<SixSigmaModelDataObject>(sixSigmaModel);
                if(sixSigmaModelObject == null)
                {
                    throw new ArgumentException(Message.Format("GetParameterStatistics is only applicable with a SixSigmaModelDataObject."));
                }
                parameterStatisticsRef = sixSigmaModelObject.GetParameterStatistics(context, Parameter);
            }

            if(parameterStatisticsRef != null)
            {
                Output.SetIfNotNull(ParameterStatistics, parameterStatisticsRef); 
            } else
            {
                throw new ArgumentException(Message.Format("ParameterStatistics of Parameter {0} not found.", Parameter.Name));
            }
        }

        #region GENERATED CODE DO NOT EDIT
        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            context.InvokeAsync(query);
            return Output;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
            return Output.Get();
        }
        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            context.InvokeAsync(progressMonitor, query);
            return Output;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, query).Wait();
            return Output.Get();
        }
        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            context.InvokeAsync(invokeConfiguration, query);
            return Output;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return Output.Get();
        }
        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return Output;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
            return Output.Get();
        }
        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return Output;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return Output.Get();
        }
        /// <summary>
        /// Create an instance of this query with no arguments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetParameterStatisticsQuery Create()
        {
            return new GetParameterStatisticsQuery();
        }

        /// <summary>
        /// Create an instance of this query with specified arguments.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public GetParameterStatisticsQuery Create(DataReference Parameter)
        {
            GetParameterStatisticsQuery query = new GetParameterStatisticsQuery();
            query.SetParameter(Parameter);
            Output<DataReference> Output = new Output<DataReference>();
            query.SetParameterStatistics(Output);
            return query;
        }

        /// <summary>
        /// Specify an argument for the Parameter parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterStatisticsQuery SetParameter(DataReference new_Parameter)
        {
            this.Parameter = new_Parameter;
            _arguments_.Add("Parameter");
            return this;
        }

        /// <summary>
        /// Specify an argument for the ParameterStatistics parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParameterStatisticsQuery SetParameterStatistics(Output<DataReference> new_ParameterStatistics)
        {
            this.ParameterStatistics = new_ParameterStatistics;
            _arguments_.Add("ParameterStatistics");
            return this;
        }

        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (ParameterStatistics == null)
            {
                SetParameterStatistics(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return ParameterStatistics.Get();
        }

        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (ParameterStatistics == null)
            {
                SetParameterStatistics(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return ParameterStatistics;
        }
        /// <summary>
        /// Executes query synchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ParameterStatistics == null)
            {
                SetParameterStatistics(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ParameterStatistics.Get();
        }

        /// <summary>
        /// Executes query asynchronously
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ParameterStatistics == null)
            {
                SetParameterStatistics(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ParameterStatistics;
        }



        /// <summary>
        /// Arguments specified for the execution of this query.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Whether arguments of this query have been processed, through CheckAndProcessArgs() or Execute().
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;


        /// <summary>
        /// get documentation associated with a goven argument
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return (@"<summary>
 Get the DataReference of the ParameterStatistics entity associated with a Parameter.
 </summary> 
 <example>
 <para>
 The following example shows how the user can get a ParameterStatistics entity and examine its Mean property.
 </para>
 <code>
     system1 = GetSystem(Name=""SSA"")
     sixSigmaAnalysis1 = system1.GetContainer(ComponentName=""Six Sigma Analysis"")
     sixSigmaModel1 = sixSigmaAnalysis1.GetModel()
     parameter4 = sixSigmaModel1.GetParameter(Name=""P4"")
     parameterStatistics1 = parameter4.GetParameterStatistics()
     mean = parameterStatistics1.Mean
 </code>
 </example>");
            }
            else if (paramName == "Parameter")
            {
                return (@"Parent Parameter");
            }
            else if (paramName == "ParameterStatistics")
            {
                return (@"The DataReference of the ParameterStatistics entity.");
            }
            return null; //No documentation available
        }

        #endregion

        #region PROTECTED
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #endregion
    }
}
