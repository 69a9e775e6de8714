/*
 * Replaces the expressions of input parameters on a response point as an undoable command, then
 * re-evaluates the point and refreshes the tree view. Execute first records the point's current
 * expressions and up-to-date flag under a read lock, then passes the new expressions to
 * ApplyChange. Redo passes the same new expressions again, and Undo passes the recorded ones.
 * ApplyChange converts and checks every entry before it changes anything, so a rejected value
 * leaves the point as it was.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;
using System.Globalization;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sets the Expression of several input parameters in a ResponsePoint and updates the associated output parameter values.
    /// If there are chart entities depending on the ResponsePoint, they are updated as well.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to set the expression for several input parameters in an existing ResponsePoint. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     rp = model.GetResponsePoint(Name="Response Point 1")
    ///     inputParameter1 = model.GetParameter(Name="P1")
    ///     inputParameter2 = model.GetParameter(Name="P2")
    ///     rp.SetParameters(Expressions={inputParameter1: "2.01", inputParameter2: "15.5 [m]"})
    /// </code>
    /// </example>
    [CommandAttribute("SetParametersInResponsePoint", Exposure = ExposureLevel.Isolated, Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "SetParameters")]
    public class SetParametersInResponsePointCommand : ICommand, IUndoRedo
    {
        /// <summary> DataReference of the ResponsePoint.</summary>
        [ParameterAttribute]
        public DataReference ResponsePoint = null;

        /// <summary> Dictionary of the input parameters and their assigned expressions.</summary>
        [ParameterAttribute]
        public Dictionary<DataReference, string> Expressions;

        public void Execute(IFullContext context)
        {
            // A missing reference is an error, but a null or empty Expressions map returns before
            // anything is recorded for Undo.
            if (ResponsePoint == null)
                throw new ArgumentNullException("ResponsePoint");

            if (Expressions == null || Expressions.Count == 0)
                return;

            // The read lock covers only binding and recording; ApplyChange runs after the lock is
            // released.
            using (context.ContainerReadLock(ResponsePoint.Container))
            {
                var responsePoint = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);

                if (responsePoint == null)
                    return;

                _wasUpToDate = responsePoint.GetProperty<bool>("IsUpToDate");

                // Cleared so that a repeated Execute on the same instance keeps only the latest
                // state for Undo.
                _oldExpressions.Clear();

                foreach (var rec in responsePoint.Expressions)
                {
                    // Stored values become invariant-culture text so that Undo can send them back
                    // through the same parsing path as user input.
                    var expression = Convert.ToString(rec.Value, CultureInfo.InvariantCulture);
                    // Continuous values are stored in data units, so the unit is kept with the text.
                    var parameter = context.Project.TryBind<InputParameterDataObject>(rec.Key);
                    // For example, a stored 0.5 on a parameter whose data unit is m is recorded as
                    // "0.5 [m]", which ApplyChange later converts from m to m unchanged. Discrete
                    // parameters and parameters without data units keep the bare text.
                    if (parameter != null && !parameter.IsDiscrete && !string.IsNullOrEmpty(parameter.DataUnits))
                        expression += " [" + parameter.DataUnits + "]";
                    _oldExpressions.Add(rec.Key, expression);
                }
            }

            ApplyChange(context, false, Expressions);
        }

        private void ApplyChange(IFullContext context, bool isUpToDate, Dictionary<DataReference, string> expressions)
        {
            var responsePoint = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);

            if (responsePoint == null)
                return;

            // Writes are queued rather than done at once, so a failed conversion or
            // manufacturable-value check throws before any parameter of the point changes.
            var pending = new List<Action>();

            foreach (var rec in expressions)
            {
                InputParameterDataObject inputParameter =
                    context.Project.TryBind<InputParameterDataObject>(rec.Key);

                // Parameters that do not bind or are disabled are skipped without error.
                if (inputParameter != null && inputParameter.Enabled)
                {
                    object value;
                    if (inputParameter.IsDiscrete)
                    {
                        // A discrete value must parse as an integer, so text such as "2.5" throws
                        // here, before any write. The original text is stored as the expression,
                        // and the integer goes to the adapted object.
                        value = Convert.ToInt32(rec.Value);

                        pending.Add(() => responsePoint.Expressions[rec.Key] = rec.Value);
                    }
                    else
                    {
                        Quantity q;
                        double doubleValue = 0;
                        // A parsed quantity with no unit, such as "2.01", is converted as a user
                        // value. One with a unit, such as "15.5 [m]", is converted from that unit
                        // to the parameter's data units. Text that does not parse is converted
                        // from the raw string.
                        if (Quantity.TryParse(
                            Convert.ToString(rec.Value, CultureInfo.InvariantCulture),
                            out q) && q != null)
                        {
                            doubleValue = string.IsNullOrEmpty(q.Unit) ?
                                Addin.ConvertUserValueToDataValue(
                                    context, rec.Key, q.Value) :
                                UnitsManager.ConvertUnit(
                                    q.Value, q.Unit,
                                    inputParameter.DataUnits,
                                    inputParameter.QuantityName);
                        }
                        else
                            doubleValue = Addin.ConvertUserValueToDataValue(
                                context, rec.Key, rec.Value);

                        if (inputParameter.UseManufacturableValues)
                        {
                            double mv_value;
                            int mv_index;
                            // When manufacturable values are in use, the converted data value must
                            // match one of them; a single mismatch cancels the whole set.
                            if (!inputParameter.ValueMatchesManufacturableValue(doubleValue,
                                                            string.Empty, out mv_value, out mv_index))
                            {
                                throw new ArgumentException(
                                    Message.Format("At least one value does not match an existing manufacturable value. The parameter values are not set."),
                                    "expressions");
                            }
                        }

                        value = doubleValue;

                        // Continuous parameters store the converted numeric data value, not the
                        // text the caller supplied.
                        pending.Add(() => responsePoint.Expressions[rec.Key] = doubleValue);
                    }

                    // The same value is also pushed to the adapted response point, keyed by the
                    // parameter's ID.
                    pending.Add(() => responsePoint.AdaptedObject.SetParameterValue(inputParameter.AdaptedObject.ID, value));
                }
            }

            foreach (var apply in pending)
                apply();

            // The point is re-evaluated once, after all queued writes. The event is then published
            // and waited on so the tree shows the new values.
            responsePoint.Update(context);

            //Notify the tree that the view must be updated
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("SetParametersInResponsePoint"));
        }

        /// <summary>
        /// Redo reuses the recorded state from Execute and records nothing new.
        /// </summary>
        public void Redo(IFullContext context)
        {
            ApplyChange(context, false, Expressions);
        }

        public void Undo(IFullContext context)
        {
            ApplyChange(context, _wasUpToDate, _oldExpressions);
        }

        /// <summary>
        /// Holds text expressions, with data units for continuous parameters, captured by the last
        /// Execute that bound the point.
        /// </summary>
        readonly Dictionary<DataReference, string> _oldExpressions =
            new Dictionary<DataReference, string>();
        bool _wasUpToDate;
    }
}
