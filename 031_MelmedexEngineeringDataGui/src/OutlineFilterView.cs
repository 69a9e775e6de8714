/*
 * Presents the workspace's ContainersTableModel as a table and ties its visibility to the
 * engineering-data sources display. Showing the view while engineering data is being edited binds
 * it to that model and pushes an UPDATE so the rows refresh, and hiding it hides the sources. Its
 * visibility is saved in the context dictionary under "ViewSource", and on restore a true value
 * shows the sources again. At shutdown it disposes the workspace-level instances of eight table
 * and detail models before the base shutdown runs.
 */
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.GUI.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melmedex.EngineeringData.Gui
{
    [RegisterView(ViewName, ViewCategory.PROPERTY, true, false,
        RestoreVisibilityFromPriorSession = false
    )]
    public class OutlineFilterView : TableView
    {
        public OutlineFilterView(string viewName)
            : base(viewName)
        {
        }
        #region AboutToShutDown

        /// <summary>
        /// Each model is fetched per workspace through Instance and may be null, so every disposal
        /// is guarded. base.AboutToShutDown runs last, after all eight models have been handled.
        /// </summary>
        protected override void AboutToShutDown()
        {
            CoefficientTableModel model = (CoefficientTableModel)CoefficientTableModel.Instance(this.Workspace);
            if (model != null)
            {
                model.Dispose();
            }

            CurveFittingTableModel curveModel = (CurveFittingTableModel)CurveFittingTableModel.Instance(this.Workspace);
            if (curveModel != null)
            {
                curveModel.Dispose();
            }

            LowerMatrixTableModel matrixModel = (LowerMatrixTableModel)LowerMatrixTableModel.Instance(this.Workspace);
            if (matrixModel != null)
            {
                matrixModel.Dispose();
            }

            EDTableModel edModel = (EDTableModel)EDTableModel.Instance(this.Workspace);
            if (edModel != null)
            {
                edModel.Dispose();
            }

            DetailModel detailModel = (DetailModel)DetailModel.Instance(this.Workspace);
            if (detailModel != null)
            {
                detailModel.Dispose();
            }

            OutlineModel outlineModel = (OutlineModel)OutlineModel.Instance(this.Workspace);
            if (outlineModel != null)
            {
                outlineModel.Dispose();
            }

            OptionsTableModel optionsModel = (OptionsTableModel)OptionsTableModel.Instance(this.Workspace);
            if (optionsModel != null)
            {
                optionsModel.Dispose();
            }

            FieldVariableTableModel fVarModel = (FieldVariableTableModel)FieldVariableTableModel.Instance(this.Workspace);
            if (fVarModel != null)
            {
                fVarModel.Dispose();
            }

            base.AboutToShutDown();
        }

        #endregion

        #region TableView Members
        public const string ViewName = "Resource Filter";

        protected override string DefaultTabText
        {
            get
            {
                return Locale.OutlineFilter;
            }
        }

        /// <summary>
        /// Any model other than a ContainersTableModel returns here, so the base class never hooks
        /// it and the table only follows container data.
        /// </summary>
        protected override void HookViewModel(ViewModel model)
        {
            if (!(model is ContainersTableModel))
                return;

            base.HookViewModel(model);
        }

        public override void UnhookViewModel(ViewModel model)
        {
            base.UnhookViewModel(model);
        }

        protected override void OnVisibilityChange(bool visible)
        {
            base.OnVisibilityChange(visible);
            // Hiding returns early, so the rebinding below only happens when the view becomes
            // visible.
            if (!visible)
            {
                EngDataSourcesButton.HideEngDataSources(this.Workspace);
                return;
            }
            if (visible && EditEngineeringData.IsEditingED(this.Workspace))
            {
                // The model is rebound and then sent an UPDATE so the table redraws from current
                // container data. If engineering data is not being edited, the existing model is
                // left in place.
                this.TableModel = ContainersTableModel.Instance(this.Workspace);
                ContainersTableModel.Instance(this.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
            }

        }

        protected override void SaveForContext(IDictionary<string, object> data)
        {
            base.SaveForContext(data);
            // The bool is stored directly. RestoreContext reads it back through ToString and
            // bool.Parse, so a value stored as its string form is read the same way.
            data["ViewSource"] = this.Visible;
        }

        protected override void RestoreContext(IDictionary<string, object> data)
        {
            base.RestoreContext(data);
            // A missing key leaves the sources hidden, and only a stored true shows them.
            if (data.ContainsKey("ViewSource") && bool.Parse(data["ViewSource"].ToString()))
            {
                EngDataSourcesButton.ShowEngDataSources(this.Workspace);
            }
        }
        #endregion
    }
}
