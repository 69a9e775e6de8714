/*
 * Holds one graph's settings and series and turns them into the JSON a dygraph needs: rows,
 * labels, colors and visibility. Each series maps x to y. The Data property merges every series' x
 * values into one sorted column, giving one row per x and one cell per series. Graphs that share a
 * DygraphSynchronizer expose the same shared Id and list each member's web object Id. That list
 * comes from the synchronizer's set of renderers.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Synchronize dygraph components.
    /// </summary>
    public class DygraphSynchronizer
    {
        /// <summary>
        /// A set, so adding the same renderer twice still lists its graph only once in
        /// SynchronizedGraphs.
        /// </summary>
        public HashSet<DygraphComponentRenderer> SynchronizedComponents;
        public int Id;

        public DygraphSynchronizer()
        {
            SynchronizedComponents = new HashSet<DygraphComponentRenderer>();
            // -1 is also what SynchronizerId reports for a graph with no synchronizer.
            Id = -1;
        }
    }

    /// <summary>
    /// Series dataset for a dygraph
    /// </summary>
    public class DygraphSeries
    {
        /// <summary>
        /// Abscissa association table: for y as a function of x.
        /// </summary>
        public IDictionary<double, double> Values;
        /// <summary>
        /// Name that will be printed into the legend.
        /// </summary>
        public string Label;
        /// <summary>
        /// Series color.
        /// </summary>
        public string Color;
        /// <summary>
        /// True if data points should be drawn.
        /// </summary>
        public bool DrawPoints;
        /// <summary>
        /// True if series should be displayed.
        /// </summary>
        public bool IsVisible;
    }

    /// <summary>
    /// OptIn means only members marked JsonProperty are serialized, so MasterAbscissae and
    /// Synchronizer never appear in the JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DygraphWebObject : DataWebObject
    {
        #region JSON properties
        [JsonProperty]
        public string XLabel { get; set; }
        [JsonProperty]
        public string YLabel { get; set; }
        [JsonProperty]
        public string Y2Label { get; set; }
        [JsonProperty]
        public string Title { get; set; }

        [JsonProperty]
        public bool ShowRangeSelector { get; set; }
        [JsonProperty]
        public string RangeSelectorPlotFillColor { get; set; }
        [JsonProperty]
        public string RangeSelectorPlotStrokeColor { get; set; }

        [JsonProperty]
        public bool DrawPoints { get; set; }

        [JsonProperty]
        public int SynchronizerId
        {
            // Reads the shared Id when a synchronizer is linked; otherwise -1.
            get
            {
                if (Synchronizer != null)
                    return Synchronizer.Id;
                return -1;
            }
            // Writes to the shared synchronizer, so every graph linked to it sees the new Id; with
            // none linked it throws.
            set
            {
                if (Synchronizer == null)
                    throw new Exception("No synchronizer linked to this graph.");
                Synchronizer.Id = value;
            }
        }

        [JsonProperty]
        public List<string> SynchronizedGraphs
        {
            // One entry per renderer in the shared set, including this graph's own renderer if it
            // was added; empty without a synchronizer.
            get
            {
                if (Synchronizer != null)
                    return Synchronizer.SynchronizedComponents.Select((component) => component.DygraphWebObject.Id).ToList();
                return new List<string>();
            }
        }

        /// <summary>
        /// Json.NET serializes non-public members marked JsonProperty. The list order sets the
        /// column order used by Data, Labels, Colors and SeriesVisibility.
        /// </summary>
        [JsonProperty]
        internal List<DygraphSeries> Series { get; set; }

        /// <summary>
        /// Ordered enumerable of all abscissa used by the graphs.
        /// </summary>
        private IOrderedEnumerable<double> MasterAbscissae
        {
            get
            {
                // The set drops x values that several series share.
                HashSet<double> masterList = new HashSet<double>();
                foreach (DygraphSeries series in Series)
                {
                    masterList.UnionWith(series.Values.Keys);
                }
                // Sorted ascending and rebuilt from Series on every read.
                return masterList.OrderBy((val) => val);
            }
        }

        internal DygraphSynchronizer Synchronizer { get; set; }
        #endregion

        public DygraphWebObject(string name) : base(name)
        {
            Series = new List<DygraphSeries>();
        }

        #region JSON calculated properties
        /// <summary>
        /// Dygraph JSON formatted data
        /// </summary>
        [JsonProperty]
        public List<List<Object>> Data
        {
            get
            {
                List<List<Object>> newMasterList = new List<List<Object>>();
                int i = 0;
                // i is always the index of the row just added, so the series values go into that
                // row.
                foreach (double time in MasterAbscissae)
                {
                    double time_l = (double)time;
                    newMasterList.Add(new List<object>() { time_l });
                    foreach (DygraphSeries series in Series)
                    {
                        // A series without this exact x gets null. With A {1:10, 3:30} and B {2:5,
                        // 3:6}, the rows are [1,10,null], [2,null,5] and [3,30,6].
                        newMasterList[i].Add((series.Values.ContainsKey(time_l)) ? (object)series.Values[time_l] : null);
                    }
                    i++;
                }
                return newMasterList;
            }
        }

        /// <summary>
        /// Dygraph labels
        /// </summary>
        [JsonProperty]
        public List<string> Labels
        {
            get
            {
                // The x label comes first, so there is one label per Data column: Series.Count +
                // 1.
                List<string> labels = new List<string>() { XLabel };
                labels.AddRange(Series.Select((series) => series.Label));
                return labels;
            }
        }

        /// <summary>
        /// Container for dygraph color values
        /// </summary>
        [JsonProperty]
        public List<string> Colors
        {
            get
            {
                // One entry per series with no x column, in the same order as the series' columns
                // in Data.
                return Series.Select((series) => series.Color).ToList();
            }
        }

        /// <summary>
        /// Container for dygraph visibility values
        /// </summary>
        [JsonProperty]
        public List<bool> SeriesVisibility
        {
            get
            {
                return Series.Select((series) => series.IsVisible).ToList();
            }
        }
        #endregion
    }
}
