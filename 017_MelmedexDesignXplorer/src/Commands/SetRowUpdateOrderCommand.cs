using System;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets the Update Order value for a row in a ParametricTable.
    /// If the table doesn't support Update Order functionality, the command has no effect.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set the Update Order value of the DesignPoints table in a Design of Experiments model.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.SetRowUpdateOrder(RowIndex=0, Value="2.0")
    /// </code>
    /// </example>
    [Command("SetRowUpdateOrder", Namespace = "Parameters", Exposure = ExposureLevel.API)]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "SetRowUpdateOrder")]
    public class SetRowUpdateOrderCommand : ICommand
    {
        /// <summary>
        /// ParametricTable to change.
        /// </summary>
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>
        /// Zero-based row index of the cell.
        /// </summary>
        [Parameter]
        public int RowIndex;

        /// <summary>
        /// New value of the update order.
        /// </summary>
        [Parameter(Min = 0.0)]
        public double UpdateOrder;

        /// <summary>
        /// Executes this command.
        /// If the table doesn't support Update Order functionality, the command has no effect.
        /// </summary>
        /// <param name="context">The context.</param>
            public void Execute(IFullContext context)
        {
            // A table without an update-order column returns before the index check, so a bad
            // RowIndex is ignored, not rejected.
            ParametricTableCommandsHelper commandsHelper = new ParametricTableCommandsHelper(context, ParametricTable);
            // if it doesn't have update order column, the command should have no effect
            if (!commandsHelper.HasUpdateOrder)
                return;

            // The index check and the write sit in one Addin.Locker block, so the row checked
            // against DimRow is the row written. The error text formats the index with the
            // invariant culture, so it does not vary with locale.
            lock (Addin.Locker)
            {
                // index check
                if (RowIndex < 0 || RowIndex >= commandsHelper.DimRow)
                    throw new System.ArgumentException(Message.Format("Cannot find specified row {0}.", RowIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                
                // set update order value
                commandsHelper.SetRowUpdateOrder(RowIndex, UpdateOrder);
            }

            // The change is signalled after the lock is released, once the value is stored.
            commandsHelper.SignalPropertyChanges(context, "DimCol");
        }
    }
}
