using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using MelvirenTju = Melmedex.Core.Units;
using MelvirenI = Melmedex.ACT.Interfaces;
using DataSpecs = Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using System.CodeDom.Compiler;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Deletes a list of ParametricTable entities.</summary>
    /// <example>
    /// <para>
    /// The following example shows how to delete existing ParametricTables. 
    /// </para>
    ///<code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     table1 = model.GetParametricTable(Name="My Table 1")
    ///     table2 = model.GetParametricTable(Name="My Table 2")
    ///     model.DeleteParametricTables(ParametricTables=[table1, table2])
    /// </code>
    /// </example>
    [Command("DeleteParametricTable", Namespace = "Parameters", Exposure = DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "DeleteParametricTables")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "DeleteParametricTables")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DeleteParametricTables")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "DeleteParametricTables")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "DeleteParametricTables")]
    public class DeleteParametricTableCommand : ICommand, ICommandBase
    {
        /// <summary>Model which holds the ParametricTable entities to delete.</summary>
        [Parameter]
        public DataReference Model;

        /// <summary>List of the ParametricTables to delete.</summary>
        [Parameter]
        public IEnumerable<DataReference> ParametricTables;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>Deletes the selected parametric table items.</summary>
        /// <param name="context">Command execution context.</param>
        public void Execute(IFullContext context)
        {
            DataModel.EvaluationContainer evaluationContainer = null;
            List<DataObject> currentObjects = new List<DataObject>();
            foreach (DataReference reference in this.ParametricTables)
			{
				if (!reference.IsAlive)
					continue;

				ParametricTableDataObject parametricTableObject = context.Project.TryBind<ParametricTableDataObject>(reference);
				if (parametricTableObject != null)
				{
					if (evaluationContainer == null)
						evaluationContainer = Addin.GetEvaluationContainerObject(context, reference);

					currentObjects.Add(parametricTableObject);
				}
			}

			if (evaluationContainer != null && currentObjects.Count > 0)
			{
				evaluationContainer.DeleteDataObjects(context, currentObjects);
			}
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            DeleteParametricTableCommand command = Create(Model, ParametricTables);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteParametricTableCommand Create()
        {
            return new DeleteParametricTableCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteParametricTableCommand Create(DataReference Model, IEnumerable<DataReference> ParametricTables)
        {
            return new DeleteParametricTableCommand().SetModel(Model).SetParametricTables(ParametricTables);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteParametricTableCommand SetModel(DataReference new_Model)
        {
            this.Model = new_Model;
            this._arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteParametricTableCommand SetParametricTables(IEnumerable<DataReference> new_ParametricTables)
        {
            this.ParametricTables = new_ParametricTables;
            this._arguments_.Add("ParametricTables");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Deletes a list of ParametricTable entities.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to delete existing ParametricTables. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Response Surface\")\r\n     model = container.GetModel()\r\n     table1 = model.GetParametricTable(Name=\"My Table 1\")\r\n     table2 = model.GetParametricTable(Name=\"My Table 2\")\r\n     model.DeleteParametricTables(ParametricTables=[table1, table2])\r\n </code>\r\n </example>";
            }
            if (paramName == "Model")
            {
                return "Model which holds the ParametricTable entities to delete.";
            }
            if (paramName == "ParametricTables")
            {
                return "List of the ParametricTables to delete.";
            }
            return null;
        }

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
    }
}
