using System.Collections.Generic;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets the values of a ParametricTable's row. 
    /// If the table is read-only, the command has no effect.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set the values of the DesignPoints table in a custom DOE context.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     model.DOEType = "eDOETYPE_USER"
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.AddRow()
    ///     DOEMatrix.SetRowValues(RowIndex=0, RowValues=[ "12.5 [mm]", "1" ] )
    /// </code>
    /// </example>
    [Command("SetParametricTableRowValues", Namespace = "Parameters", Exposure = ExposureLevel.API)]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "SetRowValues")]
    public class SetParametricTableRowValuesCommand : ICommand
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
        /// New values for the row.
        /// </summary>
        [Parameter]
        public List<string> RowValues;

        /// <summary>
        /// Executes this command.
        /// If the table is read-only, the command has no effect.
        /// </summary>
        /// <param name="context">The context.</param>
            public void Execute(IFullContext context)
        {
            // A read-only table returns before any index check, so even an out-of-range RowIndex
            // is ignored rather than rejected.
            ParametricTableCommandsHelper commandsHelper = new ParametricTableCommandsHelper(context, ParametricTable);
            // if is not editable, the command should have no effect
            if (commandsHelper.IsReadOnly)
                return;

            // Valid indexes run from 0 to DimRow - 1; with 3 rows, only 0, 1 and 2 pass.
            lock (Addin.Locker)
            {
                // check indexes
                if (RowIndex < 0 || RowIndex >= commandsHelper.DimRow)
                    throw new System.ArgumentException(Message.Format("Cannot find specified row {0}.", RowIndex.ToString()));               
            }
            
            // update the value in the design point
            commandsHelper.SetRowValues(context, RowIndex, RowValues);

            // update the table of design points results (color coding) and the status column
            List<string> changedProperties = new List<string>(new string[] { "DimRow" });
            // "DimRow" is reported as the changed property so the results colouring and status
            // column are refreshed.
            Addin.UpdateResultsAndStatus(context, ParametricTable, changedProperties, true);

            // refresh model state
            commandsHelper.RefreshModelState(context);

            // This bind runs after the row has been written and state refreshed, so a throw here
            // leaves those changes in place.
            var table = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            if (table == null)
            {
                throw new System.ArgumentNullException();
            }

            // When InitialObject is not an IListCpp, re-linking is skipped without error.
            IListCpp initialList = table.InitialObject as IListCpp;
            if (initialList != null)
            {
                ParameterSetDataBaseObserver observer = Addin.ParameterSetObserver;
                if (observer != null)
                {
                    // RowIndex, checked against DimRow, also indexes initialList. A non-IDesignSet
                    // entry becomes null through the cast. The old link is deleted first so
                    // CheckForLink links the row afresh against the table's Provider.
                    observer.DeleteLink(initialList[RowIndex] as IDesignSet);
                    DataReference provider = table.Provider;
                    observer.CheckForLink(context, provider, initialList[RowIndex] as IDesignSet);
                }
            }
        }
    }
}
