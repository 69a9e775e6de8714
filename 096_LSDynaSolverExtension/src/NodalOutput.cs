/*
 * Turns the scoping of a result load or result chart into a set of mesh node ids and hands them,
 * with the selected result name, to the derived GetValues(valueString, ids). For loads the scoping
 * comes from a boundary condition or from a user load's Geometry property, found through an id
 * embedded in the Boundary Condition value; for charts it comes from a boundary condition id, the
 * chart's own selection, or a model's scoping table. Load results also write their minimum and
 * maximum back into the load's Results group. The static GetValue helpers parse ASCII nodal output
 * files into lists of values keyed by time.
 */
using System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Mechanical;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Globalization;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;

namespace LSDynaSolverExtension
{
    public abstract class NodalOutput : AsciiBase
    {
        #region Abstract Methods
        /// <summary>
        /// Implemented by derived classes to produce values for the given node ids and the selected
        /// result name.
        /// </summary>
        protected abstract List<double> GetValues(string valueString, IEnumerable<long> ids);
        #endregion Abstract Methods

        #region Methods
        /// <summary>
        /// Tries the boundary conditions first, then the analysis load objects, both matched by the
        /// id decoded from the Boundary Condition value. Returns an empty list when the extension
        /// is not an Extension or neither lookup matches.
        /// </summary>
        public override List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            string valueString = loadProperty.ValueString;

            // Gives -1 when the value holds no null character, which matches no id in the searches
            // below.
            var boundId = GetIdFromDecoratedName(load.Properties.GetByName("Boundary Condition").ValueString);

            var extension = load.Extension as Extension;
            if (extension != null)
            {
                var extensionAPI = extension.ExtensionAPI as IMechanicalExtAPI;

                var Access = new SimulationDataAccess(extensionAPI, load.Analysis);

                var boundaryConditions = Access.BoundaryConditions.ToList();

                //1. Looking for partition scoped
                var bound = boundaryConditions.Find(o => o.Id == boundId);
                if (bound != null)
                {
                    var nodesIds = GetNodesIds(load, bound.GeometrySelection).ToList();
                    var ids = nodesIds.ConvertAll(o => (long)o);

                    var allValues = GetValues(valueString, ids);
                    // Writes the minimum and maximum into the load's Results group before the
                    // values are returned.
                    SetMinimumMaximum(load, loadProperty, allValues);

                    return GetValues(valueString, ids);
                }

                //2. Looking for created on geometry
                var userloads = load.Analysis.LoadObjects.ToList();
                var userload = userloads.Find(o => o.Id == boundId);
                if (userload != null)
                {
                    var geometryProperty = userload.Properties.GetByName("Geometry");
                    var selectionInfo = geometryProperty.Value as ISelectionInfo;

                    // A user load whose Geometry value is not an ISelectionInfo falls through to
                    // the empty list.
                    if (selectionInfo != null)
                    {
                        var nodesIds = GetNodesIds(load, selectionInfo).ToList();
                        var ids = nodesIds.ConvertAll(o => (long)o);

                        var allValues = GetValues(valueString, ids);
                        SetMinimumMaximum(load, loadProperty, allValues);

                        return allValues;
                    }
                }
            }

            return new List<double>();
        }

        public override List<double> GetChartValues(IResulChartDataObject load, string valueString,
            IMechanicalExtAPI extensionApi, IAnalysis analysis)
        {
            // A positive EntitySelection is treated as a boundary condition id; if no boundary
            // condition has that id, the empty list is returned without trying the chart's own
            // scoping.
            var boundId = load.EntitySelection;
            if (boundId > 0)
            {
                var Access = new SimulationDataAccess(extensionApi, analysis);

                var boundaryConditions = Access.BoundaryConditions.ToList();

                //1. Looking for partition scoped
                var bound = boundaryConditions.Find(o => o.Id == boundId);
                if (bound != null)
                {
                    var nodesIds = GetNodesIds(load, bound.GeometrySelection, analysis).ToList();
                    var ids = nodesIds.ConvertAll(o => (long)o);

                    return GetValues(valueString, ids);
                }
            }
            else if (load.ChartSelection == ChartSelectionTypeEnum.Geometry || load.ChartSelection == ChartSelectionTypeEnum.NamedSelection)
            {
                //2. Looking for the chart's own scoping
                var nodesIds = GetNodesIds(load, load.GeometrySelection, analysis).ToList();
                var ids = nodesIds.ConvertAll(o => (long)o);

                return GetValues(valueString, ids);
            }

            return new List<double>();
        }

