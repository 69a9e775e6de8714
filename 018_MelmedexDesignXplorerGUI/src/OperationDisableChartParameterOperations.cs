/*
 * Lets the user disable input or output parameters on a Design Exploration chart from the chart
 * view. DisableChartParameterOperationsHelper reaches the chart behind a ChartView through its
 * ChartViewSynchronizer and ChartController, and records up to two selected parameters. It changes
 * enabled flags with SetChartParametersEnabledCommand and then publishes a DXChartControllerEvent
 * so the chart refreshes. DisableChartParameterBaseOperation creates a new helper on each callback
 * and on each click, and uses ParameterIndex (0 or 1) to choose the selected parameter. Nothing is
 * cached between the callback and the click, so the action methods read the chart's selection
 * again.
 */
namespace Melmedex.DesignXplorer.GUI
{
    using System.Collections.Generic;

    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.Core.Commands;
    using Melmedex.UI.Interfaces;
    using Melmedex.Core.Locale;
    using Melmedex.UI;
    using Melmedex.UI.Views;
    using Melmedex.DesignXplorer.GUI.Synchronizers;

    /// <summary>
    /// Helper class operations disable input/output parameters on chart
    /// </summary>
    internal class DisableChartParameterOperationsHelper
    {
        /// <summary>
        /// Both fields are set only by Initialize. _secondParameter stays null unless a second,
        /// distinct parameter is selected.
        /// </summary>
        private DataReference _firstParameter;
        private DataReference _secondParameter;

        /// <summary>
        /// Set by RetrieveChart, which each action method calls before using it.
        /// </summary>
        private IChartDataModelAccess _chartData;
        /// <summary>
        /// Chart starts null and CanReverseEnableDisable starts false, so the helper reports
        /// nothing available until Initialize finds a chart.
        /// </summary>
        public DisableChartParameterOperationsHelper()
        {
            this.Chart = null;
            this.CanReverseEnableDisable = false;
        }

        /// <summary>
        /// Returns true if the parameter can be disabled
        /// </summary>
        internal bool CanDisableParameter
        {
            get
            {
                // Becomes true once Initialize has recorded at least one selected parameter.
                return _firstParameter != null;
            }
        }

        /// <summary>
        /// Gets the chart
        /// </summary>
        internal BaseChartDataObject Chart { get; private set; }

        /// <summary>
        /// True only after Initialize finds a chart that supports enabling parameters and has at
        /// least one parameter disabled.
        /// </summary>
        internal bool CanReverseEnableDisable { get; private set; }

