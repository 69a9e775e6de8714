using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{

    /// <summary>
    ///  Returns the expert settings entity from a system coupling setup container.
    ///  </summary>
    [QueryAttribute("GetExpertSettings", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetExpertSettings")]
    public class GetExpertSettings : IQuery
    {
        /// <summary>
        /// System coupling setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Data reference of the expert settings in the container.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ExpertSettings;

        // ---- The rest of this class is generated via T4 templates ----

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        public void Execute(IQueryContext context)
        {
            QueryHelper.ValidateContainerArgument(Container);
            Output.SetIfNotNull(ExpertSettings, QueryHelper.GetDataReferenceFromContainer(context, Container, "ExpertSettings"));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            context.InvokeAsync(query);
            return ExpertSettingsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return ExpertSettingsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            context.InvokeAsync(progressMonitor, query);
            return ExpertSettingsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return ExpertSettingsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            context.InvokeAsync(invokeConfiguration, query);
            return ExpertSettingsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return ExpertSettingsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return ExpertSettingsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query).Wait();
            return ExpertSettingsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return ExpertSettingsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query).Wait();
            return ExpertSettingsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetExpertSettings SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetExpertSettings Create()
        {
            return new GetExpertSettings();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetExpertSettings Create(DataContainerReference Container)
        {
            GetExpertSettings query = new GetExpertSettings();
            query.SetContainer(Container);
            Output<DataReference> ExpertSettingsOutput = new Output<DataReference>();
            query.SetExpertSettings(ExpertSettingsOutput);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetExpertSettings SetExpertSettings(Output<DataReference> new_ExpertSettings)
        {
            ExpertSettings = new_ExpertSettings;
            _arguments_.Add("ExpertSettings");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (ExpertSettings == null)
            {
                SetExpertSettings(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return ExpertSettings.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (ExpertSettings == null)
            {
                SetExpertSettings(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return ExpertSettings;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ExpertSettings == null)
            {
                SetExpertSettings(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ExpertSettings.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ExpertSettings == null)
            {
                SetExpertSettings(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ExpertSettings;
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
                return "<summary>\r\n Returns the expert settings entity from a system coupling setup container.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "System coupling setup container.";
            }
            if (paramName == "ExpertSettings")
            {
                return "Data reference of the expert settings in the container.";
            }
            return null;
        }
    }
}