        /// <summary>
        /// Looks up the boundary condition scoping in the model's table instead of in the analysis;
        /// the id is cast to int to match the table keys. A missing or non-positive id gives an
        /// empty list.
        /// </summary>
        public List<double> GetChartValues(IResulChartDataObject load, string valueString,
            IMechanicalExtAPI extensionApi, IAnalysis analysis, WBLSDynaModel model)
        {
            if (load.EntitySelection > 0)
            {
                var Access = new SimulationDataAccess(extensionApi, analysis);

                //1. Looking for partition scoped
                var bcScopings = model.BoundaryConditionsScopings;
                bool containsBC = bcScopings.ContainsKey((int) load.EntitySelection);
                if (containsBC)
                {
                    var nodesIds = GetNodesIds(load, bcScopings[(int)load.EntitySelection], analysis).ToList();
                    var ids = nodesIds.ConvertAll(o => (long)o);

                    return GetValues(valueString, ids);
                }
            }

            return new List<double>();
        }

        #region Support methods
        /// <summary>
        /// Does nothing for an empty list. For values 2.5, -1 and 4 with unit mm, Minimum becomes
        /// "-1 mm" and Maximum "4 mm".
        /// </summary>
        private void SetMinimumMaximum(IMechanicalUserLoad load, ISimProperty loadProperty, List<double> values)
        {
            if (values.Any())
            {
                var minimum = values.Min();
                var maximum = values.Max();

                var resultsGroup = load.Properties.GetByName("Results") as ISimPropertyGroup;
                if (resultsGroup != null)
                {
                    var minimumProperty = resultsGroup.Properties.GetByName(LSDynaSolverExtension.ID_Minimum);
                    var maximumProperty = resultsGroup.Properties.GetByName(LSDynaSolverExtension.ID_Maximum);

                    var unit = GetUnitString(load, loadProperty);

                    minimumProperty.ValueString = minimum + " " + unit;
                    maximumProperty.ValueString = maximum + " " + unit;
                }
            }
        }

        /// <summary>
        /// Reads the file line by line, starting a new time block at each line with the time tag
        /// and adding one parsed T for each line with the nodal tag. The last block is stored after
        /// the loop under the last time read; with no time lines, everything is stored under 0, and
        /// a file with time lines but no nodal lines yields one empty list under the last time.
        /// </summary>
        protected static Dictionary<double, List<T>> GetValue<T>(string timetag, string nodaltag, string fileName) where T : INodalValue, new()
        {
            var dict = new Dictionary<double, List<T>>();

            // Opened with FileShare.ReadWrite so the file can be read while another process still
            // has it open for writing.
            var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            var sr = new System.IO.StreamReader(fs);

            List<T> data = new List<T>();

            double time = 0;
            CultureInfo ci = CultureInfo.InvariantCulture;

            try
            {
                while (!sr.EndOfStream)
                {
                    var strLine = sr.ReadLine();

                    if (strLine != null)
                    {
                        if (strLine.Contains(timetag))
                        {
                            var strValue = strLine.Replace(timetag, "").Trim();

                            var currentTime = Convert.ToDouble(strValue, ci);

                            // Values read before the first time line are stored under time 0. A time
                            // line before any values of its block only sets the time, so the block
                            // is filed under its own time.
                            if (data.Count > 0)
                            {
                                dict[time] = data;

                                time = currentTime;

                                // When a time repeats, later values are appended to the list
                                // already stored for that time.
                                if (!dict.TryGetValue(time, out data))
                                {
                                    data = new List<T>();
                                }
                            }
                            else
                            {
                                time = currentTime;
                            }
                        }

                        // Checked independently of the time tag, so a line holding both tags both
                        // changes the time and adds a value.
                        if (strLine.Contains(nodaltag))
                        {
                            var strLine2 = strLine.Replace(nodaltag, "").Trim();

                            // Repeated spaces produce empty strings, which are removed so T.Init
                            // receives only the column values.
                            var strings = strLine2.Split(' ').ToList();
                            strings.RemoveAll(o => o == "");

                            var value = new T();
                            value.Init(strings);

                            data.Add(value);
                        }
                    }
                }
            }
            finally
            {
                fs.Close();
            }

            dict[time] = data;

            return dict;
        }