        /// <summary>
        /// Initializes the helper
        /// </summary>
        /// <param name="view">Invokation view</param>
        /// <param name="context">Query context</param>
        internal void Initialize(View view, IQueryContext context)
        {
            // If no chart is found, or the chart supports neither input nor output enabling, both
            // parameters stay null and CanDisableParameter stays false.
            if (RetrieveChart(view))
            {
                if (this.Chart.SupportEnablingOutput || this.Chart.SupportEnablingInput)
                {
                    this.CanReverseEnableDisable = !this.Chart.AllParametersAreEnabled;
                    // The enumerator is advanced at most twice, so only the first two selected
                    // parameters count.
                    IEnumerator<DataReference> it = this._chartData.GetSelectedParameters(context).GetEnumerator();

                    it.MoveNext();
                    // Whether a parameter was found is decided by the null check on Current, not
                    // by the result of MoveNext.
                    if (it.Current != null)
                    {
                        this._firstParameter = it.Current;
                        it.MoveNext();
                        // A repeated parameter does not count as the second one. Example: a
                        // selection of [A, A] leaves the second null, while [A, B] sets it to B.
                        if (it.Current != null && it.Current != this._firstParameter)
                        {
                            this._secondParameter = it.Current;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells if another enabled parameter of the same type exists
        /// </summary>
        /// <param name="param">A parameter</param>
        /// <returns>True if another parameter of the same type is enabled, false otherwise</returns>
        internal bool CanDisableAllButParameter(DataReference param)
        {
            // Without a chart (Initialize not called, or no chart found) the method returns false.
            if (Chart != null)
            {
                foreach (KeyValuePair<DataReference, bool> current in this.Chart.ParameterIsEnabled)
                {
                    // Only other parameters that are enabled and share param's Type count.
                    // Example: inputs P1 and P2 both enabled gives true for P1; with P2 disabled,
                    // enabled outputs do not make it true.
                    if (current.Key != param && current.Value && current.Key.Type == param.Type)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the selected parameter at index (0 or 1)
        /// </summary>
        /// <param name="index">Index of the selected parameter</param>
        /// <returns>A parameter, null otherwise</returns>
        internal DataReference GetParameter(uint index)
        {
            // Any index other than 0 returns the second parameter; for example, 5 returns
            // _secondParameter.
            return (index == 0) ? this._firstParameter : this._secondParameter;
        }

        /// <summary>
        /// Disables selected parameter at index (0 or 1)
        /// </summary>
        /// <param name="context">GUI context</param>
        /// <param name="index">Parameter index</param>
        internal void DisableParameter(UI.GuiOperationContext context, uint index)
        {
            // Indices above 1 are ignored and nothing is changed.
            if (index > 1)
                return;

            if (this.RetrieveChart(context.View))
            {
                // The selection is read again from the chart at click time instead of using the
                // fields from Initialize. Index 1 advances the enumerator a second time.
                IEnumerator<DataReference> it = this._chartData.GetSelectedParameters(context.CommandContext).GetEnumerator();
                it.MoveNext();

                if (index == 1)
                {
                    it.MoveNext();
                }

                BaseChartDataObject chart = this._chartData as BaseChartDataObject;
                if (chart == null)
                {
                    return;
                }

                // Exactly one parameter is passed, and false marks it as disabled.
                List<DataReference> parameters = new List<DataReference>(1);
                parameters.Add(it.Current);

                SetChartParametersEnabledCommand.InvokeAndWait(context.CommandContext, chart.GetDataReference(), parameters, false);
                // The event is published after the command so the chart redraws with the new
                // state.
                PublishChartControllerEvent(context, chart.GetDataReference());
            }
        }

        /// <summary>
        /// Disables all but the selected parameter at index (0 or 1)
        /// </summary>
        /// <param name="context">GUI context</param>
        /// <param name="index">Paramter index</param>
        internal void DisableAllButParameter(UI.GuiOperationContext context, uint index)
        {
            if (index > 1)
                return;

            if (this.RetrieveChart(context.View))
            {
                IEnumerator<DataReference> it = this._chartData.GetSelectedParameters(context.CommandContext).GetEnumerator();
                it.MoveNext();

                if (index == 1)
                {
                    it.MoveNext();
                }

                // The selection must have a parameter at this index, because its Type is read in
                // the loop below.
                DataReference parameter = it.Current;
                BaseChartDataObject chart = this._chartData as BaseChartDataObject;
                if (chart == null)
                {
                    return;
                }

                DataReference chartRef = chart.GetDataReference();
                List<DataReference> parameters = new List<DataReference>();

                // Example: inputs A and B enabled, input C disabled, output D enabled, with A
                // chosen, collects only B. C is already disabled and D has a different Type.
                foreach (KeyValuePair<DataReference, bool> current in chart.ParameterIsEnabled)
                {
                    if (current.Key != parameter && current.Value && current.Key.Type == parameter.Type)
                    {
                        parameters.Add(current.Key);
                    }
                }
                // The command and the event run even when the list is empty.
                SetChartParametersEnabledCommand.InvokeAndWait(context.CommandContext, chartRef, parameters, false);
                PublishChartControllerEvent(context, chartRef);
            }
        }

        /// <summary>
        /// Swaps the state of every chart parameter. Both lists are taken from one snapshot before
        /// either command runs, so the first command cannot affect the second list. Example: A
        /// enabled and B disabled ends with B enabled and A disabled.
        /// </summary>
        internal void ReverseEnableDisable(UI.GuiOperationContext context)
        {
            if (this.RetrieveChart(context.View))
            {
                BaseChartDataObject chart = this._chartData as BaseChartDataObject;
                if (chart == null)
                {
                    return;
                }

                DataReference chartRef = chart.GetDataReference();

                List<DataReference> disabled = new List<DataReference>();
                List<DataReference> enabled = new List<DataReference>();

                foreach (KeyValuePair<DataReference, bool> current in chart.ParameterIsEnabled)
                {
                    if (current.Value)
                    {
                        enabled.Add(current.Key);
                    }
                    else
                    {
                        disabled.Add(current.Key);
                    }
                }

                // An empty list skips its command, but the refresh event is still published.
                if (disabled.Count > 0)
                {
                    SetChartParametersEnabledCommand.InvokeAndWait(context.CommandContext, chartRef, disabled, true);
                }

                if (enabled.Count > 0)
                {
                    SetChartParametersEnabledCommand.InvokeAndWait(context.CommandContext, chartRef, enabled, false);
                }
                PublishChartControllerEvent(context, chartRef);
            }
        }

        /// <summary>
        /// Retrieves the chart from the view
        /// </summary>
        private bool RetrieveChart(View view)
        {
            // Needs a view and a selected model in that view's workspace.
            if (view == null || Addin.SelectedModel(view.Workspace) == null)
            {
                return false;
            }

            ChartView chartView = view as ChartView;
            if (chartView == null)
            {
                return false;
            }

            if (chartView.Model == null)
            {
                return false;
            }

            // Only a ChartView whose model is a ChartViewSynchronizer can yield a chart; any other
            // model returns false.
            ChartViewSynchronizer synchronizer = chartView.Model as ChartViewSynchronizer;
            if (synchronizer != null)
            {
                ChartController chartController = synchronizer.Controller(CurrentContext.AsCommandContext, 0, 0) as ChartController;
                // The controller must be a ChartController and its ChartDataModelAccess must be
                // non-null.
                if (chartController == null)
                {
                    return false;
                }

                this._chartData = chartController.ChartDataModelAccess;
                if (this._chartData == null)
                {
                    return false;
                }

                // Chart and _chartData refer to the same object. When the data access is not a
                // BaseChartDataObject, the method returns false even though _chartData has already
                // been set.
                this.Chart = this._chartData as BaseChartDataObject;

                return (this.Chart != null);
            }

            return false;
        }

        /// <summary>
        /// Publishes the event to refresh/update the state of the chart
        /// </summary>
        private static void PublishChartControllerEvent(UI.GuiOperationContext context, DataReference baseChartRef)
        {
            //Publish an event
            context.EventManager.PublishAndWait(new DXChartControllerEvent(baseChartRef, null, null, "DisableChartParameterOperation"));
        }
    }

    /// <summary>
    /// Gui operation implementation to disable a parameter on a chart
    /// </summary>
    public class DisableChartParameterBaseOperation : UI.GuiOperation
    {
        /// <summary>
        /// Chooses which selected parameter the operation acts on: 0 for the first, 1 for the
        /// second. Unless a derived class sets it, it stays 0.
        /// </summary>
        protected uint ParameterIndex { get; set; }

        /// <summary>Method called when the button is clicked</summary>
        /// <param name="context">Gui context</param>
        public override void Invoke(UI.GuiOperationContext context)
        {
            // Initialize is not called here; DisableParameter looks up the chart and the selection
            // on its own.
            DisableChartParameterOperationsHelper helper = new DisableChartParameterOperationsHelper();
            helper.DisableParameter(context, this.ParameterIndex);
        }

        /// <summary>Method called to initialize the connection with the operation</summary>
        /// <param name="context">Gui context</param>
        public override void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // The entry stays hidden unless a selected parameter exists at ParameterIndex.
            DisableChartParameterOperationsHelper helper = new DisableChartParameterOperationsHelper();
            helper.Initialize(context.View, context.QueryContext);

            if (helper.CanDisableParameter)
            {
                DataReference parameterRef = helper.GetParameter(this.ParameterIndex);
                if (parameterRef != null)
                {
                    context.Visible = true;
                    // Example: a selected parameter named P1 produces the label "Disable P1".
                    context.Text = Message.Format("Disable {0}", parameterRef.Name);
                }
            }
        }
    }    
}
