using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets the values of the output parameters as Editable (Editable=True) or Calculated (Editable=False) for
    /// the complete table, or a set of rows specified by the RowIndices argument.
    /// This command is applicable to the "DesignPoints" ParametricTable of a Design of Experiments model
    /// in a custom context (DOEType is "eDOETYPE_USER" or "eDOETYPE_CUSTOM_OSFD") or of a Response Surface
    /// model in a manual refinement context. It also applies to the "VerificationPoints" ParametricTable of
    /// a Response Surface model.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to switch a DOE model to the custom mode and then set the output values
    /// as editable for the first three design points of the DOE matrix.
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Design of Experiment")
    ///     model = container.GetModel()
    ///     model.DOEType = "eDOETYPE_USER"
    ///     DOEMatrix = model.GetParametricTable(Name="DesignPoints")
    ///     DOEMatrix.SetOutputValuesEditable(Editable=True, RowIndices=[0,1,2])
    /// </code>
    /// </example>
    [Command("SetOutputValuesEditable", Namespace="Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ParametricTable", "SetOutputValuesEditable")]
    public class SetOutputValuesEditableCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference ParametricTable, bool Editable, object RowIndices = null)
        {
            SetOutputValuesEditableInvoker.InvokeAndWait(context, ParametricTable, Editable, RowIndices);
        }

        public void Execute(IFullContext context)
        {
            if (ParametricTable == null)
                throw new ArgumentNullException("ParametricTable");

            // Only these two table names are accepted; any other table is refused before the model
            // is looked up.
            if (ParametricTable.Name != "DesignPoints" && ParametricTable.Name != "VerificationPoints")
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("This command does not apply to this ParametricTable."));
            }

            var metaModel = Addin.GetMetaModelFromContainer(context, ParametricTable.Container);
            if (metaModel.Type != "DOEModel" && metaModel.Type != "ResponseSurfaceModel")
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("This command does not apply to this model."));
            }

            // Binding can fail for a reference that does not resolve to a parametric table, which
            // is reported as a bad argument.
            var parametricTableDataObject = context.Project.TryBind<ParametricTableDataObject>(ParametricTable);
            if (parametricTableDataObject == null)
                throw new ArgumentException("ParametricTable");

            var model = context.Project.TryBind<ModelDataObject>(metaModel);
            if (model.TypeString == "DOEModel")
            {
                if (parametricTableDataObject.IsReadOnly || !((DOEModelDataObject)model).IsCustom(context))
                {
                    throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("This command only applies when either DOETYPE='eDOETYPE_USER' or DOETYPE='eDOETYPE_CUSTOM_OSFD'."));
                }
            }
            else if (model.TypeString == "ResponseSurfaceModel" && ParametricTable.Name == "DesignPoints")
            {
                if (parametricTableDataObject.IsReadOnly || ((ResponseSurfaceModelDataObject)model).RefinementType != ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL)
                {
                    throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("This command only applies when RefinementType='eREFINEMENT_MANUAL'."));
                }
            }

            IListCpp designSetList;
            // The design set list is read and changed under the add-in lock, so no other command
            // sees a table whose rows are half updated.
            lock (Addin.Locker)
            {
                designSetList = (IListCpp)parametricTableDataObject.InitialObject;
                if (designSetList == null)
                    throw new InvalidOperationException("null design set list");

                // A null or empty RowIndices both mean the whole table, so passing an empty list
                // does not leave the table unchanged.
                if (RowIndices != null && RowIndices.Any())
                {
                    int dimRow = parametricTableDataObject.DimRow;
                    foreach (var rowIndex in RowIndices)
                    {
                        // Both bounds are checked here, so an index outside the table never
                        // reaches the list indexer.
                        if (rowIndex < 0 || rowIndex >= dimRow)
                            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("Index {0} is out of range (dimRow={1}).", rowIndex, dimRow));

                        var designSet = designSetList[rowIndex] as Utils.IDesignSet;

                        if (designSet != null)
                        {
                            designSet.OutputValuesEditable = Editable;
                        }
                    }
                }
                else
                {
                    // The table-level flag is set only in the whole-table branch, so editing
                    // chosen rows leaves the table's own flag as it was.
                    parametricTableDataObject.OutputValuesEditable = Editable;

                    // Entries that are null are skipped rather than treated as an error, so a
                    // sparse list is allowed.
                    foreach (Utils.IDesignSet designSet in designSetList)
                    {
                        if (designSet != null)
                        {
                            designSet.OutputValuesEditable = Editable;
                        }
                    }
                }
            }

            // Results and status are refreshed after the lock is released, and only once for the
            // whole batch rather than per row.
            Addin.UpdateResultsAndStatus(context, ParametricTable, null, true);
            // The model state is refreshed last, so it reflects flags already written to the
            // design sets.
            model.RefreshState_ProcessUnmanagedDataChanges(context);
        }

        /// <summary>
        /// ParametricTable to change.
        /// </summary>
        [Parameter]
        public DataReference ParametricTable;

        /// <summary>
        /// True to define output values as Editable, or False to mark output values as calculated.
        /// </summary>
        [Parameter]
        public bool Editable;

        /// <summary>
        /// Optional list of row zero-based indices. If this argument is not specified, the command applies to the complete ParametricTable.
        /// </summary>
        [Parameter(IsOptional = true)]
        public IEnumerable<int> RowIndices;
    }
}
