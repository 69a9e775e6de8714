using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using DataSpecs = Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Adds a row to the bottom of a ParametricTable entity.</summary>
    /// <example>
    ///<para>
    /// The following example shows how to make a DOE editable, to retrieve the table of design points and add a new row to it. 
    /// </para>
    ///<code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     model.DOEType = "eDOETYPE_USER"
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.AddRow()
    /// </code>
    /// </example>
    [Command("CreateParametricTableRow", Namespace = "Parameters", Exposure = DataSpecs.ExposureLevel.Supported)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "AddRow")]
    public class CreateParametricTableRowCommand : ICommand, ICommandBase
    {
        /// <summary>ParametricTable on which to add a new row.</summary>
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>New values for the row.</summary>
        [Parameter(IsOptional = true)]
        public List<string> RowValues;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>Rule for row creation after the bottom last row.</summary>
        /// <param name="context">Command execution context.</param>
        public void Execute(IFullContext context)
        {
            ParametricTableCommandsHelper helper = new ParametricTableCommandsHelper(context, this.ParametricTable);
            if (helper.IsReadOnly) // Unable to edit because the model is read only or the DOE matrix is not editable
            {
                return;
            }

            int currentRowCount = helper.DimRow;

            // update data container
            helper.AddRow();

            // update property in pt container
            List<string> property = new List<string>(1);
            property.Add("DimRow");
            Addin.UpdateResultsAndStatus(context, this.ParametricTable, property, true);

            if (helper.OutputValuesEditable)
            {
                SetOutputValuesEditableCommand.InvokeAndWait(context, this.ParametricTable, true, new int[] { currentRowCount });
            }

            if (this.RowValues != null && this.RowValues.Count > 0)
            {
                helper.SetRowValues(context, currentRowCount, this.RowValues);
            }

            helper.RefreshModelState(context);

            // mark the ParameterSetList with the new ParameterSet as 'out of date'.
            ParametricTableDataObject ptContainerData = context.Project.TryBind<ParametricTableDataObject>(this.ParametricTable);
            if (ptContainerData == null)
                throw new ArgumentNullException();

            var parameterSetList = ptContainerData.InitialObject as Melviren.ComponentSystem.IListCpp;
            if (parameterSetList != null)
            {
                int parameterSetIndex = parameterSetList.Count - 1;
                ParameterSetDataBaseObserver observer = Addin.ParameterSetObserver;
                if (observer != null)
                {
                    // the ParameterSetDataBaseObserver callback will be viewed as new addition and therefore ignored
                    // therefore we need to recreate the DataObject explicitely
                    observer.DeleteLink(parameterSetList[parameterSetIndex] as Utils.IDesignSet);
                    DataReference ptContainerRef = ptContainerData.Provider;
                    observer.CheckForLink(context, ptContainerRef, parameterSetList[parameterSetIndex] as Utils.IDesignSet);
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference ParametricTable, List<string> RowValues = null)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, List<string> RowValues)
        {
            CreateParametricTableRowCommand command = Create(ParametricTable, RowValues);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParametricTableRowCommand Create()
        {
            return new CreateParametricTableRowCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParametricTableRowCommand Create(DataReference ParametricTable)
        {
            return new CreateParametricTableRowCommand().SetParametricTable(ParametricTable);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParametricTableRowCommand Create(DataReference ParametricTable, List<string> RowValues)
        {
            return new CreateParametricTableRowCommand().SetParametricTable(ParametricTable).SetRowValues(RowValues);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParametricTableRowCommand SetParametricTable(DataReference new_ParametricTable)
        {
            this.ParametricTable = new_ParametricTable;
            this._arguments_.Add("ParametricTable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParametricTableRowCommand SetRowValues(List<string> new_RowValues)
        {
            this.RowValues = new_RowValues;
            this._arguments_.Add("RowValues");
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
                return "<summary>\r\n Adds a row to the bottom of a ParametricTable entity.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to make a DOE editable, to retrieve the table of design points and add a new row to it. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     model = container.GetModel()\r\n     model.DOEType = \"eDOETYPE_USER\"\r\n     DOEMatrix = model.GetParametricTable(Name=\"DesignPoints\")\r\n     DOEMatrix.AddRow()\r\n </code>\r\n </example>";
            }
            if (paramName == "ParametricTable")
            {
                return "ParametricTable on which to add a new row.";
            }
            if (paramName == "RowValues")
            {
                return "New values for the row.";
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
