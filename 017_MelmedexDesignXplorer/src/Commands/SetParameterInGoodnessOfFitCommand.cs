using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using System;
using System.Globalization;
using System.Linq;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// <para>Command: SetParameterInGoodnessOfFit</para>
    /// <para>Set the Expression of a discrete input parameter in a GoodnessOfFit and updates the associated output parameter values.</para>
    /// <para>The chart entities depending on the GoodnessOfFit are updated as well.</para>
    /// </summary>
    /// <example>
    /// <para>The following example shows how to set the expression for one discrete parameter in an existing GoodnessOfFit. </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     gof = model.GetGoodnessOfFit(Name="Goodness Of Fit")
    ///     inputParameter1 = model.GetParameter(Name="P1")
    ///     gof.SetDiscreteParameter(DiscreteParameter=inputParameter1, Expression="15")
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "GoodnessOfFit", "SetDiscreteParameter")]
    [CommandAttribute("SetParameterInGoodnessOfFit", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None)]
    public partial class SetParameterInGoodnessOfFitCommand : ICommand
    {
        /// <param name="GoodnessOfFit">DataReference of the GoodnessOfFit.</param>
        [Parameter]
        public DataReference GoodnessOfFit;

        /// <param name="DiscreteParameter">DataReference of the Discrete Input parameter.</param>
        [Parameter]
        public DataReference DiscreteParameter;

        /// <param name="Expression">Assigned Expression (discrete value).</param>
        [Parameter]
        public string Expression;

        /// <summary>
        /// Remember the expression before changing parameter value
        /// </summary>
        private object _oldExpression;

        /// <summary>
        /// Remember IsUpToDate before changing parameter value
        /// </summary>
        private bool _wasUpToDate;

        public void Execute(IFullContext context)
        {
            // Items in Container which are of interest for the command
            if (GoodnessOfFit == null)
                throw new ArgumentNullException("GoodnessOfFit");

            // An empty expression leaves the fit untouched, and no old value or up-to-date state
            // is captured.
            if (string.IsNullOrEmpty(Expression))
                return;

            GoodnessOfFitDataObject gof;
            using (context.ContainerReadLock(GoodnessOfFit.Container))
            {
                gof = context.Project.TryBind<GoodnessOfFitDataObject>(GoodnessOfFit);
                if (gof == null)
                    return;
                // Old state is read under the container read lock so it matches what the change
                // replaces; Undo relies on these two fields.
                _wasUpToDate = (bool)((PropertyObject)gof).GetProperty("IsUpToDate");
                _oldExpression = gof.DiscreteExpressions[DiscreteParameter];
            }

            // Apply the change.
            ApplyChange(context, isUpToDate: false, expression: Expression);
        }

        /// <summary>
        /// Undo and Redo both reapply a whole value through this path instead of reversing a stored
        /// change.
        /// </summary>
        private void ApplyChange(IFullContext context, bool isUpToDate, object expression)
        {
            GoodnessOfFitDataObject gof = context.Project.TryBind<GoodnessOfFitDataObject>(GoodnessOfFit);
            if (gof == null)
                return;

            InputParameterDataObject dParameter = context.Project.TryBind<InputParameterDataObject>(DiscreteParameter);
            // Only discrete input parameters are accepted; for any other nature, or an unbound
            // reference, the command quietly does nothing and Undo has nothing to restore.
            if (dParameter == null || dParameter.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                return;

            // Userinput unit could be different from quantity display unit
            Quantity expr;
            // The value goes through invariant-culture text so Undo can pass back the stored old
            // value, which may not be a string; a decimal point parses the same under any user
            // culture.
            if (Quantity.TryParse(Convert.ToString(expression, CultureInfo.InvariantCulture), out expr) && expr != null)
            {
                double value;
                // A bare number is taken as already in the parameter's data units; only a value
                // written with its own unit is converted, so "15 [mm]" and "15" can store
                // different numbers.
                if (string.IsNullOrEmpty(expr.Unit))
                    value = expr.Value;
                else
                    value = UnitsManager.ConvertUnit(expr.Value, expr.Unit, dParameter.DataUnits, dParameter.QuantityName);

                gof.DiscreteExpressions[DiscreteParameter] =  value;
            }
            else
            {
                // Text that does not parse as a quantity falls back to the add-in's own
                // conversion, so non-numeric discrete levels can still be assigned.
                gof.DiscreteExpressions[DiscreteParameter] = Addin.ConvertUserValueToDataValue(context, DiscreteParameter, expression);
            }

            // Outputs are recomputed before the tree event is published, so listeners and charts
            // see the new values.
            gof.Update(context);
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("SetParametersInGoodnessOfFit"));
        }

        public void Redo(IFullContext context)
        {
            ApplyChange(context, isUpToDate: false, expression: Expression);
        }

        public void Undo(IFullContext context)
        {
            ApplyChange(context, isUpToDate: _wasUpToDate, expression: _oldExpression);
        }
    }
}
