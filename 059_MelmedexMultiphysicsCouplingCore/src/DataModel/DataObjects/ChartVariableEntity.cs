using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Color = Melmedex.Utilities.Color;
using Melmedex.Utilities.Collections;
using Melviren.SceneGraph.Nodes;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// The variable entity class.
    /// </summary>
    [DataEntityAttribute("ChartVariable", Exposure = ExposureLevel.Public, Usage = SpecUsage.Internal)]
    public class ChartVariableEntity : DataObject
    {
        /// <summary>The entity type's name in the data model.</summary>
        public static class MetaData
        {
            public const string TypeToken = "ChartVariable";
        }

        #region Fields
        // Contains values from DesignPoint.ChartableData.
        private Dictionary<string, Dictionary<string, List<double>>> chartableData;

        // Contains the last index to which ChartableData contains values for.
        private Dictionary<string, Dictionary<string, uint>> lastChartableDataIndex;

        // Contains values from User.BaseLevel.
        private Dictionary<string, uint> lastBaseLevelIndex;

        // Contains values computed from User.BaseLevelData such that the value is greater than 0.
        private Dictionary<string, List<uint>> baseLevelIndices;

        // Contains values from User.BaseLevelData.
        private Dictionary<string, List<double>> baseLevelData;

        // Contains the last index to which LevelData contains values for which its corresponding BaseLevelIndices is non-negative.
        private Dictionary<string, uint> lastBaseLevelDataIndex;

        // Contains the last index to which BaseLevelIndices contains values computed from BaseLevelData.
        private Dictionary<string, uint> lastBaseLevelDataIndicesIndex;

        // Contains the last index to which ChartableData contains extrapolated values for.
        private Dictionary<string, Dictionary<string, uint>> lastRefinementLevelDataIndex;

        // Contains values extrapolated from ChartableData.
        private Dictionary<string, Dictionary<string, List<double>>> refinementLevelData;

        private int lastPlottedIndex;
        #endregion

        /// <summary>
        /// See the base class overload.
        /// </summary>
        /// <param name="name">Object name</param>
        /// <param name="container">Shall be the parent container of the object</param>
        public ChartVariableEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
            lastPlottedIndex = -1;
        }

        #region Specs
        ////////////////////
        // SpecHandlers
        ////////////////////
        /// <summary>
        /// The full name for bind it with the corresponding variable of the designpoints.
        /// </summary>
        [SpecAttribute(DeprecatedAlias = "QuantityName")]
        public string QualifiedName
        {
            get;
            set;
        }

        /// <summary>
        /// The name for deciding which LevelData to plot.
        /// </summary>
        [SpecAttribute]
        public string RefinementLevel
        {
            get;
            set;
        }

        /// <summary>
        /// The reference between this entity and ChartEntity.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public DataReference ContainingChart
        {
            get;
            set;
        }

        /// <summary>
        /// The reference between this entity and "Convergence" in Chart.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public DataReference ChartVariable
        {
            get;
            set;
        }

        ////////////////////
        // Non-spec members
        ////////////////////
        /// <summary>
        /// The defined SceneGraph variable.
        /// </summary>
        public Node SceneGraphVariable { get; set; }

        /// <summary>
        /// The defined SceneGraph legend entry.
        /// </summary>
        public Node SceneGraphLegendEntry { get; set; }

        /// <summary>
        /// The MinimumX property indiating the current plotted limitation.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public double MinX { get; set; }

        /// <summary>
        /// The MaximumX property indiating the current plotted limitation.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public double MaxX { get; set; }

        /// <summary>
        /// The MinimumY property indiating the current plotted limitation.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public double MinY { get; set; }

        /// <summary>
        /// The MaximumY property indiating the current plotted limitation.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.PublicHidden)]
        public double MaxY { get; set; }

        /// <summary>
        /// Line width.
        /// </summary>
        [SpecAttribute(Default = 1.0F)]
        public float LineWidth { get; set; }

        /// <summary>
        /// Main line color.
        /// </summary>
        [SpecAttribute]
        public Color Color { get; set; }

        /// <summary>
        /// Symbol size.
        /// </summary>
        [SpecAttribute(Default = 4U)]
        public uint SymbolSize { get; set; }
        #endregion

        /// <summary>
        /// Returns the convergence chart entity to which this instance of the chart variable entity belongs.
        /// </summary>
        public ConvergenceChartEntity ContainingChartEntity
        {
            get
            {
                return Container.GetDataObject(ContainingChart) as ConvergenceChartEntity;
            }
        }

        /// <summary>
        /// Returns the base data level (e.g. Design Point or Trajectory Level).
        /// </summary>
        public string BaseLevel
        {
            get
            {
                var baseDataLevelName = this.BaseLevelName;

                if (baseDataLevelName == null)
                {
                    return null;
                }

                var baseLevel = this.LevelDataNameToLevel(baseDataLevelName);

                return baseLevel;
            }
        }

        /// <summary>
        /// Gets the name of the level data to which the X axis belongs.
        /// </summary>
        public string BaseLevelName
        {
            get
            {
                var chart = this.ContainingChartEntity;

                return chart.GetXAxisQuantityName();
            }
        }

        private SCResultFile ResultFile
        {
            get
            {
                var component = CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference) as CouplingSolutionComponent;

                if (component != null)
                {
                    return component.FilesHandler.ResultFile;
                }

                return null;
            }
        }

        #region Public methods
        /// <summary>
        /// Updates the chart variable entity with the new data available at the result file.
        /// </summary>
        /// <param name="context">Contains the current context or null, when no context is available.</param>
        /// <param name="variableEntity">The chart variable.</param>
        /// <param name="createResultFileLock">True if the chart variable should update its corresponding lock file, i.e. the chart variable is the last one, otherwise false.</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Update(IFullContext context, ChartVariableEntity variableEntity, bool createResultFileLock)
        {
            // MethodImplOptions.Synchronized on a static method locks on the type, so updates of
            // all chart variables run one at a time.
            variableEntity.Update(context, createResultFileLock);
        }

        /// <summary>
        /// Gets a list of qualifiers (e.g. Design Point and Subproblem) of chartable data on the result file.
        /// </summary>
        /// <returns>Returns an array of strings containing the levels, or null if result file could not be read.</returns>
        public string[] GetAvailableDataLevels()
        {
            if ((this.ResultFile != null) && File.Exists(this.ResultFile.Path))
            {
                try
                {
                    var chartableDataNames = this.ResultFile.GetChartableDataNames();

                    // The quantity must appear among the result file's chartable data names,
                    // otherwise null is returned as if the file were unreadable.
                    if ((chartableDataNames != null) && (new List<string>(chartableDataNames).Contains(this.GetUpdatedQuantityName())))
                    {
                        return this.ResultFile.GetLevelNamesByChartableData(this.GetUpdatedQuantityName());
                    }
                }
                catch (IOException)
                {
                    // Result file exists, but it might contain an error, i.e. no chartable data has been found yet.
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of level names (e.g. Design Point levels or Subproblem levels) of chartable data on the result file.
        /// </summary>
        /// <returns>Returns an array of strings containing the levels, or null if result file could not be read.</returns>
        public string[] GetAvailableLevelNames()
        {
            var availableDataLevels = this.GetAvailableDataLevels();

            if (availableDataLevels != null)
            {
                var levelNames = new List<string>();
                var resultFile = this.ResultFile;

                foreach (var availableDataLevel in availableDataLevels)
                {
                    var levelDataNames = resultFile.GetLevelDataNamesByLevel(availableDataLevel);

                    // Each level is listed before its level data names, so the result alternates
                    // between a level and its children.
                    levelNames.Add(availableDataLevel);

                    if (levelDataNames != null)
                    {
                        levelNames.AddRange(levelDataNames);
                    }
                }

                return levelNames.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Gets a list of available refinement levels (e.g. children of the Design Point level, such as Stages of a Trajectory Level).
        /// </summary>
        /// <returns>Returns an array of strings containing the refinement levels, or null if result file could not be read.</returns>
        public string[] GetAvailableRefinementLevels()
        {
            var availableDataLevels = this.GetAvailableDataLevels();

            if (availableDataLevels != null)
            {
                Set<string> parents = null;
                var chart = this.ContainingChartEntity;

                if (chart.GetXAxisQuantityName() != null)
                {
                    var xAxisLevel = this.LevelDataNameToLevel(chart.GetXAxisQuantityName());

                    // The x-axis quantity is a level itself, not level data. Its ancestors are
                    // removed from the refinement choices.
                    if (xAxisLevel == chart.GetXAxisQuantityName())
                    {
                        var levelParents = this.ResultFile.Parents(chart.GetXAxisQuantityName());

                        if (levelParents != null)
                        {
                            parents = new Set<string>(levelParents);
                        }
                    }
                    else
                    {
                        if (xAxisLevel == null)
                        {
                            // This happens when a convergence chart is removed. Returns an arbitrary answer to prevent the application from crashing.
                            return new string[] { "Coupling Iteration" };
                        }
                        else
                        {
                            // The x axis is level data, so the only refinement offered is that
                            // level data name itself.
                            return new string[] { chart.GetXAxisQuantityName() };
                        }
                    }
                }
                
                if (parents != null)
                {
                    var set = new Set<string>(availableDataLevels);

                    // Refinement candidates are the available levels that are not ancestors of the
                    // x-axis level.
                    return set.Difference(parents).ToArray();
                }
            }

            // Return a coupling iteration as default, if no plottable variable exist yet.
            return new string[] { "Coupling Iteration" };
        }

        /// <summary>
        /// Gets a list of quantity (level) and level data names (e.g. Scb) of refinement nested chartable data (bottom-to-top) on the result file.
        /// </summary>
        /// <returns>Returns an array of strings containing the refinement nested qualifiers and level data name, or null if result file could not be read.</returns>
        public string[] GetAvailableRefinementDataLevelNames()
        {
            var availableRefinementLevels = this.GetAvailableRefinementLevels();

            if (availableRefinementLevels != null)
            {
                var resultFile = this.ResultFile;
                var refinementDataLevelNames = new List<string>();

                foreach (var availableRefinementLevel in availableRefinementLevels)
                {
                    // A name that is not known gives a null level, which is passed on to
                    // GetLevelDataNamesByLevel and also added to the list.
                    var refinementLevelName = this.LevelDataNameToLevel(availableRefinementLevel);

                    var refinementDataNames = resultFile.GetLevelDataNamesByLevel(refinementLevelName);
                    refinementDataLevelNames.Add(refinementLevelName);

                    if (refinementDataNames != null)
                    {
                        refinementDataLevelNames.AddRange(refinementDataNames);
                    }
                }

                return refinementDataLevelNames.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Resets the curve in the chart and its limitations.
        /// </summary>
        /// <param name="context">Contains the current context or null, when no context is available.</param>
        public void ResetCurve(IFullContext context)
        {
            ChartGenerator.ResetCurve(context, this.GetDataReference());
            // -1 marks that nothing is plotted, so the next UpdateCurve redraws from index 0. The
            // cached data is kept.
            this.lastPlottedIndex = -1;
            this.MinX = this.MaxX = this.MinY = this.MaxY = 0.0;
        }

        /// <summary>
        /// Transforms level data name to its corresponding level.
        /// </summary>
        /// <param name="levelDataName">The name to be converted to corresponding level.</param>
        /// <returns>The level corresponding to the levelDataName. If not found then returns null.</returns>
        public string LevelDataNameToLevel(string levelDataName)
        {
            var availableDataLevels = this.GetAvailableDataLevels();

            if (availableDataLevels != null)
            {
                var availableDataLevelsList = new List<string>(availableDataLevels);

                // A name that is itself a level maps to itself. Otherwise the first level that
                // lists it as level data wins.
                if (availableDataLevelsList.Contains(levelDataName))
                {
                    return levelDataName;
                }
                else
                {
                    var resultFile = this.ResultFile;

                    foreach (var availableDataLevel in availableDataLevels)
                    {
                        var levelDataNames = resultFile.GetLevelDataNamesByLevel(availableDataLevel);

                        if (levelDataNames != null)
                        {
                            var levelDataNamesList = new List<string>(levelDataNames);

                            if (levelDataNamesList.Contains(levelDataName))
                            {
                                return availableDataLevel;
                            }
                        }
                    }
                }
            }

            // Return null when the level data name is not known.
            return null;
        }

        /// <summary>
        /// Resets this instance of the chart variable.
        /// </summary>
        /// <param name="context">Contains the current context or null, when no context is available.</param>
        public void Reset(IFullContext context)
        {
            this.lastChartableDataIndex = null;
            this.chartableData = null;
            this.lastBaseLevelIndex = null;
            this.baseLevelIndices = null;
            this.lastBaseLevelDataIndex = null;
            this.lastBaseLevelDataIndicesIndex = null;
            this.baseLevelData = null;
            this.lastRefinementLevelDataIndex = null;
            this.refinementLevelData = null;
            // Clearing the caches makes the next Update rebuild them from index 0, and ResetCurve
            // clears the plotted curve.
            this.ResetCurve(context);
        }

        /// <summary>
        /// Updates this instance of the chart variable with the refreshed result file.
        /// </summary>
        /// <param name="context">Contains the current context or null, when no context is available.</param>
        public void ResultFileRefreshedHandler(IFullContext context)
        {
            ChartVariableEntity.Update(context, this, true);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Validates the display name of the chart variable.
        /// </summary>
        /// <param name="displayText">The new name</param>
        /// <param name="autoRename">If true, automatically rename the new object
        /// if there is already an existing variable with same name. Otherwise throw
        /// ArgumentException</param>
        /// <returns>Returns the updated name</returns>
        public string ValidateDisplayName(string displayText, bool autoRename)
        {
            var otherDisplayNames = new List<string>();

            var containingChartEntity = this.ContainingChartEntity;

            foreach (var variable in containingChartEntity.Variables)
            {
                // The entity itself is skipped, so only the other variables' names count as
                // conflicts.
                if (variable != this.GetDataReference())
                {
                    var chartVariableEntity = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(variable);

                    otherDisplayNames.Add(chartVariableEntity.DisplayText);
                }
            }

            return Utilities.ValidateDisplayName<ChartVariableEntity>(this.Container, this, displayText, autoRename, false, otherDisplayNames);
        }
        #endregion

        #region Non-public methods
        /// <summary>
        /// See the base class override.
        /// </summary>
        /// <param name="propertyChanges">New set of property values</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            base.HandlePropertyChanges(propertyChanges);

            foreach (var propertyKeyValuePair in propertyChanges)
            {
                switch (propertyKeyValuePair.Key)
                {
                    case "RefinementLevel":
                        // The refinement level has changed, therefore, the chart has to be recreated from scratch.
                        this.lastPlottedIndex = -1;
                        // Passing true makes this update create and remove the result file lock
                        // itself.
                        ChartVariableEntity.Update(CurrentContext.AsWriteContext, this, true);
                        SCRulesManager.GetInstance().ValidateChart(this.ContainingChart);
                        break;
                    case "DisplayText":
                    case "Color":
                    case "LineWidth":
                    case "SymbolSize":
                        ChartGenerator.UpdateVariableProperties(CurrentContext.AsWriteContext, this.GetDataReference(), propertyKeyValuePair.Key, propertyKeyValuePair.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Deletes an existing lock file.
        /// </summary>
        /// <param name="resultFileLock">The file name of the lock file.</param>
        private static void DeleteResultFileLock(string resultFileLock)
        {
            if (!string.IsNullOrEmpty(resultFileLock))
            {
                // Retries until the delete succeeds or the file is gone. Any exception other than
                // IOException leaves the loop and goes to the caller.
                while (File.Exists(resultFileLock))
                {
                    try
                    {
                        File.Delete(resultFileLock);
                    }
                    catch (IOException)
                    {
                        // In case the lock file is locked by the solver, i.e. it is beeing updated, take and try again.
                        // This will not lead to an infinite loop as the file becomes available shortly afterwards.
                        continue;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Spreads numberOfDataPoints evenly over (endValue - 1, endValue], so refinement points
        /// sit just before their base-level x value. Example: endValue 3 and 4 points give 2.25,
        /// 2.5, 2.75, 3.0. The last value always equals endValue, up to rounding. Zero points give
        /// an empty array, so the division by zero yields no values.
        /// </summary>
        private static double[] CalculateDataLevelValues(double endValue, uint numberOfDataPoints)
        {
            double startValue = endValue - 1.0;
            double stepSize = (endValue - startValue) / numberOfDataPoints;

            var dataLevelValues = new double[numberOfDataPoints];

            for (var i = 0; i < numberOfDataPoints; i++)
            {
                dataLevelValues[i] = startValue + ((i + 1) * stepSize);
            }

            return dataLevelValues;
        }

        private string GetUpdatedQuantityName()
        {
            string quantityName = this.QualifiedName;

            ConvergenceChartEntity ce = this.ContainingChartEntity;
            var variables = new List<string>(ce.GetAvailableVariables());

            if (variables.Contains(this.QualifiedName))
            {
                return quantityName;
            }

            // A QualifiedName not known to the chart is mapped through the migration table, when
            // there is one. Otherwise the name is returned unchanged.
            var compatibilityData = ListOperations.TryFirst<DataObject>(this.Container.GetDataObjectsByType("ChartableDataMigration145"));

            if (compatibilityData != null)
            {
                var mappingTable = compatibilityData.GetProperty("ChartVariableName145140Format") as Dictionary<string, string>;

                if (mappingTable != null && mappingTable.ContainsKey(this.QualifiedName))
                {
                    // The lookup is done only when the key exists, so quantityName keeps
                    // QualifiedName if the table has no entry for it.
                    mappingTable.TryGetValue(this.QualifiedName, out quantityName);
                }
            }

            return quantityName;
        }

        private void Update(IFullContext context, bool createResultFileLock)
        {
            // A null lastBaseLevelIndex marks a fresh or reset instance, set by the constructor
            // state, Reset or the catch below. All cursors and caches are created together so they
            // start at index 0.
            if (this.lastBaseLevelIndex == null)
            {
                this.lastChartableDataIndex = new Dictionary<string, Dictionary<string, uint>>();
                this.chartableData = new Dictionary<string, Dictionary<string, List<double>>>();
                this.lastBaseLevelIndex = new Dictionary<string, uint>();
                this.baseLevelIndices = new Dictionary<string, List<uint>>();
                this.lastBaseLevelDataIndex = new Dictionary<string, uint>();
                this.lastBaseLevelDataIndicesIndex = new Dictionary<string, uint>();
                this.baseLevelData = new Dictionary<string, List<double>>();
                this.lastRefinementLevelDataIndex = new Dictionary<string, Dictionary<string, uint>>();
                this.refinementLevelData = new Dictionary<string, Dictionary<string, List<double>>>();
            }

            string resultFileLock = null;

            try
            {
                // If the result file does not exist yet, the name check is skipped and the level
                // lookups below return null, so nothing is plotted.
                if ((this.ResultFile != null) && (this.ResultFile.Path != null) && File.Exists(this.ResultFile.Path))
                {
                    try
                    {
                        var chartableDataNames = this.ResultFile.GetChartableDataNames();

                        if ((chartableDataNames == null) || (!new List<string>(chartableDataNames).Contains(GetUpdatedQuantityName())))
                        {
                            // The chart variable does not fit to the result file.
                            return;
                        }
                    }
                    catch (IOException)
                    {
                        // Result file exists, but it might contain an error, i.e. no chartable data has been found yet.
                        return;
                    }
                }

                var refinementLevelName = this.LevelDataNameToLevel(this.RefinementLevel);
                var baseLevel = this.BaseLevel;
                var baseLevelName = this.BaseLevelName;

                if ((refinementLevelName != null) && (baseLevel != null) && (baseLevelName != null))
                {
                    var isParent = refinementLevelName == baseLevel;

                    // The update goes ahead only when the refinement level is the base level or
                    // one of its descendants. Otherwise the x axis cannot index the refinement
                    // data.
                    if ((!isParent) && this.ResultFile.Parents(refinementLevelName).Contains(baseLevel))
                    {
                        isParent = true;
                    }

                    if (isParent)
                    {
                        var resultFile = this.ResultFile;
                        int startIndex = -1;
                        int endIndex = -1;
                        var numberOfValues = resultFile.GetEndIndexByLevel(baseLevel);
                        uint lastIndex;

                        if (!this.lastBaseLevelIndex.TryGetValue(baseLevel, out lastIndex))
                        {
                            lastIndex = 0;
                            this.lastBaseLevelIndex.Add(baseLevel, lastIndex);
                        }

                        List<uint> baseLevelIndicesArray;

                        if (!this.baseLevelIndices.TryGetValue(baseLevel, out baseLevelIndicesArray))
                        {
                            baseLevelIndicesArray = new List<uint>();
                            this.baseLevelIndices.Add(baseLevel, baseLevelIndicesArray);
                        }

                        uint numberOfChartableValues = 0;

                        // GetEndIndexByLevel is read as a count: new entries are [lastIndex,
                        // numberOfValues - 1].
                        if (numberOfValues > lastIndex)
                        {
                            // Got new data on the base level.
                            if (createResultFileLock)
                            {
                                // The same lock path may be created several times in one update.
                                // CreateResultFileLock ignores the IOException from CreateNew, so
                                // repeat calls are harmless.
                                resultFileLock = this.CreateResultFileLock();
                            }

                            numberOfChartableValues = resultFile.SetChartInfo(this.GetUpdatedQuantityName(), baseLevel, lastIndex, numberOfValues - 1);
                            startIndex = (int)lastIndex;
                            endIndex = (int)numberOfValues - 1;

                            if (numberOfChartableValues > 0)
                            {
                                var indices = new uint[numberOfChartableValues];

                                if (resultFile.GetLevelIndices(indices) != 0)
                                {
                                    baseLevelIndicesArray.AddRange(indices);
                                    // The cursor moves forward only when the indices were really
                                    // read. Otherwise the same range is requested again on the
                                    // next update.
                                    this.lastBaseLevelIndex[baseLevel] = numberOfValues;
                                }
                            }
                        }

                        uint lastBaseLevelDataIndex;

                        if (!this.lastBaseLevelDataIndex.TryGetValue(baseLevelName, out lastBaseLevelDataIndex))
                        {
                            lastBaseLevelDataIndex = 0;
                            this.lastBaseLevelDataIndex.Add(baseLevelName, lastBaseLevelDataIndex);
                        }

                        List<double> baseLevelDataList;

                        if (!this.baseLevelData.TryGetValue(baseLevelName, out baseLevelDataList))
                        {
                            baseLevelDataList = new List<double>();
                            this.baseLevelData.Add(baseLevelName, baseLevelDataList);
                        }

                        uint lastBaseLevelDataIndicesIndex;

                        if (!this.lastBaseLevelDataIndicesIndex.TryGetValue(baseLevelName, out lastBaseLevelDataIndicesIndex))
                        {
                            lastBaseLevelDataIndicesIndex = 0;
                            this.lastBaseLevelDataIndicesIndex.Add(baseLevelName, lastBaseLevelDataIndicesIndex);
                        }

                        uint i;

                        if (baseLevel == baseLevelName)
                        {
                            // Special case when refinement level is the same as base level.
                            if (baseLevelIndicesArray.Count > lastBaseLevelDataIndicesIndex)
                            {
                                // Got new data on the base level which has to be synchronized for the base level data.
                                for (i = lastBaseLevelDataIndicesIndex; i < baseLevelIndicesArray.Count; i++)
                                {
                                    // When the x axis is the base level itself, the x value is the
                                    // 1-based position: index 0 is plotted at 1.
                                    baseLevelDataList.Add(baseLevelIndicesArray[(int)i] + 1);
                                }

                                this.lastBaseLevelDataIndicesIndex[baseLevelName] = (uint)baseLevelIndicesArray.Count;
                            }
                        }
                        else
                        {
                            if (numberOfValues > lastBaseLevelDataIndex)
                            {
                                // Got new data on the base level.
                                if (createResultFileLock)
                                {
                                    resultFileLock = this.CreateResultFileLock();
                                }

                                // SetChartInfo leaves the result file positioned on one query. If
                                // the earlier base-level query covered a different range, or never
                                // ran, it is issued again for this range so that the later reads
                                // match it.
                                if ((startIndex != lastBaseLevelDataIndex) || (endIndex != numberOfValues - 1))
                                {
                                    // Redo unfinished chartable data query.
                                    numberOfChartableValues = resultFile.SetChartInfo(this.GetUpdatedQuantityName(), baseLevel, lastBaseLevelDataIndex, numberOfValues - 1);
                                    startIndex = (int)lastBaseLevelDataIndex;
                                    endIndex = (int)numberOfValues - 1;
                                }

                                // Got new data on the base level which has to be synchronized for the base level data.
                                if (numberOfChartableValues > 0)
                                {
                                    var values = new double[numberOfValues - lastBaseLevelDataIndex];

                                    if (resultFile.GetLevelData(baseLevelName, baseLevel, values, lastBaseLevelDataIndex, numberOfValues - 1) != 0)
                                    {
                                        for (i = lastBaseLevelDataIndicesIndex; i < baseLevelIndicesArray.Count; i++)
                                        {
                                            // Entries in baseLevelIndicesArray are absolute
                                            // indices into the base level. Subtracting
                                            // lastBaseLevelDataIndex makes them relative to the
                                            // values window read above. This holds only while
                                            // every new index lies in [lastBaseLevelDataIndex,
                                            // numberOfValues - 1].
                                            baseLevelDataList.Add(values[(baseLevelIndicesArray[(int)i] - lastBaseLevelDataIndex)]);
                                        }

                                        this.lastBaseLevelDataIndex[baseLevelName] = numberOfValues;
                                        this.lastBaseLevelDataIndicesIndex[baseLevelName] = (uint)baseLevelIndicesArray.Count;
                                    }
                                }
                            }
                        }

                        Dictionary<string, List<double>> chartableDataDictionary;

                        if (!this.chartableData.TryGetValue(baseLevel, out chartableDataDictionary))
                        {
                            chartableDataDictionary = new Dictionary<string, List<double>>();
                            this.chartableData.Add(baseLevel, chartableDataDictionary);
                        }

                        List<double> chartableDataList;

                        if (!chartableDataDictionary.TryGetValue(refinementLevelName, out chartableDataList))
                        {
                            chartableDataList = new List<double>();
                            chartableDataDictionary.Add(refinementLevelName, chartableDataList);
                        }

                        Dictionary<string, uint> lastChartableDataIndexDictionary;

                        if (!this.lastChartableDataIndex.TryGetValue(baseLevel, out lastChartableDataIndexDictionary))
                        {
                            lastChartableDataIndexDictionary = new Dictionary<string, uint>();
                            this.lastChartableDataIndex.Add(baseLevel, lastChartableDataIndexDictionary);
                        }

                        uint lastChartableDataIndexValue;

                        if (!lastChartableDataIndexDictionary.TryGetValue(refinementLevelName, out lastChartableDataIndexValue))
                        {
                            lastChartableDataIndexValue = 0;
                            lastChartableDataIndexDictionary.Add(refinementLevelName, lastChartableDataIndexValue);
                        }

                        Dictionary<string, List<double>> refinementLevelDataDictionary;

                        if (!this.refinementLevelData.TryGetValue(baseLevelName, out refinementLevelDataDictionary))
                        {
                            refinementLevelDataDictionary = new Dictionary<string, List<double>>();
                            this.refinementLevelData.Add(baseLevelName, refinementLevelDataDictionary);
                        }

                        List<double> refinementLevelDataList;

                        if (!refinementLevelDataDictionary.TryGetValue(refinementLevelName, out refinementLevelDataList))
                        {
                            refinementLevelDataList = new List<double>();
                            refinementLevelDataDictionary.Add(refinementLevelName, refinementLevelDataList);
                        }

                        Dictionary<string, uint> lastRefinementLevelDataIndexDictionary;

                        if (!this.lastRefinementLevelDataIndex.TryGetValue(baseLevelName, out lastRefinementLevelDataIndexDictionary))
                        {
                            lastRefinementLevelDataIndexDictionary = new Dictionary<string, uint>();
                            this.lastRefinementLevelDataIndex.Add(baseLevelName, lastRefinementLevelDataIndexDictionary);
                        }

                        uint lastRefinementLevelDataIndexValue;

                        if (!lastRefinementLevelDataIndexDictionary.TryGetValue(refinementLevelName, out lastRefinementLevelDataIndexValue))
                        {
                            lastRefinementLevelDataIndexValue = 0;
                            lastRefinementLevelDataIndexDictionary.Add(refinementLevelName, lastRefinementLevelDataIndexValue);
                        }

                        // Only base-level entries that have both an index and an x value can be
                        // plotted. Counting up to the smaller of the two keeps the refinement loop
                        // in step when one list has advanced further than the other.
                        var minValue = (uint)Math.Min(baseLevelIndicesArray.Count, baseLevelDataList.Count);

                        if (refinementLevelName == baseLevel)
                        {
                            // Special case base level equals refinement level.
                            if (numberOfValues > lastChartableDataIndexValue)
                            {
                                // Got new data on the base level.
                                if (createResultFileLock)
                                {
                                    resultFileLock = this.CreateResultFileLock();
                                }

                                // This re-issues the chartable data query when the range of the
                                // last SetChartInfo call differs from the range still missing for
                                // this refinement level. GetChartableData then reads the right
                                // window.
                                if ((startIndex != lastChartableDataIndexValue) || (endIndex != numberOfValues - 1))
                                {
                                    // Redo unfinished chartable data query.
                                    numberOfChartableValues = resultFile.SetChartInfo(this.GetUpdatedQuantityName(), baseLevel, lastChartableDataIndexValue, numberOfValues - 1);
                                }

                                if (numberOfChartableValues > 0)
                                {
                                    var chartableValues = new double[numberOfChartableValues];

                                    if (resultFile.GetChartableData(chartableValues) != 0)
                                    {
                                        chartableDataList.AddRange(chartableValues);
                                    }
                                }

                                // The cursor moves to numberOfValues even when GetChartableData
                                // returned 0, so that range is not read again.
                                lastChartableDataIndexDictionary[refinementLevelName] = numberOfValues;
                            }

                            if (minValue > lastRefinementLevelDataIndexValue)
                            {
                                // Got new data on the refinement level.
                                for (i = lastRefinementLevelDataIndexValue; i < minValue; i++)
                                {
                                    refinementLevelDataList.Add(baseLevelDataList[(int)i]);
                                }

                                lastRefinementLevelDataIndexDictionary[refinementLevelName] = minValue;
                            }
                        }
                        else
                        {
                            if (minValue > lastRefinementLevelDataIndexValue)
                            {
                                // Reached data set get the chartable data on the refinement level which corresponds to the requested base level index.
                                if (createResultFileLock)
                                {
                                    resultFileLock = this.CreateResultFileLock();
                                }

                                for (i = lastRefinementLevelDataIndexValue; i < minValue; i++)
                                {
                                    numberOfChartableValues = resultFile.SetChartInfoForRefinement(this.GetUpdatedQuantityName(), baseLevel, baseLevelIndicesArray[(int)i], refinementLevelName);

                                    if (numberOfChartableValues > 0)
                                    {
                                        var chartableValues = new double[numberOfChartableValues];

                                        if (resultFile.GetChartableData(chartableValues) != 0)
                                        {
                                            // Got chartable data.
                                            chartableDataList.AddRange(chartableValues);

                                            // Extrapolate the refinement level data based on the base level data.
                                            var endValue = baseLevelDataList[(int)i];
                                            // Each base-level entry i gets as many x values as the
                                            // refinement returned for it, ending at that entry's
                                            // base-level value. The curve's x and y lists
                                            // therefore grow by the same count.
                                            var extrapolatedValues = ChartVariableEntity.CalculateDataLevelValues(endValue, numberOfChartableValues);
                                            refinementLevelDataList.AddRange(extrapolatedValues);
                                        }
                                    }

                                    // Both cursors advance per base-level entry, even when no
                                    // chartable values came back for it, so an empty entry is not
                                    // queried again on the next update.
                                    lastChartableDataIndexDictionary[refinementLevelName] = i + 1;
                                    lastRefinementLevelDataIndexDictionary[refinementLevelName] = i + 1;
                                }
                            }
                        }

                        // The lock is removed before the curve is redrawn, so the solver is held
                        // up only while the result file is being read.
                        if (resultFileLock != null)
                        {
                            ChartVariableEntity.DeleteResultFileLock(resultFileLock);
                        }

                        this.UpdateCurve(context, refinementLevelDataList, chartableDataList, baseLevelName, this.GetUpdatedQuantityName(), refinementLevelName);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure drops all cached data and cursors. The next Update rebuilds
                // everything from index 0, because lastBaseLevelIndex is null. The lock is removed
                // and the exception goes on to the caller.
                this.lastChartableDataIndex = null;
                this.chartableData = null;
                this.lastBaseLevelIndex = null;
                this.baseLevelIndices = null;
                this.lastBaseLevelDataIndex = null;
                this.lastBaseLevelDataIndicesIndex = null;
                this.baseLevelData = null;
                this.lastRefinementLevelDataIndex = null;
                this.refinementLevelData = null;

                // resultFileLock may still be null here. DeleteResultFileLock returns at once for
                // null or empty.
                ChartVariableEntity.DeleteResultFileLock(resultFileLock);

                throw;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void UpdateCurve(IFullContext context, IList<double> dataX, IList<double> dataY, params string[] labels)
        {
            // lastPlottedIndex is -1 when nothing has been drawn yet, so the first update starts
            // at 0.
            var fromIndex = this.lastPlottedIndex + 1;
            // Only points that have both x and y are counted, so a longer x or y list never plots
            // unmatched values.
            var toIndex = Math.Min(dataX.Count, dataY.Count) - 1;

            // Only the number of labels is traced. The labels themselves are not passed to the
            // chart.
            Trace.Write(labels.Length);

            if (toIndex >= fromIndex)
            {
                // Under Mono the curve is drawn only when charts are shown. Otherwise
                // lastPlottedIndex is not advanced, so the full range is drawn once charts become
                // visible.
                if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono)
                {
                    if (Addin.ShowCharts(this.Container.ContainerReference))
                    {
                        // The full lists are passed each time. fromIndex and toIndex only decide
                        // whether there is anything new to draw.
                        ChartGenerator.UpdateCurve(context, this.GetDataReference(), dataX, dataY);
                        this.lastPlottedIndex = toIndex;
                    }
                }
                else
                {
                    ChartGenerator.UpdateCurve(context, this.GetDataReference(), dataX, dataY);
                    this.lastPlottedIndex = toIndex;
                }
            }
        }

        private string CreateResultFileLock()
        {
            // Unlike ResultFile, this casts directly and throws if the component is missing or of
            // another type.
            var cm = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference);
            var resultFileLock = cm.FilesHandler.ResultFileLockPath;

            if (!string.IsNullOrEmpty(resultFileLock))
            {
                try
                {
                    // FileMode.CreateNew throws if the file already exists, so an existing lock is
                    // left as it is.
                    new FileStream(resultFileLock, FileMode.CreateNew).Dispose();
                }
                catch (IOException)
                {
                    // The strong assumption is, that the file already exists. In case that this
                    // is not the truth, the chart will probably not update.
                }
            }

            return resultFileLock;
        }
        #endregion
    }
}
