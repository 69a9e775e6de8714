#region Using directives

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    [Command("DXSetUpdateOrderByRow", Namespace="Parameters", Exposure = ExposureLevel.PythonConsoleOnly)]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "SetUpdateOrderByRow")]
    public class SetUpdateOrderByRowCommand :
        ICommand,
        ICommandBase
    {
        #region Public members

        /// <summary>
        /// ParametricTable to change.
        /// </summary>
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>
        /// Definition of the sort.
        /// </summary>
        [Parameter(IsOptional = true)]
        public IEnumerable<string> SortBy;

        /// <summary>
        /// Implements the command processing.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IFullContext context)
        {
            ParametricTableCommandsHelper helper =
                new ParametricTableCommandsHelper(context, ParametricTable);
                
            lock (Addin.Locker)
            {
                // If the ParametricTable doesn't have an UpdateOrder column do nothing.
                if (!helper.HasUpdateOrder || (helper.DimRow < 1))
                {
                    return;
                }

                double updateOrder = 1;

                if ((helper.DimRow == 1) || (SortBy == null) || !SortBy.Any())
                {
                    helper.MaxUpdateOrder = 0;
                    for (int irow = 0; irow < helper.DimRow; irow++)
                    {
                        helper.SetRowUpdateOrder(irow, updateOrder);
                        updateOrder++;
                    }
                    helper.MaxUpdateOrder = updateOrder - 1;

                }
                else
                {
                    // Parse arguments and build the sort configuration
                    List<object> propertyIndexes = new List<object>();
                    List<bool> consistencyChecks = new List<bool>();
                    foreach (string sort in SortBy)
                    {
                        // Read the string with the format "PropertyName:+" ou "PropertyName:-"
                        string[] arg = sort.Split(':');

                        // Check the format
                        if (arg.Length != 2 || (arg[1] != "+" && arg[1] != "-"))
                        {
                            throw new ArgumentException(Message.Format("The sorting object {0} is not well formatted. It should be 'PropertyName:+' or'PropertyName:-'.", sort), "SortBy");
                        }
                        else
                        {
                            string propertyName = arg[0];
                            bool ascending = (arg[1] == "+");

                            // Special case for UpdateOrder or Name
                            if (propertyName == "Name" || propertyName == "UpdateOrder")
                            {
                                if (propertyIndexes.Contains(propertyName))
                                {
                                    throw new ArgumentException(Message.Format("The property {0} has already been used to define a sorting method.", propertyName), "SortBy");
                                }
                                propertyIndexes.Add(propertyName);
                                consistencyChecks.Add(ascending);
                            }
                            // Get the actual index of the parameter if the property refers to a parameter
                            else if (helper.HasParameter(propertyName, out int parameterIndex))
                            {
                                if (propertyIndexes.Contains(parameterIndex))
                                {
                                    throw new ArgumentException(Message.Format("The parameter {0} has already been used to define a sorting method.", propertyName), "SortBy");
                                }
                                propertyIndexes.Add(parameterIndex);
                                consistencyChecks.Add(ascending);
                            }
                            else
                            {
                                throw new ArgumentException(Message.Format("It's not possible to sort the ParametricTable using the value for property {0}.", propertyName), "SortBy");
                            }
                        }
                    }

                    // Build a list of sortable rows with the gathered information
                    List<ISortableEntity> rows = new List<ISortableEntity>(helper.DimRow);
                    for (int irow = 0; irow < helper.DimRow; irow++)
                    {
                        // The actual values are retrieved in the given order
                        object[] currentData = new object[propertyIndexes.Count];
                        int currentDataIndex = 0;
                        foreach (object dataIndex in propertyIndexes)
                        {
                            // Hard write the special cases for column "Name" and "UpdateOrder"
                            if (dataIndex.Equals("UpdateOrder"))
                            {
                                currentData[currentDataIndex] = helper.GetRowUpdateOrder(irow);
                            }
                            else if (dataIndex.Equals("Name"))
                            {
                                currentData[currentDataIndex] = Convert.ToInt32(helper.GetRowName(irow), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                currentData[currentDataIndex] = helper.GetCellRawValue(context, irow, Convert.ToInt32(dataIndex, System.Globalization.CultureInfo.InvariantCulture));
                            }
                            currentDataIndex++;
                        }
                        SortableTableRow row = new SortableTableRow(irow, currentData);
                        rows.Add(row);
                    }

                    // Sort the Rows
                    rows.Sort(new SortableDesignPointComparer(consistencyChecks));

                    // Then apply the values to the table
                    helper.MaxUpdateOrder = 0;

                    foreach (int rankedRowIndex in rows.Select(row => row.OriginalIndex))
                    {
                        helper.SetRowUpdateOrder(rankedRowIndex, updateOrder);
                        updateOrder++;
                    }
                    helper.MaxUpdateOrder = updateOrder - 1;
                }
            }
            // Notify all column properties that could be modified
            helper.SignalPropertyChanges(context, "DimCol");
        }

        /// <summary>
        /// Invokes this Command with the specified modifiers.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Invokes this Command with the specified modifiers.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="progressMonitor"> The progress monitor used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="progressMonitor"> The progress monitor used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Invokes this Command with the specified modifiers.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="invokeConfiguration"> The invoke configuration used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="invokeConfiguration"> The invoke configuration used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Invokes this Command with the specified modifiers.
        /// </summary>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Invokes this Command with the specified modifiers.
        /// </summary>
        /// <param name="invokeConfiguration"> The invoke configuration used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="invokeConfiguration"> The invoke configuration used to invoke the command </param>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Creates and returns a new instance of SetUpdateOrderByRowCommand.
        /// </summary>
        /// <returns>A new instance of SetUpdateOrderByRowCommand.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetUpdateOrderByRowCommand Create()
        {
            return new SetUpdateOrderByRowCommand();
        }

        /// <summary>
        /// Creates and returns a new instance of SetUpdateOrderByRowCommand.
        /// </summary>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <returns>A new instance of SetUpdateOrderByRowCommand.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetUpdateOrderByRowCommand Create(DataReference ParametricTable)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            return command;
        }

        /// <summary>
        /// Creates and returns a new instance of SetUpdateOrderByRowCommand.
        /// </summary>
        /// <param name="ParametricTable">
        /// ParametricTable to change.
        ///  (Needed parameter.)
        /// </param>
        /// <param name="SortBy">
        /// Definition of the sort.
        ///  (Optional parameter.)
        /// </param>
        /// <returns>A new instance of SetUpdateOrderByRowCommand.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetUpdateOrderByRowCommand Create(DataReference ParametricTable, IEnumerable<string> SortBy)
        {
            SetUpdateOrderByRowCommand command = new SetUpdateOrderByRowCommand();
            command.SetParametricTable(ParametricTable);
            command.SetSortBy(SortBy);
            return command;
        }

        /// <summary>
        /// Sets the value for the ParametricTable parameter.
        /// </summary>
        /// <param name="new_ParametricTable">ParametricTable to change.</param>
        /// <returns>This instance of SetUpdateOrderByRowCommand.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetUpdateOrderByRowCommand SetParametricTable(DataReference new_ParametricTable)
        {
            ParametricTable = new_ParametricTable;
            _arguments_.Add("ParametricTable");
            return this;
        }
        /// <summary>
        /// Sets the value for the SortBy parameter.
        /// </summary>
        /// <param name="new_SortBy">Definition of the sort.</param>
        /// <returns>This instance of SetUpdateOrderByRowCommand.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetUpdateOrderByRowCommand SetSortBy(IEnumerable<string> new_SortBy)
        {
            SortBy = new_SortBy;
            _arguments_.Add("SortBy");
            return this;
        }

        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes this Command.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Invokes this Command and waits for it to complete.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="progressMonitor"> The progress monitor used to invoke the command </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes this Command.
        /// </summary>
        /// <param name="context">Context for this Command.</param>
        /// <param name="progressMonitor"> The progress monitor used to invoke the command</param>
        /// <returns>Results from this Command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        /// <summary>
        /// Gets/sets names of arguments specified in .tscript
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        /// <summary>
        /// Command line documentation. For internal use.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // Determine which part of the documentation to return:
            if (paramName.Length == 0)
            {
                // No specific parameter given. Return documentation for the command.
                return @"<summary>
 Sets a value for the UpdateOrder property of all Design Points using sorting settings.
 This command applies to the ""DesignPoints"" ParametricTable of a Design of Experiments model
 or of a Response Surface in a manual refinement context. It also applies to the ""VerificationPoints"" ParametricTable of
 a Response Surface model.
 </summary>
 <example>
 <para>
 The following example shows how to set the update order of the DesignPoints table in a Design of Experiments model.
 The Design Points are sorted first by their values for the parameter P3 (in ascending order), and then by their values for the parameter P1 
 (in descending order).
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Design of Experiment"")
     model = container.GetModel()
     DOEMatrix = model.GetParametricTable(Name=""DesignPoints"")
     DOEMatrix.SetUpdateOrderByRow(SortBy=[""P3:+"", ""P1:-""])
 </code>
 </example>";
            }
            else
            {
                // Documentation for an parameter.
                switch (paramName)
                {
                    case "ParametricTable":
                        return @"ParametricTable to change.";

                    case "SortBy":
                        return @"Definition of the sort.";

                }
            }
            return null;
        }
        /// <summary>
        /// Collects names of specified arguments
        /// </summary>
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
        #endregion
        #region Private data

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        /// <summary>
        /// Backing store list for SpecifiedArguments
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion
    }
    // class SetUpdateOrderByRowCommand
}
// namespace Melmedex.DesignXplorer.Commands
