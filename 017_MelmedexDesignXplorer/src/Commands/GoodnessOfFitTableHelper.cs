/*
 * Builds a goodness-of-fit table as nested lists of pairs. GetTableRowsList picks the result
 * tables to show (learning, verification and cross-validation points) and the enabled outputs,
 * writes a header row, then calls PopulateMetricGroup once per metric index. PopulateMetricGroup
 * adds one row per table that carries the metric. It reads each value through GetIdxMetricRow, so
 * tables with fewer metric rows map onto the seven-label layout, and pairs the value with a rating
 * index. The static _showMetric array is shared state: GetTableRowsList rewrites it from the
 * advanced-options preference on every call, and PopulateMetricGroup reads it.
 */
namespace Melmedex.DesignXplorer.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Locale;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class GoodnessOfFitTableHelper
    {
        /// <summary>
        /// One flag per entry of _strMetricGroup, at the same indices. The initial values equal the
        /// subset GetTableRowsList writes when advanced options are off.
        /// </summary>
        private static bool[] _showMetric = { true, false, false, true, false, true, true };
        /// <summary>
        /// Row labels in the order of a seven-row metric table; this count of 7 is what
        /// isSupportedMetric and GetIdxMetricRow compare DimRow against.
        /// </summary>
        private static readonly string[] _strMetricGroup = new string[]
        {
            Message.Format("Coefficient of Determination (Best Value = 1)"),
            Message.Format("Adjusted Coeff of Determination (Best Value = 1)"),
            Message.Format("Maximum Relative Residual (Best Value = 0%)"),
            Message.Format("Root Mean Square Error (Best Value = 0)"),
            Message.Format("Relative Root Mean Square Error (Best Value = 0%)"),
            Message.Format("Relative Maximum Absolute Error (Best Value = 0%)"),
            Message.Format("Relative Average Absolute Error (Best Value = 0%)")
        };

        /// <summary>
        /// These indices select from both _showMetric and _strMetricGroup. In PopulateMetricGroup,
        /// COD and adjusted COD share one rating function and RMSE gets no rating.
        /// </summary>
        private const int _iCODMetricIdx = 0;
        private const int _iAdjCODMetricIdx = 1;
        private const int _iRMSEMetricIdx = 3;

        /// <summary>
        /// Returns the header row followed by data rows. It returns an empty list when no table
        /// qualifies, and null when tables exist but no data row was produced, for example when no
        /// output is enabled.
        /// </summary>
        public static List<object> GetTableRowsList(IQueryContext context, GoodnessOfFitDataObject gofObj, bool doubleAsString)
        {
            List<object> rows = new List<object>();
            PredictedvsObservedScatterChartDataObject scatterObj = context.Project.TryBind<PredictedvsObservedScatterChartDataObject>(gofObj.ScatterChart);
            List<Pair<ParametricTableDataObject, string>> tables = new List<Pair<ParametricTableDataObject, string>>();
            // Learning and verification tables are added only when the scatter chart binds and
            // shows that point set; each table must also bind and have at least one row and one
            // column.
            if (gofObj.GOFTable != null && gofObj.GOFTable.IsAlive && scatterObj != null && scatterObj.ShowLearningPoints)
            {
                ParametricTableDataObject tableObj = context.Project.TryBind<ParametricTableDataObject>(gofObj.GOFTable);
                if (tableObj != null && tableObj.DimCol > 0 && tableObj.DimRow > 0)
                {
                    tables.Add(new Pair<ParametricTableDataObject, string>(tableObj, Message.Format("Learning Points")));
                }
            }

            if (gofObj.VPGOFTable != null && gofObj.VPGOFTable.IsAlive && scatterObj != null && scatterObj.ShowVerificationPoints)
            {
                ParametricTableDataObject tableObj = context.Project.TryBind<ParametricTableDataObject>(gofObj.VPGOFTable);
                if (tableObj != null && tableObj.DimCol > 0 && tableObj.DimRow > 0)
                {
                    tables.Add(new Pair<ParametricTableDataObject, string>(tableObj, Message.Format("Verification Points")));
                }
            }

            // Cross-validation does not depend on the scatter chart, so it can be the only table
            // even when scatterObj is null.
            if (gofObj.CVGOFTable != null && gofObj.CVGOFTable.IsAlive)
            {
                ParametricTableDataObject tableObj = context.Project.TryBind<ParametricTableDataObject>(gofObj.CVGOFTable);
                if (tableObj != null && tableObj.DimCol > 0 && tableObj.DimRow > 0)
                {
                    tables.Add(new Pair<ParametricTableDataObject, string>(tableObj, Message.Format("Cross-Validation on Learning Points")));
                }
            }

            int dimTable = tables.Count();
            // No qualifying table: the empty list is returned, not null, and _showMetric is left
            // as it was.
            if (0 == (dimTable))
            {
                return rows;
            }

            // With advanced options on, all seven metrics are shown; with them off, only indices
            // 0, 3, 5 and 6 are shown.
            bool showAllMetrics = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");
            if (showAllMetrics)
            {
                for (int iMetric = 0; iMetric < _showMetric.Count(); iMetric++)
                {
                    _showMetric[iMetric] = true;
                }
            }
            else
            {
                // only show some metrics if the Advanced is off
                _showMetric[_iCODMetricIdx] = true;
                _showMetric[_iAdjCODMetricIdx] = false;
                _showMetric[2] = false;
                _showMetric[_iRMSEMetricIdx] = true;
                _showMetric[4] = false;
                _showMetric[5] = true;
                _showMetric[6] = true;
            }

            // Check if the Parameter display name preferences is set to false, meaning the abbreviated name should be shown
            bool bDisplayParameterFullName = scatterObj != null ? scatterObj.DisplayParameterFullName : (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_DisplayParameterFullName");

            List<Pair<string, DataReference>> paramFilter = new List<Pair<string, DataReference>>();
            List<int> enabledOuputIdx = new List<int>();
            // Counts every non-derived output, enabled or not, and the count stored for an enabled
            // output is later passed as the column index to GetValue.
            int iOutputIdx = 0;
            using (context.ContainerReadLock(gofObj.Model.Container))
            {
                foreach (DataReference output in Addin.GetOutputsFromContainerNoLock(context, gofObj.Model.Container))
                {
                    OutputParameterDataObject outputParam = context.Project.TryBind<OutputParameterDataObject>(output);
                    if (!outputParam.IsDerived)
                    {
                        // Without a scatter chart no output is enabled, so only the header row is
                        // built and the method returns null.
                        if ((scatterObj != null) && scatterObj.ParameterEnabled(output))
                        {
                            string output_DisplayName = outputParam.GetDisplayName(bDisplayParameterFullName);
                            paramFilter.Add(new Pair<string, DataReference>(output_DisplayName, output));
                            enabledOuputIdx.Add(iOutputIdx);
                        }
                        iOutputIdx++;
                    }
                }
            }

            // Setup header row
            List<object> header = new List<object>();
            // The empty leading cell sits above the metric-label column of the data rows, so
            // header cell k+1 lines up with enabledOuputIdx[k].
            header.Add(new Pair<string, DataReference>(string.Empty, null));
            lock (Addin.Locker)
            {
                header.AddRange(paramFilter);
            }
            rows.Add(header);

            // ~~~ data row
            for (int iMetric = 0; iMetric < _showMetric.Count(); iMetric++)
            {
                // Rows are grouped by metric, and within a metric they follow table order:
                // learning, verification, cross-validation. For example, the default four metrics
                // with two seven-row tables give eight data rows.
                PopulateMetricGroup(context, iMetric, tables, enabledOuputIdx, doubleAsString, ref rows);
            }

            // If only the header is present, no metric produced a row.
            if (rows.Count > 1)
            {
                return rows;
            }

            return null;
        }

        /// <summary>
        /// Decides from the table's row count whether it carries metric iMetric. A table with 7
        /// rows carries all metrics, 6 rows lack adjusted COD, and 5 rows lack both COD and
        /// adjusted COD; any other count carries none. For example, DimRow 5 with iMetric 0 gives
        /// false.
        /// </summary>
        public static bool isSupportedMetric(ParametricTableDataObject table, int iMetric)
        {
            if (table.DimRow == _strMetricGroup.Count())
            {
                return true;
            }

            if (table.DimRow > _strMetricGroup.Count() || table.DimRow < _strMetricGroup.Count() - 2)
            {
                return false;
            }

            if (iMetric == _iAdjCODMetricIdx)
            {
                return false;
            }

            if (table.DimRow == _strMetricGroup.Count() - 2 && iMetric == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a metric index to a row by skipping the rows a shorter table lacks. For example,
        /// with DimRow 6, RMSE (3) reads row 2; with DimRow 5, RMSE reads row 1 and metric 6 reads
        /// row 4. The mapping is meaningful only for metrics that isSupportedMetric accepts, which
        /// is why PopulateMetricGroup checks that first.
        /// </summary>
        public static int GetIdxMetricRow(ParametricTableDataObject table, int iMetric)
        {
            int iActualRow = iMetric;

            if (table.DimRow == _strMetricGroup.Count())
            {
                return iActualRow;
            }

            // If this is a GSPT, then we need to ignore the MRR metric and (possibly) the ADCOD metric that are only available on Regular D.O.E.s
            if (iMetric > _iAdjCODMetricIdx)
            {
                iActualRow--;
            }
            if (table.DimRow == _strMetricGroup.Count() - 2 && iMetric > 0)
            {
                iActualRow--;
            }

            return iActualRow;
        }


        /// <summary>
        /// For each table that supports metric iMetric, appends a row. Its first cell pairs the
        /// metric label with the table label, and each later cell pairs a value with a rating
        /// index, one cell per entry of enabledOuputIdx. A hidden metric adds nothing.
        /// </summary>
        public static void PopulateMetricGroup(IQueryContext context, int iMetric, List<Pair<ParametricTableDataObject, string>> tables, List<int> enabledOuputIdx, bool doubleAsString, ref List<object> rows)
        {
            if (!_showMetric[iMetric])
            {
                return;
            }

            lock (Addin.Locker)
            {
                foreach (var pair in tables)
                {
                    if (!isSupportedMetric(pair.First, iMetric))
                    {
                        continue;
                    }

                    List<object> dataRow = new List<object>();

                    Pair<string, string> row0;
                    row0 = new Pair<string, string>(_strMetricGroup[iMetric], pair.Second);

                    dataRow.Add(row0);

                    foreach (int iEnabledOutputIdx in enabledOuputIdx)
                    {
                        // The row comes from GetIdxMetricRow and the column from the non-derived
                        // output position collected by GetTableRowsList.
                        double value = (double)pair.First.GetValue(GetIdxMetricRow(pair.First, iMetric), iEnabledOutputIdx);
                        int? markingIdx = null;
                        // RMSE keeps a null marking. COD and adjusted COD use the
                        // coefficient-of-determination rating, and every other metric uses the
                        // maximum-relative-residual rating.
                        if (iMetric != _iRMSEMetricIdx)
                        {
                            if (iMetric == _iCODMetricIdx || iMetric == _iAdjCODMetricIdx)
                            {
                                markingIdx = GoodnessOfFitDataObject.CalculateCoefDetRating(value);
                            }
                            else
                            {
                                markingIdx = GoodnessOfFitDataObject.CalculateMaxRelResRating(value);
                            }
                        }

                        // doubleAsString chooses Addin.GetDisplayString's text over the raw
                        // double; the rating is kept in both cases.
                        if (doubleAsString)
                        {
                            Pair<string, int?> outputValues = new Pair<string, int?>(Addin.GetDisplayString(value), markingIdx);
                            dataRow.Add(outputValues);
                        }
                        else
                        {
                            Pair<double, int?> outputValues = new Pair<double, int?>(value, markingIdx);
                            dataRow.Add(outputValues);
                        }
                    }
                    // A row holding only its label cell means there are no enabled outputs, so it
                    // is dropped.
                    if (dataRow.Count > 1)
                    {
                        rows.Add(dataRow);
                    }
                }
            }
        }
    }
}