        /// <summary>
        /// Same as GetValue, but values read before the first time line are stored under that
        /// first time instead of 0. For tags at 0.0 and 0.1, the first block goes under 0.0.
        /// </summary>
        protected static Dictionary<double, List<T>> GetValue2<T>(string timetag, string nodaltag, string fileName) where T : INodalValue, new()
        {
            // Stored blocks are keyed by prevTime rather than time; counter only matters for the
            // first time line.
            var dict = new Dictionary<double, List<T>>();

            var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            var sr = new System.IO.StreamReader(fs);

            List<T> data = new List<T>();

            double time = 0;
            double prevTime = 0;
            int counter = 0;
            CultureInfo ci = CultureInfo.InvariantCulture;

            try
            {
                while (!sr.EndOfStream)
                {
                    var strLine = sr.ReadLine();

                    if (strLine != null)
                    {
                        if (strLine.Contains(timetag))
                        {
                            var strValue = strLine.Replace(timetag, "").Trim();

                            var currentTime = Convert.ToDouble(strValue, ci);

                            counter++;

                            // On the first time line, values already read are filed under this
                            // first time, and because time then equals that same key, TryGetValue
                            // returns the same list, so the block after the tag joins them. For
                            // lines n a, t 0.0, n b, t 0.1 the entry for 0.0 holds a and b.
                            if (counter == 1)
                            {
                                prevTime = currentTime;
                            }

                            if (data.Count > 0)
                            {
                                dict[prevTime] = data;

                                time = currentTime;
                                prevTime = time;

                                if (!dict.TryGetValue(time, out data))
                                {
                                    data = new List<T>();
                                }
                            }
                            else
                            {
                                prevTime = currentTime;
                            }
                        }

                        if (strLine.Contains(nodaltag))
                        {
                            var strLine2 = strLine.Replace(nodaltag, "").Trim();

                            var strings = strLine2.Split(' ').ToList();
                            strings.RemoveAll(o => o == "");

                            var value = new T();
                            value.Init(strings);

                            data.Add(value);
                        }
                    }
                }
            }
            finally
            {
                fs.Close();
            }

            // Keyed by prevTime, the time of the last time tag read before the block.
            dict[prevTime] = data;

            return dict;
        }
        #endregion Support methods
        #endregion Methods

        /// <summary>
        /// Takes the text after the first null character as an integer id. Convert.ToInt32 throws
        /// if that text is not a number.
        /// </summary>
        public static int GetIdFromDecoratedName(string name)
        {
            var index = name.IndexOf('\0');
            if (index != -1)
            {
                var s = name.Remove(0, index + 1);
                int boundId = Convert.ToInt32(s);
                return boundId;
            }

            return -1;
        }

        /// <summary>
        /// Collects node ids into a HashSet, so nodes shared by several regions appear once. Any
        /// selection type other than geometry entities or mesh nodes gives an empty set.
        /// </summary>
        internal static IEnumerable<int> GetNodesIds(IUserLoad load, ISelectionInfo geometrySelection)
        {
            var selectionType = geometrySelection.SelectionType;
            var ids = geometrySelection.Ids;

            HashSet<int> nodesIds = new HashSet<int>();

            switch (selectionType)
            {
                case SelectionTypeEnum.GeometryEntities:
                    var load_ = load as IMechanicalUserLoad;

                    // Geometry scoping needs a mechanical load to reach the analysis; other loads,
                    // or an empty selection, give no nodes.
                    if (load_ != null && ids.Any())
                    {
                        IAnalysis analysis = load_.Analysis;
                        // The type of the first entity decides for the whole selection; edges,
                        // vertices and other types add no nodes.
                        var geometryEntityType = analysis.GeoData.GeoEntityById(ids[0]).Type;
                        switch (geometryEntityType)
                        {
                            case GeoCellTypeEnum.GeoPart:
                            case GeoCellTypeEnum.GeoBody:
                            case GeoCellTypeEnum.GeoFace:
                                foreach (var partitionID in ids)
                                {
                                    // Each selected id is used as a mesh region id, and all nodes
                                    // of that region are added.
                                    var nodes = analysis.MeshData.MeshRegionById(partitionID).NodeIds;
                                    foreach (var node in nodes)
                                    {
                                        nodesIds.Add(node);
                                    }
                                }

                                break;
                        }
                    }

                    break;

                case SelectionTypeEnum.MeshNodes:
                    // Mesh node selections already hold node ids and are copied as they are.
                    nodesIds.UnionWith(ids);

                    break;
            }

            return nodesIds;
        }
        /// <summary>
        /// Same rules as the load overload, but the analysis is passed in because a chart object
        /// does not supply one here.
        /// </summary>
        internal static IEnumerable<int> GetNodesIds(IResulChartDataObject load, ISelectionInfo geometrySelection, IAnalysis analysis)
        {
            var selectionType = geometrySelection.SelectionType;
            var ids = geometrySelection.Ids;

            HashSet<int> nodesIds = new HashSet<int>();

            switch (selectionType)
            {
                case SelectionTypeEnum.GeometryEntities:
                    if (ids.Any())
                    {
                        var geometryEntityType = analysis.GeoData.GeoEntityById(ids[0]).Type;
                        switch (geometryEntityType)
                        {
                            case GeoCellTypeEnum.GeoPart:
                            case GeoCellTypeEnum.GeoBody:
                            case GeoCellTypeEnum.GeoFace:
                                foreach (var partitionID in ids)
                                {
                                    var nodes = analysis.MeshData.MeshRegionById(partitionID).NodeIds;
                                    foreach (var node in nodes)
                                    {
                                        nodesIds.Add(node);
                                    }
                                }

                                break;
                        }
                    }

                    break;

                case SelectionTypeEnum.MeshNodes:
                    nodesIds.UnionWith(ids);

                    break;
            }

            return nodesIds;
        }

    }

}
