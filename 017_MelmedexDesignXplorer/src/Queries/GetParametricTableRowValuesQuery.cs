using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Queries
{
    [Query("GetParametricTableRowValues", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "GetRowValues")]
    public class GetParametricTableRowValuesQuery : IQuery
    {
        [Parameter]
        public DataReference ParametricTable;

        [Parameter]
        public int RowIndex;

        [Parameter(IsReturnValue = true)]
        public Output<List<string>> RowValues;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetParametricTableRowValuesQuery()
        {
        }

        public void Execute(IQueryContext context)
        {
            if (ParametricTable.Type != "ParametricTable")
            {
                throw new ArgumentException("Invalid data reference", "ParametricTable");
            }

            int rowCount;
            int columnCount;
            using (((IReadLockContainer)context).ContainerReadLock(ParametricTable.Container))
            {
                rowCount = (int)((IExecutionContext)context).Project.GetProperty(ParametricTable, "DimRow");
                columnCount = (int)((IExecutionContext)context).Project.GetProperty(ParametricTable, "DimCol");
            }

            if (RowIndex < 0 || RowIndex >= rowCount)
            {
                throw new ArgumentOutOfRangeException(Message.Format("Cannot find specified row {0}.", RowIndex.ToString(CultureInfo.InvariantCulture)));
            }

            ParametricTableDataObject table = ((IExecutionContext)context).Project.Bind<ParametricTableDataObject>(ParametricTable);
            List<string> values = new List<string>(columnCount);
            for (int column = 0; column < columnCount; column++)
            {
                try
                {
                    object value;
                    lock (Addin.Locker)
                    {
                        value = table.AdaptedObject.get_Value(RowIndex, column);
                    }

                    if (value == null)
                    {
                        values.Add(null);
                        continue;
                    }

                    if (value is double)
                    {
                        values.Add(((double)value).ToString("R", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        values.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine(ex.ToString());
                    columnCount = column;
                    break;
                }
            }

            values.Capacity = columnCount;
            Output.SetIfNotNull(RowValues, values);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            context.InvokeAsync(query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            context.InvokeAsync(progressMonitor, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametricTableRowValuesQuery Create()
        {
            return new GetParametricTableRowValuesQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametricTableRowValuesQuery Create(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowValuesQuery query = new GetParametricTableRowValuesQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            Output<List<string>> output = new Output<List<string>>();
            query.SetRowValues(output);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowValuesQuery SetParametricTable(DataReference new_ParametricTable)
        {
            ParametricTable = new_ParametricTable;
            _arguments_.Add("ParametricTable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowValuesQuery SetRowIndex(int new_RowIndex)
        {
            RowIndex = new_RowIndex;
            _arguments_.Add("RowIndex");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowValuesQuery SetRowValues(Output<List<string>> new_RowValues)
        {
            RowValues = new_RowValues;
            _arguments_.Add("RowValues");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            if ((object)RowValues == null)
            {
                SetRowValues(new Output<List<string>>());
            }
            context.InvokeAsync(this).Wait();
            return RowValues.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            if ((object)RowValues == null)
            {
                SetRowValues(new Output<List<string>>());
            }
            context.InvokeAsync(this);
            return RowValues;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)RowValues == null)
            {
                SetRowValues(new Output<List<string>>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return RowValues.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)RowValues == null)
            {
                SetRowValues(new Output<List<string>>());
            }
            context.InvokeAsync(progressMonitor, this);
            return RowValues;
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
                return "<summary>\r\n Get the Values of a ParametricTable's row.\r\n An exception is thrown if the entity is not found. \r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can get the values of the 4th ParametricTable's row.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     dOEModel1 = designofExperiment1.GetModel()\r\n     parametricTable = dOEModel1.GetParametricTable(Name=\"DesignPoints\")\r\n     rowValues = parametricTable.GetRowValues(RowIndex=3)\r\n </code>\r\n </example>";
            }
            if (paramName == "ParametricTable")
            {
                return "DataReference of the ParametricTable to query.";
            }
            if (paramName == "RowIndex")
            {
                return "RowIndex (zero-based) of the row to retrieve.";
            }
            if (paramName == "RowValues")
            {
                return "List of the values of the specified row.";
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
