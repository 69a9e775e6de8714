#pragma warning disable 1591 // disable warning CS1591: Missing XML comment for publicly visible type or member
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;
using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;

// All commands should be defined within a Melmedex.$productname$.Commands namespace
namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// %Sets the value of a ParametricTable cell.
    /// If the table is read-only, the command has no effect.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set the value of the DesignPoints table in a custom DOE context.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     model.DOEType = "eDOETYPE_USER"
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.AddRow()
    ///     DOEMatrix.SetCellValue(RowIndex=0, ColumnIndex=0, Value="12.5 [mm]")
    /// </code>
    /// </example>
    [Command("SetParametricTableCellValue", Namespace = "Parameters", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "SetCellValue")]
    public class SetParametricTableCellValueCommand : ICommand
    {
        #region Parameters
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
        /// Zero-based column index of the cell.
        /// </summary>
        [Parameter]
        public int ColumnIndex;

        /// <summary>
        /// New value of the cell.
        /// </summary>
        [Parameter]
        public string Value;
        #endregion

        #region Command body
        /// <summary>
        /// Command execution.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public void Execute(IFullContext context)
        {
            ParametricTableCommandsHelper commandHelper = new ParametricTableCommandsHelper(context, ParametricTable);

            // A read-only table returns silently without throwing, so scripts can call this on any
            // table without checking first.
            if (commandHelper.IsReadOnly)
                return;

            // The index checks read DimRow and DimCol under Addin.Locker so they see a consistent
            // table size, but SetCellValue below runs after the lock is released.
            lock (Addin.Locker)
            {
                // Check row and column indexes
                if ((RowIndex < 0) || (RowIndex >= commandHelper.DimRow))
                    throw new ArgumentException(Message.Format("Cannot find specified row {0}.", RowIndex.ToString(CultureInfo.InvariantCulture)));
                if ((ColumnIndex < 0) || (ColumnIndex >= commandHelper.DimCol))
                    throw new ArgumentException(Message.Format("Cannot find specified column {0}.", ColumnIndex.ToString(CultureInfo.InvariantCulture)));
            }

            commandHelper.SetCellValue(context, RowIndex, ColumnIndex, Value);
            List<string> pt_mode = new List<string> { "DimRow" };
            // Only the "DimRow" mode is refreshed here, and it must run before RefreshModelState
            // so the model state reflects the new results and status.
            Addin.UpdateResultsAndStatus(context, ParametricTable, pt_mode, true); 

            ParametricTableCommandsHelper.RefreshModelState(context, ParametricTable.Container);

            //Get the particular parameter set from ParametricTable
            ParametricTableDataObject obj = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            // Binding happens after the value is already written, so a failure here throws with
            // the cell change and refresh already applied.
            if (obj == null) throw new ArgumentNullException();
            // The table's initial object is only re-linked when it is an IListCpp; otherwise the
            // cell value is still set and results are refreshed, but no link check happens.
            IListCpp

            paramObj = obj.InitialObject as IListCpp;
            if (paramObj != null)
            {
                ParameterSetDataBaseObserver mDataBaseObserver = Addin.ParameterSetObserver;
                // With no parameter set observer registered, the re-link step is skipped entirely.
                if (mDataBaseObserver != null)
                {
                    // Any existing link for the edited row's design set is dropped before
                    // CheckForLink runs, so the link is re-established from the current provider
                    // rather than left pointing at stale data.
                    mDataBaseObserver.DeleteLink(paramObj[RowIndex] as IDesignSet);
                    DataReference provider = obj.Provider;
                    mDataBaseObserver.CheckForLink(context, provider, paramObj[RowIndex] as IDesignSet);
                }
            }

        }

        #endregion
    }
}
