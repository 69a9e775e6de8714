/*
 * Collects the parameter values that identify one chart point, as invariant-culture strings keyed
 * by data reference. Primary values go into two places: an unordered dictionary for lookup, and an
 * ordered one that keeps the order values were added for building text. Predicted values from the
 * four-argument AddValue go only into SecondaryParameterValues. Values with a unit are formatted
 * as a Quantity, unit-less levels as plain text, and a key added again is overwritten. The two
 * OutputSource properties say where the primary and secondary values come from; they default to
 * simulation and response surface.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel;
    using System;
    using Melmedex.Utilities.Collections;
    using System.Globalization;
    using Melviren.ParameterManager.Unmanaged;

    public class ChartPointQualifier
    {
        public ChartPointQualifier()
        {
            ParameterValues = new Dictionary<Melmedex.Core.DataModel.DataReference, string>();
            ParameterValuesOrdered = new OrderedDictionary<Melmedex.Core.DataModel.DataReference, string>();
            SecondaryParameterValues = new Dictionary<Melmedex.Core.DataModel.DataReference, string>();
            this.ValuesOutputSource = OutputSource.Simulation;
            this.SecondaryValuesOutputSource = OutputSource.ResponseSurface;
        }

        public Dictionary<Melmedex.Core.DataModel.DataReference, string> ParameterValues { get; private set; }
        public OrderedDictionary<Melmedex.Core.DataModel.DataReference, string> ParameterValuesOrdered { get; private set; }  //For generating ordered string.
        public Dictionary<Melmedex.Core.DataModel.DataReference, string> SecondaryParameterValues { get; private set; }
        public string Text { get; set; }
        public OutputSource ValuesOutputSource { get; set; }
        public OutputSource SecondaryValuesOutputSource { get; set; }

        public void AddValue(Melmedex.Core.DataModel.DataReference parameter, object val, string unit)
        {
            if (parameter == null || val == null)
            {
                return;
            }

            AddPrimaryValue(parameter, val, unit);
        }

        /// <summary>
        /// A value without unit (the level of a discrete parameter), stored as its invariant text;
        /// a null parameter or level is skipped.
        /// </summary>
        public void AddValue(Melmedex.Core.DataModel.DataReference parameter, object level)
        {
            if (parameter == null || level == null)
            {
                return;
            }

            string text = Convert.ToString(level, CultureInfo.InvariantCulture);
            ParameterValues[parameter] = text;
            ParameterValuesOrdered[parameter] = text;
        }

        /// <summary>
        /// The observed value becomes the primary entry and the predicted value the secondary one.
        /// If either is null, nothing is stored for the parameter.
        /// </summary>
        public void AddValue(Melmedex.Core.DataModel.DataReference parameter, object observedVal, object predictedVal, string unit)
        {
            if (parameter == null || predictedVal == null || observedVal == null)
            {
                return;
            }

            AddPrimaryValue(parameter, observedVal, unit);
            AddSecondaryValue(parameter, predictedVal, unit);
        }

        /// <summary>
        /// Adds the initial value of each input in modelContainer that binds to an
        /// InputParameterDataObject and is disabled. Inputs that are enabled or do not bind are
        /// skipped.
        /// </summary>
        public void SetDisabledInputParameterValuesNoLock(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelContainer)
        {
            foreach (var dataReference in Melmedex.DesignXplorer.Commands.Addin.GetInputsFromContainerNoLock(context, modelContainer))
            {
                // first disabled input parameters
                var param = context.Project.Bind<InputParameterDataObject>(dataReference);
                if (param == null || param.Enabled)
                {
                    continue;
                }

                object val;
                // Only the read of the initial value from the adapted object happens under
                // Addin.Locker; the binding above runs outside it.
                lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
                {
                    val = UnmanagedParameterHelper.GetParameterInitialValue(param.AdaptedObject);
                }

                AddValue(dataReference, val, param.DataUnits);
            }
        }

        private void AddPrimaryValue(Melmedex.Core.DataModel.DataReference parameter, object val, string unit)
        {
            double value = Convert.ToDouble(val, CultureInfo.InvariantCulture);
            var quantity = new Quantity(value, unit);
            // The same string goes into both dictionaries, so ordered and unordered lookups agree.
            string valStr = quantity.ToString(CultureInfo.InvariantCulture);
            ParameterValues[parameter] = valStr;
            ParameterValuesOrdered[parameter] = valStr;
        }

        private void AddSecondaryValue(Melmedex.Core.DataModel.DataReference parameter, object val, string unit)
        {
            double value = Convert.ToDouble(val, CultureInfo.InvariantCulture);
            var quantity = new Quantity(value, unit);
            SecondaryParameterValues[parameter] = Convert.ToString(quantity, CultureInfo.InvariantCulture);
        }
    }
}
