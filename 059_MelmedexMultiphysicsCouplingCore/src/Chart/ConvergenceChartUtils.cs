namespace Melmedex.MultiphysicsCoupling.Core.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.Utilities;

    /// <summary>
    /// Defines a convergence chart section
    /// </summary>
    public static class ConvergenceChartUtils
    {
        /// <summary>
        /// Adds data object to database for the convergence chart entity.
        /// </summary>
        /// <param name="name">Entity name</param>
        /// <param name="container">Data object container</param>
        /// <returns>Convergence chart entity</returns>
        public static Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ConvergenceChartEntity AddConvergenceChart(string name,
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
        {
            var chartEntity = new Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ConvergenceChartEntity(name, container);
            // DisplayText is set from the validated name, not the raw name, so the chart shows
            // whatever ValidateDisplayName returns.
            chartEntity.DisplayText = chartEntity.ValidateDisplayName(chartEntity.Name, true);
            return chartEntity;
        }

        /// <summary>
        /// Static helper method to build unique names.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="container">Container</param>
        /// <param name="prefix">Prefix</param>
        /// <returns>Unique name</returns>
        public static string BuildUniqueDisplayName(IExecutionContext context, DataContainerReference container, string prefix)
        {
            var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(container, SCConstants.MagicKey);

            var chartEntities = dataObjectContainer.GetDataObjectsByType<ConvergenceChartEntity>();
            List<string> displayNames = new List<string>();
            foreach (ConvergenceChartEntity chartEntity in chartEntities)
            {
                displayNames.Add(chartEntity.DisplayText);
            }

            // The prefix is returned unchanged unless a chart already has exactly that display
            // text; only then is a numbered suffix worked out.
            if (displayNames.IndexOf(prefix) != -1)
            {
                // The prefix is matched literally, and the match must cover the whole name.
                string strPattern = "^" + Regex.Escape(prefix) + "\\s*(?<index>\\d+)\\s*$";
                var regexpObj = new Regex(strPattern);
                List<int> usedIndex = new List<int>();
                foreach (string name in displayNames)
                {
                    Match matchObj = regexpObj.Match(name);
                    if (matchObj.Success == true)
                    {
                        // Digits are parsed with the invariant culture; a run of digits too long
                        // for an int makes int.Parse throw.
                        usedIndex.Add(int.Parse(matchObj.Groups["index"].Value, CultureInfo.InvariantCulture));
                    }
                }

                usedIndex.Sort();

                // Takes the largest used number, not the first free one. With no numbered names it
                // starts from 1, so the first duplicate becomes "prefix 2"; with "Chart 3" present
                // the result is "Chart 4".
                int lastIndex = usedIndex.Count == 0 ? 1 : usedIndex[usedIndex.Count - 1];
                return prefix + " " + (++lastIndex);
            }
            else
            {
                return prefix;
            }
        }
    }
}
