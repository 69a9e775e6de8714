/*
 * Sets discrete input parameter values on a goodness-of-fit object as an undoable command. Execute
 * checks its arguments, then under a read lock records the object's up-to-date flag and current
 * discrete expressions before passing the requested values to ApplyChange. ApplyChange binds the
 * object again and, for each key that binds to a discrete input parameter, writes a converted
 * number or the raw text. It then updates the object once and publishes a tree-changed event. Redo
 * reapplies the requested values and Undo reapplies the snapshot, so Undo relies on Execute having
 * filled it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// class for the setting of parameters for a evaluation
    /// </summary>
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None, Namespace = "Parameters",
          CommandDocumentation = @"<summary>
 Sets the Expression of several discrete input parameters in a GoodnessOfFit and updates the associated output parameter values.
 The chart depending on the GoodnessOfFit is updated as well.
 </summary>
 <example>
 <para>
 The following example shows how to set the expression for several discrete input parameters in an existing GoodnessOfFit. 
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Response Surface"")
     model = container.GetModel()
     gof = model.GetGoodnessOfFit(Name=""Goodness Of Fit 1"")
     inputParameter1 = model.GetParameter(Name=""P1"")
     inputParameter2 = model.GetParameter(Name=""P2"")
     gof.SetDiscreteParameters(Expressions={inputParameter1: ""2"", inputParameter2: ""15""})
 </code>
 </example>",
          ArgumentDocumentations = new[] {    "DataReference of the GoodnessOfFit.", 
                                               "Dictionary of the discrete input parameters and their assigned expressions."
                                            },
          RibbonDocumentations = @"<command>
                    <name>SetDiscreteParameters</name>
                    <menu>Parameters</menu>
                    <text>Set discrete parameters</text>
                    <qtipTitle>Set discrete parameters</qtipTitle>
                    <qtip>Set Expression of discrete parameters</qtip>
                    <exposure>none</exposure>
                </command>")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "ResponsePoint", "SetDiscreteParameters")]  
    public class SetParametersInGoodnessOfFitCommand : ICommand, IUndoRedo
    {
        /// <summary>
        /// GoodnessOfFit object
        /// </summary>
        [Parameter]
        public DataReference GoodnessOfFit;

        /// <summary>
        /// Pair containing the input parameters and their assigned expresssions
        /// </summary>
        [Parameter]
        public Dictionary<DataReference, string> Expressions;

        /// <summary>
        /// storing the expressions before updating
        /// </summary>
        private readonly Dictionary<DataReference, string> _oldExpressions = new Dictionary<DataReference, string>();

        // Up-to-date flag read in Execute before any change; Undo passes it to ApplyChange along
        // with the old expressions.
        private bool _wasUpToDate;

        /// <summary>
        /// Executes the Command 
        /// </summary>
        /// <param name="context">Context object</param>
        public void Execute(IFullContext context)
        {
            // A missing target is an error, whereas a null or empty set of expressions below
            // simply returns without taking a snapshot.
            if (GoodnessOfFit == null)
            {
                throw new ArgumentNullException("ResponsePoint");
            }

            if (Expressions == null || Expressions.Count == 0)
            {
                return;
            }

            GoodnessOfFitDataObject gof;
            // The read lock covers only reading the current state; the writes in ApplyChange
            // happen after it is released.
            using (context.ContainerReadLock(GoodnessOfFit.Container))
            {
                gof = context.Project.TryBind<GoodnessOfFitDataObject>(GoodnessOfFit);
                // If the reference no longer binds, nothing is recorded and nothing is changed.
                if (gof == null)
                {
                    return;
                }
                // The cast requires the property to hold a boolean value.
                _wasUpToDate = (bool) gof.GetProperty("IsUpToDate");

                // Clearing first means a repeated Execute on the same instance does not throw on
                // duplicate keys in Add.
                _oldExpressions.Clear();

                foreach (var expression in gof.DiscreteExpressions)
                {
                    // Stored values may be numbers or text; invariant formatting keeps a decimal
                    // point regardless of the current culture, so 2.5 is saved as "2.5".
                    string exp = Convert.ToString(expression.Value, CultureInfo.InvariantCulture);
                    _oldExpressions.Add(expression.Key, exp);
                }
            }
            // The new values are applied only after the snapshot is complete, so the snapshot
            // holds the pre-change state.
            ApplyChange(context, false, Expressions);
        }

        private void ApplyChange(IFullContext context, bool isUpToDate, Dictionary<DataReference, string> expressions)
        {
            // Binds afresh on every call because Undo and Redo run later, without the object found
            // in Execute.
            GoodnessOfFitDataObject gof = context.Project.TryBind<GoodnessOfFitDataObject>(GoodnessOfFit);
            if (gof != null)
            {
                foreach (var expression in expressions)
                {
                    // Keys that do not bind, or that bind to non-discrete parameters, are skipped
                    // without error.
                    InputParameterDataObject para = context.Project.TryBind<InputParameterDataObject>(expression.Key);

                    if (para != null && para.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        Melmedex.Core.Units.Quantity result;
                        // Checks if the expression is a valid units quantity
                        if (Melmedex.Core.Units.Quantity.TryParse(expression.Value, out result) && result != null)
                        {
                            // Converts to DataUnits
                            double resultValue;

                            // A unitless quantity is stored as its plain number, so "15" becomes
                            // 15.0.
                            if (string.IsNullOrEmpty(result.Unit)) {
                                resultValue = result.Value;
                            }
                            else {
                                // A quantity with a unit is converted from that unit into the
                                // parameter's DataUnits for its quantity type.
                                resultValue = Melmedex.Core.Units.UnitsManager.ConvertUnit(
                                    result.Value, result.Unit, para.DataUnits, para.QuantityName);
                            }
                            
                            gof.DiscreteExpressions[expression.Key] = resultValue;
                        }
                        else
                        {
                            // Text that does not parse as a quantity is stored unchanged, so
                            // DiscreteExpressions can hold both numbers and strings.
                            gof.DiscreteExpressions[expression.Key] = expression.Value;
                        }
                    }
                }
                // Update runs once after all writes, so it sees every new value together.
                gof.Update(context);

                // Published after Update so listeners see the recomputed object; PublishAndWait
                // returns only once the event is handled.
                context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("SetParametersInGoodnessOfFit"));
            }
        }

        /// <summary>
        /// This method is invoked when Redo button is clicked after the success of Undo button
        /// </summary>
        /// <param name="context">Context object</param>
        public void Redo(IFullContext context)
        {
            // Redo uses the original requested values, which go through the same parsing and
            // conversion again.
            ApplyChange(context, false, Expressions);
        }

        /// <summary>
        /// This method is invoked when Undo button is clicked
        /// </summary>
        /// <param name="context">Context object</param>
        public void Undo(IFullContext context)
        {
            // Snapshot strings are parsed like new input, so a saved "2" is written back as the
            // number 2.0.
            ApplyChange(context, _wasUpToDate, _oldExpressions);
        }
    }
}
