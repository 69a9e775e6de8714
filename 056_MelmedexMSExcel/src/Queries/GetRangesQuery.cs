using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MSExcel.Queries
{
    /// <summary>
    /// <para>Gets the list of all MSExcelRange entities.</para>
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get all the MSExcelRange entities of an MSExcelFile.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file1 = setup1.GetFile()
    ///     ranges = file1.GetRanges()
    /// </code>
    /// </example>
    [QueryAttribute(
        "GetRanges",
        Namespace = "MSExcel",
        Exposure = ExposureLevel.Public)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelFile", "GetRanges")]
    public class GetRangesQuery : IQuery
    {
        /// <summary>The MSEccelFile.</summary>
        [ParameterAttribute] public DataReference File;
        /// <summary>The DataReferenceSet containing all the MSExcelRange entities associated with the MSExcelFile.</summary>
        [ParameterAttribute(IsReturnValue = true)] public Output<DataReferenceSet> Ranges;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> list = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>();

            using (context.ContainerReadLock(this.File.Container))
            {
                foreach (DataReference dataReference in context.Project.GetDataReferencesByType(this.File.Container, "MSExcelRange"))
                {
                    if ((object)this.File == context.Project.GetProperty(dataReference, "ExcelFile"))
                    {
                        list.Add(dataReference);
                    }
                }
            }

            list.Sort(Melmedex.MSExcel.Core.Addin.CompareDataReferencesByTheirNames);

            Output.SetIfNotNull(Ranges, new DataReferenceSet((IEnumerable<Melmedex.Core.DataModel.DataReference>)list));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference File)
        {
            GetRangesQuery query = Create(File);
            context.InvokeAsync(query);
            return query.Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference File)
        {
            GetRangesQuery query = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference File)
        {
            GetRangesQuery query = Create(File);
            context.InvokeAsync(progressMonitor, query);
            return query.Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference File)
        {
            GetRangesQuery query = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference File)
        {
            GetRangesQuery query = Create(File);
            context.InvokeAsync(invokeConfiguration, query);
            return query.Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference File)
        {
            GetRangesQuery query = Create(File);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(DataReference File)
        {
            GetRangesQuery query = Create(File);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(DataReference File)
        {
            GetRangesQuery query = Create(File);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReferenceSet> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference File)
        {
            GetRangesQuery query = Create(File);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference File)
        {
            GetRangesQuery query = Create(File);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRangesQuery Create()
        {
            return new GetRangesQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRangesQuery Create(DataReference File)
        {
            GetRangesQuery query = new GetRangesQuery();
            query.SetFile(File);
            query.SetRanges(new Output<DataReferenceSet>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRangesQuery SetFile(DataReference new_File)
        {
            File = new_File;
            _arguments_.Add("File");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRangesQuery SetRanges(Output<DataReferenceSet> new_Ranges)
        {
            Ranges = new_Ranges;
            _arguments_.Add("Ranges");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            if ((object)Ranges == null)
                SetRanges(new Output<DataReferenceSet>());
            context.InvokeAsync(this).Wait();
            return Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
        {
            if ((object)Ranges == null)
                SetRanges(new Output<DataReferenceSet>());
            context.InvokeAsync(this);
            return Ranges;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReferenceSet InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Ranges == null)
                SetRanges(new Output<DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return Ranges.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReferenceSet> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Ranges == null)
                SetRanges(new Output<DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this);
            return Ranges;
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
                return "<summary>\r\n Gets the list of all MSExcelRange entities.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can get all the MSExcelRange entities of an MSExcelFile.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"XLS\")\r\n     analysis1 = system1.GetContainer(ComponentName=\"Analysis\")\r\n     setup1 = analysis1.GetExcelSetup()\r\n     file1 = setup1.GetFile()\r\n     ranges = file1.GetRanges()\r\n </code>\r\n </example>";
            if (paramName == "File")
                return "The MSEccelFile.";
            if (paramName == "Ranges")
                return "The DataReferenceSet containing all the MSExcelRange entities associated with the MSExcelFile.";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
