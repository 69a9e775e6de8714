using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Units;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;


namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// GetParametricTableRowUpdateOrderQuery class derived from IQuery
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "GetRowUpdateOrder")]
    [Query("GetParametricTableRowUpdateOrder", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.StandardFunctionality,Namespace="Parameters")]
    public class GetParametricTableRowUpdateOrderQuery : IQuery
    {
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>
        /// RowIndex parameter of the query
        /// </summary>
        [Parameter] 
        public int RowIndex;
        
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "updateOrder")]
        public Output<double> UpdateOrder; 

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            if (ParametricTable.Type != "ParametricTable")
            {
                throw new ArgumentException("Invalid data reference", "ParametricTable");
            }

            int maxRows;
            using (context.ContainerReadLock(ParametricTable.Container))
            {
                maxRows = (int)context.Project.GetProperty(ParametricTable, "DimRow");
            }

            if (RowIndex < 0 || RowIndex >= maxRows)
            {
                throw new ArgumentOutOfRangeException(Message.Format("Cannot find specified row {0}.", RowIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }

            ParametricTableDataObject ptableDataObj = context.Project.Bind<ParametricTableDataObject>(ParametricTable);
            double updateOrderValue = 0;
            try
            {
                lock (Addin.Locker)
                {
                    updateOrderValue = Convert.ToDouble(ptableDataObj.AdaptedObject[RowIndex, "Update Order"], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("{0}: {1}", this.ToString(), e.ToString());
                throw;
            }

            Output.SetIfNotNull(UpdateOrder, updateOrderValue);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<double> InvokeAsync(IQueryContext context, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            context.InvokeAsync(query);
            return query.UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static double InvokeAndWait(IQueryContext context, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<double> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            context.InvokeAsync(progressMonitor, query);
            return query.UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static double InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<double> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            context.InvokeAsync(invokeConfiguration, query);
            return query.UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static double InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<double> InvokeAsync(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static double InvokeAndWait(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<double> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static double InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = Create(ParametricTable, RowIndex);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametricTableRowUpdateOrderQuery Create()
        {
            return new GetParametricTableRowUpdateOrderQuery();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetParametricTableRowUpdateOrderQuery Create(DataReference ParametricTable, int RowIndex)
        {
            GetParametricTableRowUpdateOrderQuery query = new GetParametricTableRowUpdateOrderQuery();
            query.SetParametricTable(ParametricTable);
            query.SetRowIndex(RowIndex);
            query.SetUpdateOrder(new Output<double>());
            return query;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowUpdateOrderQuery SetParametricTable(DataReference new_ParametricTable)
        {
            ParametricTable = new_ParametricTable;
            _arguments_.Add("ParametricTable");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowUpdateOrderQuery SetRowIndex(int new_RowIndex)
        {
            RowIndex = new_RowIndex;
            _arguments_.Add("RowIndex");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetParametricTableRowUpdateOrderQuery SetUpdateOrder(Output<double> new_UpdateOrder)
        {
            UpdateOrder = new_UpdateOrder;
            _arguments_.Add("UpdateOrder");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public double InvokeAndWait(IQueryContext context)
        {
            if ((object)UpdateOrder == null)
            {
                SetUpdateOrder(new Output<double>());
            }
            context.InvokeAsync(this).Wait();
            return UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<double> InvokeAsync(IQueryContext context)
        {
            if ((object)UpdateOrder == null)
            {
                SetUpdateOrder(new Output<double>());
            }
            context.InvokeAsync(this);
            return UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public double InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)UpdateOrder == null)
            {
                SetUpdateOrder(new Output<double>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return UpdateOrder.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<double> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)UpdateOrder == null)
            {
                SetUpdateOrder(new Output<double>());
            }
            context.InvokeAsync(progressMonitor, this);
            return UpdateOrder;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the Update Order value of a row in a ParametricTable.\r\n An exception is thrown if the entity is not found. \r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how to get the Update Order value of row [3] in the ParametricTable.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     dOEModel1 = designofExperiment1.GetModel()\r\n     parametricTable = dOEModel1.GetParametricTable(Name=\"DesignPoints\")\r\n     updateOrderValue = parametricTable.GetRowUpdateOrder(RowIndex=3)\r\n </code>\r\n </example>";
            }
            if (paramName == "ParametricTable")
            {
                return "DataReference of the ParametricTable to query.";
            }
            if (paramName == "RowIndex")
            {
                return "RowIndex (zero-based) of the cell.";
            }
            if (paramName == "UpdateOrder")
            {
                return "The value of the update order.";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
