using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary cref="DeleteParametricTableRowCommand">
    /// Delete rows from a ParametricTable entity.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to delete rows from the DOEmatrix in a custom DOE context.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.DeleteRows(Indices=[0,7,8,9])
    /// </code>
    /// </example>
    [Command("DeleteParametricTableRow", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "DeleteRows")]
    public class DeleteParametricTableRowCommand : ICommand, IUndoRedo
    {
        /// <param name="ParametricTable">Table on which to delete rows.</param>
        [Parameter]
        public DataReference ParametricTable;

        /// <param name="Indices">Indices of the rows to delete.</param>
        [Parameter]
        public IEnumerable<int> Indices;

        private List<List<string>> _deleteddesignpoints;
        private List<int> _undoindices;

        public void Execute(IFullContext context)
        {
            // Both the table reference and the index list are required.
            if (ParametricTable == null || Indices == null)
                throw new ArgumentNullException();

            ParametricTableDataObject dataObject = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            if (dataObject == null)
                throw new ArgumentNullException();

            // A read-only table is left untouched, and no undo data is recorded.
            if (dataObject.IsReadOnly)
            {
                _deleteddesignpoints = new List<List<string>>();
                return;
            }

            List<int> sortedIndices = new List<int>(new HashSet<int>(Indices));
            int curRowCount = dataObject.DimRow;

            // Every index is checked before any row is removed, so an out-of-range index leaves
            // the table unchanged.
            foreach (int rowIndex in sortedIndices)
            {
                if (rowIndex < 0 || rowIndex >= curRowCount)
                    throw new ArgumentException(Melmedex.Core.Locale.Message.Format("Cannot find specified row {0}.", rowIndex.ToString()));
            }

            // Rows are removed from the highest index down, so each removal leaves the positions
            // of the rows still to be removed unchanged. For indices [0,7,8,9] the order is
            // 9,8,7,0; going upward, deleting 0 would shift row 7 to 6.
            sortedIndices.Sort();
            sortedIndices.Reverse();

            // Each entry holds one deleted row's values as invariant-culture strings, in
            // descending index order, so Undo can parse them back regardless of the current
            // culture.
            _deleteddesignpoints = new List<List<string>>();

            foreach (int index in sortedIndices)
            {
                var sublist = new List<string>();
                for (int numcol = 0; numcol < dataObject.DimCol; numcol++)
                {
                    var val = (object)dataObject.AdaptedObject.Value[index, numcol];
                    // Reading stops at the first null cell, so a saved row can be shorter than
                    // DimCol; Undo restores only the saved columns.
                    if (val == null)
                    {
                        break;
                    }
                    sublist.Add(Convert.ToString(val, CultureInfo.InvariantCulture));
                }
                _deleteddesignpoints.Add(sublist);

                dataObject.RemoveRow(index);
            }

            // Signals that the row count changed so dependent results and status are updated.
            Addin.UpdateResultsAndStatus(context, ParametricTable, new List<string>(1) { "DimRow" }, true);

            ParametricTableCommandsHelper.RefreshModelState(context, ParametricTable.Container);
        }

        public void Redo(IFullContext context)
        {
            ParametricTableDataObject dataObject = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            // Undo records the appended indices in ascending order; reversing them removes the
            // last-added row first so the earlier indices stay valid.
            _undoindices.Reverse();
            foreach (var index in _undoindices)
            {
                dataObject.RemoveRow(index);
            }

            using (context.ContainerWriteLock(ParametricTable.Container))
            {
                // After rows are removed again, the table is marked out of date under the
                // container write lock.
                dataObject.SetProperty("IsUpToDate", false);
            }
        }

        public void Undo(IFullContext context)
        {
            ParametricTableDataObject dataObject = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            _undoindices = new List<int>();
            for (int r = 0; r < _deleteddesignpoints.Count; ++r)
            {
                // Restored rows are appended at the end rather than put back at their old
                // positions; the new index is recorded before AddRow so Redo knows which rows to
                // remove. The row count is signalled after each row, as Execute does.
                _undoindices.Add(dataObject.DimRow);
                dataObject.AddRow();
                Addin.UpdateResultsAndStatus(context, ParametricTable, new List<string>(1) { "DimRow" }, true);
                lock (Addin.Locker)
                {
                    for (int col = 0; col < _deleteddesignpoints[r].Count; col++)
                    {
                        // Every saved value is parsed back as a double.
                        dataObject.AdaptedObject.Value[_undoindices[r], col] = Double.Parse(_deleteddesignpoints[r][col], CultureInfo.InvariantCulture);
                    }
                }
            }

            using (context.ContainerWriteLock(ParametricTable.Container))
            {
                // Restored rows also make the table out of date.
                dataObject.SetProperty("IsUpToDate", false);
            }
        }
    }

    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "OptimizeUpdateOrder")]
    [Command("DXOptimizeUpdateOrder", Namespace = "Parameters")]
    ///<summary cref="OptimizeUpdateOrderCommand">
    ///Optimizes the Update Order of Design Points to minimize the number of modifications between two consecutive Design Points.
    /// This command applies to the "DesignPoints" ParametricTable of a Design of Experiments model
    /// or of a Response Surface in a manual refinement context. It also applies to the "VerificationPoints" ParametricTable of
    /// a Response Surface model.
    /// 
    ///</summary>
    ///<example>
    /// <para>
    /// The following example shows how to optimize the update order of the DesignPoints table in a Design of Experiments model. 
    /// </para>
    ///<code>
    ///    container = system1.GetContainer(ComponentName="Design of Experiment")
    ///    model = container.GetModel()
    ///    model.DOEType = "eDOETYPE_USER"
    ///    DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///    DOEMatrix.OptimizeUpdateOrder()
    ///</code>
    ///</example>
    public class OptimizeUpdateOrderCommand : ICommand
    {
        /// <param name="ParametricTable">ParametricTable to change.</param>
        [Parameter]
        public DataReference ParametricTable;

        public void Execute(IFullContext context)
        {
            ParametricTableCommandsHelper helper = new ParametricTableCommandsHelper(context, ParametricTable);
            // Nothing to reorder when the table has no update order or no rows.
            if (!helper.HasUpdateOrder || helper.DimRow < 1)
                return;

            IListCpp designSets = helper.DesignSets;
            if (designSets == null)
                return;

            DataReference component = Addin.GetMetaModelFromContainer(context, ParametricTable.Container);
            if (component == null)
                return;

            var model = context.Project.Bind<ModelDataObject>(component);
            try
            {
                // The helper is always removed in finally, even when setup or optimization throws.
                CalculateDesignSetHelper cdshelper = Singleton<UpdateDesignPointsProxy>.Instance.GetHelper(model);
                cdshelper.Setup(context);
                cdshelper.OptimizeDesignSetsUpdateOrder(designSets);
            }
            finally
            {
                Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper(model);
            }

            // Signals a property change on the table after the design sets are reordered.
            helper.SignalPropertyChanges(context, "DimCol");
        }
    }
}
