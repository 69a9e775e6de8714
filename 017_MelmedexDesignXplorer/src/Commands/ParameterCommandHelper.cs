namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using System.Collections.Generic;
    using System.Globalization;
    using System;

    /// <summary>
    /// Helper methods for managing parameters.
    /// </summary>
    public static class ParameterCommandHelper
    {
        /// <summary>
        /// Expand the range of the specified input parameter with the specified value.
        /// <paramref name="propertyName"/> must be either LowerBound or UpperBound, and the input
        /// parameter must use NonDiscrete parameter values.
        /// </summary>
        /// <param name="context">A <see cref="IFullContext" />.</param>
        /// <param name="parameter">A <see cref="DataReference" /> to an input parameter data-model object.</param>
        /// <param name="propertyName">The name of the property that is being modified, either LowerBound or UpperBound.</param>
        /// <param name="propertyValue">A double value.</param>
        public static void ExpandInputParameterRange(IFullContext context, DataReference parameter, string propertyName, object propertyValue)
        {
            // Any null reference or an empty property name is rejected before the parameter is
            // bound.
            if (context == null || parameter == null || string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException();
            }

            if (parameter.Type != "InputParameter")
            {
                throw new ArgumentException("Wrong type for the argument : input parameter expected.", "parameter");
            }

            InputParameterDataObject paramObj = context.Project.Bind<InputParameterDataObject>(parameter);
            // Bounds are written only for NonDiscrete parameters; a bound request on any other
            // nature, or any unrecognised property name, silently does nothing.
            if ((propertyName == "LowerBound") || (propertyName == "UpperBound"))
            {
                if (paramObj.Nature == InputParameterDataObject.enumParameterNature.eNatureContinuous)
                {
                    using (context.ContainerWriteLock(parameter.Container))
                    {
                        context.Project.SetProperty(parameter, propertyName, propertyValue);
                    }
                }
            }
            else if ((propertyName == "NewLevel") && paramObj.IsDiscrete)
            {
                // Levels are compared as invariant-culture strings, so the new value must format
                // exactly like an existing level to be seen as a duplicate.
                HashSet<string> prevLevelStrings = new HashSet<string>(paramObj.GetLevelsAsString(CultureInfo.InvariantCulture));
                string @newLevel = Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
                if (!prevLevelStrings.Contains(@newLevel))
                {
                    // -1 is passed through unchanged to the level-creation command.
                    CreateDiscreteLevelCommand.InvokeAndWait((IProtectedContext)context, parameter, @newLevel, -1, null);
                }
            }
        }
    }
}
