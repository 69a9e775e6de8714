using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
/// <summary>
///  Returns the analysis settings entity in a container. 
/// </summary>
[Query("GetAnalysisSettings", Namespace="MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)][DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetAnalysisSettings")]public class GetAnalysisSettings : IQuery
{
    //Properties
        /// <summary>
        /// System coupling setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Data reference of the analysis settings in the container.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReference> AnalysisSetting;

        /// <summary>
        ///  Runs the query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            QueryHelper.ValidateContainerArgument(Container);
            Output.SetIfNotNull<DataReference>(AnalysisSetting, QueryHelper.GetDataReferenceFromContainer(context, Container, "AnalysisSettings"));
        }

        /// <summary>
        ///  Asynchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            context.InvokeAsync(query);
            return AnalysisSettingOut;
        }
        /// <summary>
        ///  Synchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return AnalysisSettingOut.Get();
        }
        /// <summary>
        ///  Asynchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            context.InvokeAsync(progressMonitor, query);
            return AnalysisSettingOut;
        }
        /// <summary>
        ///  Synchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return AnalysisSettingOut.Get();
        }
        /// <summary>
        ///  Asynchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            context.InvokeAsync(invokeConfiguration, query);
            return AnalysisSettingOut;
        }
        /// <summary>
        ///  Synchronously runs this query on the current thread. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);

            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return AnalysisSettingOut.Get();
        }

    /// <summary>
    ///  Asynchronously runs this query on the current thread. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(DataContainerReference Container)
    {
        GetAnalysisSettings query = new GetAnalysisSettings();
        query.SetContainer(Container);

        Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
        query.SetAnalysisSetting(AnalysisSettingOut);
        CurrentContext.AsQueryContext.InvokeAsync(query);
        return AnalysisSettingOut;
    }


    /// <summary>
    ///  Synchronously runs this query on the current thread. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(DataContainerReference Container)
    {
        GetAnalysisSettings query = new GetAnalysisSettings();
        query.SetContainer(Container);

        Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
        query.SetAnalysisSetting(AnalysisSettingOut);
        InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return AnalysisSettingOut.Get();
    }

    /// <summary>
    ///  Asynchronously runs this query on the current thread. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetAnalysisSettings query = new GetAnalysisSettings();
        query.SetContainer(Container);

        Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
        query.SetAnalysisSetting(AnalysisSettingOut);
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        return AnalysisSettingOut;
    }


    /// <summary>
    ///  Synchronously runs this query on the current thread. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetAnalysisSettings query = new GetAnalysisSettings();
        query.SetContainer(Container);

        Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
        query.SetAnalysisSetting(AnalysisSettingOut);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return AnalysisSettingOut.Get();
    }

        
        /// <summary>
        ///  Creates and initializes a new instance of <see cref="GetAnalysisSettings" />.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetAnalysisSettings Create()
        {
            return new GetAnalysisSettings();
        }
        /// <summary>
        ///  Creates and initializes a new instance of <see cref="GetAnalysisSettings" />.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetAnalysisSettings Create(DataContainerReference Container)
        {
            GetAnalysisSettings query = new GetAnalysisSettings();
            query.SetContainer(Container);
            Output<DataReference> AnalysisSettingOut = new Output<DataReference>();
            query.SetAnalysisSetting(AnalysisSettingOut);
            return query;
        }
        /// <summary>  
        ///  Specifies the corresponding value. 
        ///  For the complete documentation, see the <see cref="Container"/> property.  
        /// </summary>  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetAnalysisSettings SetContainer(DataContainerReference new_Container)  
        { 
            this.Container = new_Container; 
            this._arguments_.Add("Container");
            return this;
        }
        /// <summary>  
        ///  Specifies the corresponding value. 
        ///  For the complete documentation, see the <see cref="AnalysisSetting"/> property.  
        /// </summary>  
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetAnalysisSettings SetAnalysisSetting(Output<DataReference> new_AnalysisSetting)  
        { 
            this.AnalysisSetting = new_AnalysisSetting; 
            this._arguments_.Add("AnalysisSetting");
            return this;
        }

        /// <summary> 
        ///  Executes the query synchronously.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (this.AnalysisSetting == null)
            {
                this.SetAnalysisSetting(new Output<DataReference>());
            }

            context.InvokeAsync(this).Wait();
            return this.AnalysisSetting.Get();
        }
        /// <summary> 
        ///  Executes the query asynchronously and returns a promise for the result.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (this.AnalysisSetting == null)
            {
                this.SetAnalysisSetting(new Output<DataReference>());
            }

            context.InvokeAsync(this);
            return this.AnalysisSetting;
        }
        /// <summary> 
        ///  Executes the query synchronously while utilizing the given progress monitor.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.AnalysisSetting == null)
            {
                this.SetAnalysisSetting(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.AnalysisSetting.Get();
        }
        /// <summary> 
        ///  Executes the query asynchronously and returns a promise for the result.  
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.AnalysisSetting == null)
            {
                this.SetAnalysisSetting(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return this.AnalysisSetting;
        }



    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_= false;
    /// <summary>  
    ///  The user supplied arguments, in the order they were specified. 
    /// </summary>  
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
    } [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _argumentsList_;

    /// <summary>
    ///  The documentation of the command or query.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if (paramName.Length == 0)
        {
            return "<summary>\r\n Returns the analysis settings entity in a container. \r\n </summary>";
        }
        else if (paramName == "Container")
        {
            return "System coupling setup container.";
        }
        else if (paramName == "AnalysisSetting")
        {
            return "Data reference of the analysis settings in the container.";
        }

        return null;
    }

    /// <summary>
    ///  The argument list.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
        get
        {
            return _argumentsList_ ?? (_argumentsList_ = new List<string>());
        }
    }
}
}
