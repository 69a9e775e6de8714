using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.MSExcel.Queries
{
    /// <summary> 
    /// Get the DataReference of the MSExcelSetup entity. There is only one MSExcelSetup 
    /// entity per Analysis container.
    /// An exception is thrown if the entity is not found. 
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get a setup entity to set a different NamedRangeKey value.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     setup1.NamedRangeKey = "MyPrefix"
    /// </code>
    /// </example>
    [DataContainerMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "GetExcelSetup")]
    [Query("GetExcelSetup", Namespace = "MSExcel", Exposure = ExposureLevel.Public)]
    public class GetExcelSetupQuery : IQuery
    {
        /// <summary>
        /// DataReference to the analysis container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The DataReference of the MSExcelSetup entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ExcelSetup;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetExcelSetupQuery()
        {
        }

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context"> The context in which the query is executed. </param>
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference dataReference in context.Project.GetDataReferencesByType(Container, "MSExcelSetup"))
                {
                    Output.SetIfNotNull(ExcelSetup, dataReference);
                    return;
                }
            }
            throw new ArgumentException(Message.Format("ExcelSetup not found in Container {0}.", Container.Name));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = Create(Container);
            context.InvokeAsync(query);
            return query.ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = Create(Container);
            context.InvokeAsync(progressMonitor, query);
            return query.ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            context.InvokeAsync(invokeConfiguration, query);
            return query.ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = Create(Container);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetExcelSetupQuery Create()
        {
            return new GetExcelSetupQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetExcelSetupQuery Create(DataContainerReference Container)
        {
            var query = new GetExcelSetupQuery();
            query.SetContainer(Container);
            query.SetExcelSetup(new Output<DataReference>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetExcelSetupQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetExcelSetupQuery SetExcelSetup(Output<DataReference> new_ExcelSetup)
        {
            ExcelSetup = new_ExcelSetup;
            _arguments_.Add("ExcelSetup");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if ((object)ExcelSetup == null)
            {
                SetExcelSetup(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if ((object)ExcelSetup == null)
            {
                SetExcelSetup(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)ExcelSetup == null)
            {
                SetExcelSetup(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ExcelSetup.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)ExcelSetup == null)
            {
                SetExcelSetup(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ExcelSetup;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the DataReference of the MSExcelSetup entity. There is only one MSExcelSetup \r\n entity per Analysis container.\r\n An exception is thrown if the entity is not found. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can get a setup entity to set a different NamedRangeKey value.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"XLS\")\r\n     analysis1 = system1.GetContainer(ComponentName=\"Analysis\")\r\n     setup1 = analysis1.GetExcelSetup()\r\n     setup1.NamedRangeKey = \"MyPrefix\"\r\n </code>\r\n </example>";
            }
            if (paramName == "ExcelSetup")
            {
                return "The DataReference of the MSExcelSetup entity.";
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
    }
}
