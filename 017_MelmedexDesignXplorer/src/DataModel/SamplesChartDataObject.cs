/*
 * Defines the samples chart entity, its applicability rules and its data cache. The chart marks
 * itself out of date when Mode, the Pareto front count, coloring or infeasible-point display
 * change. SamplesDataCache clears the cached labels, colors or data those changes affect, and
 * UpdateChartVariables hands the cache contents to the base chart. Charts persisted before version
 * 2 are handled on their first Update: they count as out of date unless the stored Pareto front
 * time stamp still matches, and a migration message is published once the update leaves them up to
 * date.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    [DXChart(enumChartType.Samples, IconName = "DXSamplesChart")]
    [DataEntity(EntityType, Label = "Samples", IsParameterizable = false, MemberApplicabilityHandler = typeof(SamplesChartDataObjectMemberApplicabilityHandler),Exposure = ExposureLevel.View)]
    public class SamplesChartDataObject : BaseSamplesChartDataObject
    {
        public const string EntityType = "SamplesChart";
        public const string ChartTypeName = "Samples";

        #region Variable Declarations

        /// <summary>
        /// Set while loading data persisted below version 2 and cleared once Update settles the
        /// migration; while it is set, Version reports the persisted version instead of 2.
        /// </summary>
        private bool _stillAtVersion1;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is called when the entity is created.
        /// </summary>
        /// <param name="name">The name of the entity to be created.</param>
        public SamplesChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }
        #endregion

        /// <summary>
        /// One cache instance for the lifetime of the chart, returned by the Cache override.
        /// </summary>
        private readonly SamplesDataCache _cache = new SamplesDataCache();
        protected override ISamplesDataCache Cache
        {
            get { return _cache; }
        }

        public override int Version
        {
            get
            {
                if (_stillAtVersion1)
                    return PersistedVersion;
                return 2;
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
                                                           IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            // Older data is flagged and marked out of date, so the next Update either confirms the
            // stored fronts or recomputes them.
            if (PersistedVersion < 2)
            {
                _stillAtVersion1 = true;
                IsUpToDate = false;
            }
        }

        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {

            // Any of these four properties marks the chart out of date before the base class
            // processes the changes; the cache clears the matching pieces in ScanChanges.
            if (propertyChanges.ContainsKey("ColoringMethod") || 
                propertyChanges.ContainsKey("Mode") ||
                propertyChanges.ContainsKey("NumberOfParetoFront") ||
                propertyChanges.ContainsKey("ShowInfeasiblePoints"))
            {
                IsUpToDate = false;
            }

            base.HandlePropertyChanges(propertyChanges);
        }

        public override DataSpec GetTranslatedDataSpec(string propertyname)
        {
            if (propertyname == "NumberOfParetoFront")
            {
                // The spec is cloned before Max is set, so the type's shared member spec keeps its
                // own limit and only this copy is capped at _numberOfAvailableParetoFront.
                IntegerSpec<uint> spec = TypeSpec.GetMember(propertyname).Clone() as IntegerSpec<uint>;
                spec.Max = _numberOfAvailableParetoFront;
                return spec;
            }
            return base.GetTranslatedDataSpec(propertyname);
        }

        #region Properties
        /// <summary>
        /// Coloring Mode property
        /// </summary>
        [Spec(Label = "Mode", Exposure = ExposureLevel.View, Group = "Chart", OptionLabels = new string[] { "Candidates", "Pareto Fronts" }, Default = enumSamplesChartModes.ParetoFront)]
        public enumSamplesChartModes Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }


        /// <summary>
        /// Number of Pareto Fronts to Show
        /// </summary>
        [Spec(Label = "Number of Pareto Fronts to Show", Exposure = ExposureLevel.View, Group = "Chart", Presentation = "Slider", Default = null, Min = 1)]
        public uint? NumberOfParetoFront
        {
            // A null value hides the property, because the applicability handler offers it only
            // when it has a value.
            get { return _numberOfParetoFront; }
            set { _numberOfParetoFront = value; }
        }


        /// <summary>
        /// Coloring Method property
        /// </summary>
        [Spec(Label = "Coloring method", Exposure = ExposureLevel.View, Group = "Chart", OptionLabels = new string[] { "by Pareto Front", "by Samples" }, Default = enumChartColoringMethods.ColoringPerFront)]
        public enumChartColoringMethods ColoringMethod
        {
            get { return _coloringMethod; }
            set { _coloringMethod = value; }
        }
        #endregion

        [Spec(Label = "Show Infeasible Points", Exposure = ExposureLevel.View, Group = "Chart", Default = false)]
        public bool ShowInfeasiblePoints
        {
            get { return _showInfeasiblePoints; }
            set { _showInfeasiblePoints = value; }
        }

        #region Methods

        public override void Create(IFullContext context, DataReference model)
        {
            _title = Message.Format("Samples Chart");
            base.Create(context, model);
        }

        /// <summary>
        /// Update Method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="modifiedProperties">A list of properties changing as a result of the update.</param>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {        

            if (_stillAtVersion1)
            {
                IsUpToDate = false;
                // The optimization model's ID_SampleSet setting is read so its Pareto front time
                // stamp can be compared with the one stored on this chart.
                var om = context.Project.Bind<OptimizationModelDataObject>(Model);
                var sampleSet = (ISampleSet) om.AdaptedObject.get_Setting("ID_SampleSet");
                if (sampleSet != null && sampleSet.ParetoFrontMethod != null)
                {
                    IDXParetoFrontMethod pfm = sampleSet.ParetoFrontMethod as IDXParetoFrontMethod;
                    // On a matching time stamp the chart is marked up to date and the flag is
                    // cleared, so the check after base.Update publishes nothing.
                    if (pfm.TimeStamp == ParetoFrontsTimeStamp)
                    {
                        IsUpToDate = true;
                        _stillAtVersion1 = false;
                    }
                }
            }
            base.Update(context, modifiedProperties);
            
            // Reached only when there was no sample set or front method, or the time stamps
            // differed, and the base update then left the chart up to date; clearing the flag
            // right after keeps the message to one publication.
            if (IsUpToDate && _stillAtVersion1)
            {
                PublishMigrationMessage(context);
                _stillAtVersion1 = false;
            }
        }

        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);

            // The four properties are read from the source under its container's read lock;
            // NumberOfParetoFront is cast to uint?, so a null count is copied as null.
            using (context.ContainerReadLock(sourceChart.Container))
            {
                Mode = (enumSamplesChartModes) context.Project.GetProperty(sourceChart, "Mode");
                NumberOfParetoFront = (uint?) context.Project.GetProperty(sourceChart, "NumberOfParetoFront");
                ShowInfeasiblePoints = (bool) context.Project.GetProperty(sourceChart, "ShowInfeasiblePoints");
                ColoringMethod = (enumChartColoringMethods) context.Project.GetProperty(sourceChart, "ColoringMethod");
            }            
        }

        #endregion

        protected override void UpdateChartVariables(IFullContext context)
        {
            base.UpdateChartVariables(context);

            // The cache's data, labels and colors are passed on only after the base chart
            // variables are updated.
            UpdateDataAndStyle(context, Cache.Data, Cache.SamplesLabels, Cache.SamplesColors);
        }
    }

    public static class SamplesChartDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            //make a new list to work with from the initial members
            List<string> applicableMemberList = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // Mode is always offered; the Pareto front count only when it has a value, coloring
            // only in Pareto front mode, and infeasible-point display only when the data reports
            // infeasible points.
            applicableMemberList.Add("Mode");
            if ((((uint?)data["NumberOfParetoFront"])).HasValue)
                applicableMemberList.Add("NumberOfParetoFront");

            if (((enumSamplesChartModes)data["Mode"]) == enumSamplesChartModes.ParetoFront)
            {
                applicableMemberList.Add("ColoringMethod");
            }

            // HasInfeasible must be present in the data dictionary as a boolean, like
            // NumberOfParetoFront and Mode.
            if ((bool)data["HasInfeasible"])
            {
                applicableMemberList.Add("ShowInfeasiblePoints");
            }

            return applicableMemberList.ToArray();
        }
    }

    public class SamplesDataCache : SamplesDataCacheDefaultImpl
    {
        /// <summary>
        /// Clears cached pieces only when the base scan reports a change, and returns false in
        /// every case, whatever the base returned.
        /// </summary>
        public override bool ScanChanges(BaseSamplesChartDataObject chart, List<string> modifiedProperties)
        {
            if (base.ScanChanges(chart, modifiedProperties))
            {

                // A Mode or front count change discards labels, colors and data; a coloring or
                // infeasible-point change discards only colors.
                if (modifiedProperties.Contains("Mode"))
                {
                    SamplesLabels = new List<string>();
                    SamplesColors = new List<Color>();
                    Data = null;
                }

                if (modifiedProperties.Contains("ColoringMethod"))
                {
                    SamplesColors = new List<Color>();
                }

                if (modifiedProperties.Contains("NumberOfParetoFront"))
                {
                    SamplesLabels = new List<string>();
                    SamplesColors = new List<Color>();
                    Data = null;
                }

                if (modifiedProperties.Contains("ShowInfeasiblePoints"))
                {
                    SamplesColors = new List<Color>();
                }
            }
            return false;
        }
    }
}
