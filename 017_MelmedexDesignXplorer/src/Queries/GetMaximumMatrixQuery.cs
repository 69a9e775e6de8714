namespace Melmedex.DesignXplorer.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.DesignXplorer.Commands;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [Query("GetMaximumMatrix", Namespace="Parameters")]
    public class GetMaximumMatrixQuery : IQuery
    {
        [Parameter]
        public DataReference Model;

        [Parameter(IsOptional=true, Default=null)]
        public DataReference ParametricTable;

		[Parameter(IsReturnValue=true, ReturnValueVariableName = "maximumMatrixTable")]
		public Output<DataReference> MaximumMatrixTable;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetMaximumMatrixQuery()
        {
        }

        /// <summary>
        /// Fill the specified ParametricTable with the matrix of Maximum for the 
        /// specified Model. For each output, the matrix contains its maximum value
        /// found over the parameter space and the corresponding values of the input
        /// parameters. If ParametricTable parameter is null, the query returns the internal
        /// table.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Fill the specified ParametricTable with the matrix of Maximum for the \r\n specified Model. For each output, the matrix contains its maximum value\r\n found over the parameter space and the corresponding values of the input\r\n parameters. If ParametricTable parameter is null, the query returns the internal\r\n table.\r\n </summary>";
            if (paramName == "Model")
                return "Model to be queried for maximum matrix.";
            if (paramName == "ParametricTable")
                return "ParametricTable entity to be filled with the maximum data.";
            if (paramName == "MaximumMatrixTable")
                return "Table containing the maximum matrix. \r\n Equals to the ParametricTable argument if it was specified, or equal to the internal\r\n parametric table created internally.";
            return null;
        }

        public void Execute(IQueryContext context)
        {
            var model = context.Project.TryBind<DesignXplorer.DataModel.ModelDataObject>(Model);
            if (model == null)
            {
                throw new ArgumentException("Invalid data reference", "Model");
            }

            var maximumMatrixTable = Addin.GetOrCopyParametricTable(context, Model, "MaxDesignPoints", ParametricTable, null);
            Output.SetIfNotNull(MaximumMatrixTable, maximumMatrixTable);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            context.InvokeAsync(query);
            return query.MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            context.InvokeAsync(progressMonitor, query);
            return query.MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            context.InvokeAsync(invokeConfiguration, query);
            return query.MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
        {
            var query = Create(Model, ParametricTable);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaximumMatrixQuery Create()
        {
            return new GetMaximumMatrixQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaximumMatrixQuery Create(DataReference Model)
        {
            return new GetMaximumMatrixQuery()
                .SetModel(Model)
                .SetMaximumMatrixTable(new Output<DataReference>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaximumMatrixQuery Create(DataReference Model, DataReference ParametricTable)
        {
            return new GetMaximumMatrixQuery()
                .SetModel(Model)
                .SetParametricTable(ParametricTable)
                .SetMaximumMatrixTable(new Output<DataReference>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaximumMatrixQuery SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaximumMatrixQuery SetParametricTable(DataReference new_ParametricTable)
        {
            ParametricTable = new_ParametricTable;
            _arguments_.Add("ParametricTable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaximumMatrixQuery SetMaximumMatrixTable(Output<DataReference> new_MaximumMatrixTable)
        {
            MaximumMatrixTable = new_MaximumMatrixTable;
            _arguments_.Add("MaximumMatrixTable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this).Wait();
            return MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this);
            return MaximumMatrixTable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this).Wait();
            return MaximumMatrixTable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this);
            return MaximumMatrixTable;
        }

        private void EnsureOutput()
        {
            if (MaximumMatrixTable == null)
            {
                SetMaximumMatrixTable(new Output<DataReference>());
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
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
