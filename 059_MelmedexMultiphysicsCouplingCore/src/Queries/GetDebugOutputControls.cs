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
    ///  Returns the debug output controls from a system coupling setup container.
    ///  </summary>
    [QueryAttribute("GetDebugOutputControls", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Alpha)]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetDebugOutputControls")]
    public class GetDebugOutputControls : IQuery
    {
        /// <summary>
        /// System coupling setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Data reference of the debug output controls in the container.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DebugOutputControls;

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
            Output.SetIfNotNull(DebugOutputControls, QueryHelper.GetDataReferenceFromContainer(context, Container, "DebugOutputControls"));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            context.InvokeAsync(query);
            return DebugOutputControlsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return DebugOutputControlsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            context.InvokeAsync(progressMonitor, query);
            return DebugOutputControlsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return DebugOutputControlsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            context.InvokeAsync(invokeConfiguration, query);
            return DebugOutputControlsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync( invokeConfiguration, query).Wait();
            return DebugOutputControlsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DebugOutputControlsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query).Wait();
            return DebugOutputControlsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return DebugOutputControlsOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            // Specify the `WillBeWaitedFor` attribute to indicate to the server that the task
            // will be explicitly waited on. This allows it to run the task on the main thread
            // without causing a blocking deadlock.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query).Wait();
            return DebugOutputControlsOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDebugOutputControls SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDebugOutputControls Create()
        {
            return new GetDebugOutputControls();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDebugOutputControls Create(DataContainerReference Container)
        {
            GetDebugOutputControls query = new GetDebugOutputControls();
            query.SetContainer(Container);
            Output<DataReference> DebugOutputControlsOutput = new Output<DataReference>();
            query.SetDebugOutputControls(DebugOutputControlsOutput);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDebugOutputControls SetDebugOutputControls(Output<DataReference> new_DebugOutputControls)
        {
            DebugOutputControls = new_DebugOutputControls;
            _arguments_.Add("DebugOutputControls");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DebugOutputControls == null)
            {
                SetDebugOutputControls(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return DebugOutputControls.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DebugOutputControls == null)
            {
                SetDebugOutputControls(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return DebugOutputControls;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DebugOutputControls == null)
            {
                SetDebugOutputControls(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DebugOutputControls.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DebugOutputControls == null)
            {
                SetDebugOutputControls(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DebugOutputControls;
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
                return "<summary>\r\n Returns the debug output controls from a system coupling setup container.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "System coupling setup container.";
            }
            if (paramName == "DebugOutputControls")
            {
                return "Data reference of the debug output controls in the container.";
            }
            return null;
        }
    }
}
