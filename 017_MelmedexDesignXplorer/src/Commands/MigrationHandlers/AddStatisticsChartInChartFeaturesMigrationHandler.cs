/*
 * Updates stored Six Sigma evaluate containers so that statistics charts also appear in their
 * chart list. On the Containers node it returns true without calling the base. On a container
 * whose sub-name names both the Six Sigma analysis and the evaluate container, it reads the
 * member-data of every ParameterStatistics:Statistics child and gathers the value of each entry
 * whose key contains StatisticsChart. It appends those names to ChartFeatures and rewrites
 * ChartFeaturesCount to match. Then it returns false instead of deferring to the base, as it also
 * does when nothing was gathered. Any other node goes to the base visitor.
 */
#region using directives

using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

#endregion

namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
    /// <summary>
    /// Migration Handler that will add statistics chart to the ChartFeaturesCount and ChartFeatures list of the Optimization Container.
    /// </summary>
    public class AddStatisticsChartInChartFeaturesMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AddStatisticsChartInChartFeaturesMigrationHandler()
            : base(Owned.By<Addin>("Add StatisticsChart in ChartFeatures of EvalContainer"), "Add statistics charts in chart collections of Six Sigma Evaluate Container", PersistenceScope.AppContent)
        {
        }

        /// <summary>
        /// Add Statistics Chart
        /// </summary>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            if (writerObject.Name == "Containers")
                return true;

            // Both markers must be present in the sub-name. A container that matches only one of
            // them falls through to the base visitor.
            if (writerObject.Name == "Container" && writerObject.SubName.Contains("DXSix Sigma Analysis") && writerObject.SubName.Contains("EvaluateContainer"))
            {
                List<string> chartNames = new List<string>();
                // Only children named Object whose sub-name holds ParameterStatistics:Statistics
                // are examined. Other children of the container are left untouched.
                var propWriters =  writerObject.Objects.Where(InformationObject => InformationObject.Name == "Object" && InformationObject.SubName.Contains("ParameterStatistics:Statistics"));
                foreach(var statisticsWriter in propWriters)
                {
                    MethodResult<string> memberData = statisticsWriter.TryReadString("member-data");
                    // A missing or empty member-data string is skipped, so a statistics object
                    // without it contributes no chart names.
                    if (memberData.Success && !string.IsNullOrEmpty(memberData.ResultObject))
                    {
                        IDictionary dictionary = ProjectPersistDataHelper.ConvertStringToDictionary(memberData.ResultObject);
                        foreach (DictionaryEntry entry in dictionary)
                        {
                            string key = entry.Key.ToString();
                            // Matching is by substring, so any key containing StatisticsChart
                            // counts. The stored name is the value from its third character on,
                            // and a value shorter than two characters throws.
                            if (key.Contains("StatisticsChart"))
                            {
                                //Remove {}
                                chartNames.Add((entry.Value.ToString().Substring(2)));
                            }
                        }
                    }
                }
                // With no chart names found, the container is left exactly as read.
                if (chartNames.Count != 0)
                {
                    MethodResult<int> resultCount = writerObject.TryReadInt32("ChartFeaturesCount");
                    // The list is rewritten only when a count is stored. A container without
                    // ChartFeaturesCount is left unchanged, even if charts were found.
                    if (resultCount.Success)
                    {
                        List<string> chartsNow = new List<string>();
                        MethodResult<ReadOnlyCollection<string>> charts = writerObject.TryReadStringCollection("ChartFeatures");
                        // If the ChartFeatures collection cannot be read, the new list holds only
                        // the found charts, but the count still covers them all.
                        if (charts.Success)
                            chartsNow.AddRange(charts.ResultObject);
                        // New names are appended after the existing ones, and duplicates are not
                        // filtered. For example, 3 stored features plus 2 found charts gives a
                        // count of 5, and running the handler twice would add the 2 charts again.
                        chartsNow.AddRange(chartNames);
                        writerObject.WriteInt32("ChartFeaturesCount", chartsNow.Count);
                        writerObject.WriteStringCollection("ChartFeatures", chartsNow);
                    }
                }
                return false;
            }
            return base.Visit(writerObject, context);
        }
    }
}
