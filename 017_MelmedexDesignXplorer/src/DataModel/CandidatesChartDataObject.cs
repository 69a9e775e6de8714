/*
 * Builds the point set for a chart of optimization candidates from a shared data cache laid out as
 * consecutive blocks: displayable samples, an optional starting point, candidates, custom
 * candidates, then verified candidates. The public Show* flags pick which blocks are plotted,
 * while the protected Has* flags record which blocks the cache actually holds;
 * UpdateChartVariables refreshes the Has* flags, slices the visible blocks and signals any flag
 * changes. Update computes where verified candidates begin in the plotted list, and that index is
 * persisted with the chart and read back by GetCurrentChartPointQualifier to label each selected
 * point as coming from the response surface or from verification.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Graphics.Controller;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Color = Melmedex.Utilities.Color;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A chart showing candidates provided by a response surface optimization.
    /// </summary>
    [DataEntity(EntityType,
        MemberApplicabilityHandler = typeof(CandidatesChartDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Label = "Candidates",
        Exposure = ExposureLevel.Normal)]
    [DXChart(enumChartType.CL_DXSamplesChart, IconName = "DXSamplesChart")]
    public class CandidatesChartDataObject : BaseSamplesChartDataObject
    {
        public const string EntityType = "CandidatesChart";

        public const string ChartTypeName = "Candidates";

        /// <summary>
        /// Concrete cache behind the Cache property; UpdateChartVariables casts Cache back to this
        /// type to read the verified and custom candidate counts, which the base cache interface
        /// does not supply.
        /// </summary>
        private readonly CandidatesDataCache _cache = new CandidatesDataCache();

        /// <summary>
        /// Position in the plotted point list at which verified candidates start, found by summing
        /// the sizes of the visible blocks before them. It is recomputed in Update only for
        /// response surface based optimizations and otherwise keeps its earlier or persisted value.
        /// </summary>
        private uint _firstVerifiedIndex;

        /// <inheritdoc />
        public CandidatesChartDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // Starts the chart in candidates mode with per-sample coloring and infeasible points
            // visible.
            _mode = enumSamplesChartModes.Candidates;
            _coloringMethod = enumChartColoringMethods.ColoringPerSample;
            _showInfeasiblePoints = true;
        }

        /// <inheritdoc />
        protected override ISamplesDataCache Cache
        {
            get { return _cache; }
        }

        [Spec(Label = "Show Samples", Default = false, Group = "Chart", Exposure = ExposureLevel.Normal)]
        public bool ShowSamples;

        [Spec(Label = "Show Candidates", Default = true, Group = "Chart", Exposure = ExposureLevel.Normal)]
        public bool ShowCandidates;

        [Spec(Label = "Show Verified Candidates", Default = true, Group = "Chart", Exposure = ExposureLevel.Normal)]
        public bool ShowVerifiedCandidates;

        [Spec(Label = "Show Starting Point", Default = true, Group = "Chart", Exposure = ExposureLevel.Normal)]
        public bool ShowStartingPoint;

        [Spec(Label = "Show Custom Candidates", Default = true, Group = "Chart", Exposure = ExposureLevel.Normal)]
        public bool ShowCustomCandidates;

        [Spec(Label = "Coloring Method", Default = enumCandidatesColoringMethods.ColoringPerPointType, Group = "Chart", OptionLabels = new[]{ "by Candidate Type", "by Source Type" }, Exposure = ExposureLevel.Normal)]
        public enumCandidatesColoringMethods CandidatesColoringMethod
        {
            get { return _candidatesColoringMethod; }
            set { _candidatesColoringMethod = value; }
        }

        /// <summary>
        /// These Has* flags mirror what the cache contains, not user choices; UpdateChartVariables
        /// is the only code here that sets them, and it signals a property change whenever one
        /// flips.
        /// </summary>
        [Spec(Default = false, Exposure = ExposureLevel.Protected)]
        public bool HasSamples;

        [Spec(Default = false, Exposure = ExposureLevel.Protected)]
        public bool HasCandidates;

        [Spec(Default = false, Exposure = ExposureLevel.Protected)]
        public bool HasVerifiedCandidates;

        [Spec(Default = false, Exposure = ExposureLevel.Protected)]
        public bool HasStartingPoint;

        [Spec(Default = false, Exposure = ExposureLevel.Protected)]
        public bool HasCustomCandidates;

        /// <inheritdoc />
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Any visibility or coloring change marks the chart stale so the next update rebuilds
            // the filtered series; all other keys go only to the base handler.
            if (propertyChanges.ContainsKey("ShowSamples") ||
                propertyChanges.ContainsKey("ShowCandidates") ||
                propertyChanges.ContainsKey("ShowStartingPoint") ||
                propertyChanges.ContainsKey("ShowVerifiedCandidates") ||
                propertyChanges.ContainsKey("ShowCustomCandidates") ||
                propertyChanges.ContainsKey("CandidatesColoringMethod"))
                IsUpToDate = false;

            base.HandlePropertyChanges(propertyChanges);
        }

        /// <inheritdoc />
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            // Stored as uint alongside the base data so a reloaded chart can classify points
            // before Update runs again.
            dataPairs.Add("FirstVerifiedIndex", _firstVerifiedIndex);
        }

        /// <inheritdoc />
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            object firstVerifiedIndex;
            // If the key is absent, the field keeps its current value (zero on a fresh object), so
            // every point index counts as verification output until Update recomputes it.
            if(dataPairs.TryGetValue("FirstVerifiedIndex", out firstVerifiedIndex))
                _firstVerifiedIndex = Convert.ToUInt32(firstVerifiedIndex);
        }

        /// <inheritdoc />
        public override void Create(IFullContext context, DataReference model)
        {
            // The title is set before base.Create runs.
            _title = Message.Format("Candidate Points");
            base.Create(context, model);
        }

        /// <inheritdoc />
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            // The sum follows the block order the cache uses, counting a block only when it is
            // shown. Example: 10 samples shown, starting point present and shown, 3 candidates and
            // 2 custom candidates shown gives 10 + 1 + 3 + 2 = 16, so plotted points 16 and up are
            // verified candidates.
            base.Update(context, modifiedProperties);
            if(_cache.IsResponseSurfaceBasedOptimization)
                _firstVerifiedIndex = (uint)((ShowSamples ? _cache.NumberOfDisplayableSamples : 0) +
                                             (HasStartingPoint && ShowStartingPoint ? 1 : 0) +
                                             (ShowCandidates ? _cache.NumberOfCandidates : 0) +
                                             (ShowCustomCandidates ? _cache.NumberOfCustomCandidates : 0));
        }

        /// <inheritdoc />
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            base.DuplicateProperties(context, sourceChart);
            // The source chart's container is read-locked while its six display settings are
            // copied; the casts expect the stored values to be a bool or the coloring enum, and
            // throw otherwise.
            using (context.ContainerReadLock(sourceChart.Container))
            {
                ShowSamples = (bool)context.Project.GetProperty(sourceChart, "ShowSamples");
                ShowCandidates = (bool)context.Project.GetProperty(sourceChart, "ShowCandidates");
                ShowVerifiedCandidates = (bool)context.Project.GetProperty(sourceChart, "ShowVerifiedCandidates");
                ShowStartingPoint = (bool)context.Project.GetProperty(sourceChart, "ShowStartingPoint");
                ShowCustomCandidates = (bool)context.Project.GetProperty(sourceChart, "ShowCustomCandidates");
                CandidatesColoringMethod = (enumCandidatesColoringMethods)context.Project.GetProperty(sourceChart, "CandidatesColoringMethod");
            }
        }

        /// <inheritdoc />
        protected override void UpdateChartVariables(IFullContext context)
        {
            base.UpdateChartVariables(context);
            // Nothing is recomputed unless the cache reports stale division labels, variables or
            // variable colors.
            if (Cache.DivisionLabelsNeedUpdate || Cache.VarsNeedUpdate || Cache.VarColorsNeedUpdate)
            {
                // Capacity five matches the five Has* flags that can be reported.
                List<string> updatedProperties = new List<string>(5);
                bool hasSamples = Cache.NumberOfDisplayableSamples != 0;
                if (hasSamples != HasSamples)
                {
                    updatedProperties.Add("HasSamples");
                    HasSamples = hasSamples;
                }
                bool hasCandidates = Cache.NumberOfCandidates != 0;
                if (hasCandidates != HasCandidates)
                {
                    updatedProperties.Add("HasCandidates");
                    HasCandidates = hasCandidates;
                }
                bool hasStartingPoint = Cache.HasStartingPoint;
                if (hasStartingPoint != HasStartingPoint)
                {
                    updatedProperties.Add("HasStartingPoint");
                    HasStartingPoint = hasStartingPoint;
                }
                int numberOfVerifiedCandidates = ((CandidatesDataCache)Cache).NumberOfVerifiedCandidates;
                bool hasVerifiedCandidates = numberOfVerifiedCandidates > 0;
                if (hasVerifiedCandidates != HasVerifiedCandidates)
                {
                    updatedProperties.Add("HasVerifiedCandidates");
                    HasVerifiedCandidates = hasVerifiedCandidates;
                }
                int numberOfCustomCandidates = ((CandidatesDataCache)Cache).NumberOfCustomCandidates;
                bool hasCustomCandidates = numberOfCustomCandidates > 0;
                if (hasCustomCandidates != HasCustomCandidates)
                {
                    updatedProperties.Add("HasCustomCandidates");
                    HasCustomCandidates = hasCustomCandidates;
                }
                // A block appearing or disappearing changes the value ranges, so the cache is told
                // to reset its filter bounds.
                if (updatedProperties.Count > 0)
                    Cache.ResetFilterBounds = true;

                // A block that does not exist counts as shown; when every existing block is shown,
                // the cache's full data, labels and colors go to the chart without copying.
                if ((!HasSamples || ShowSamples) &&
                    (!HasCandidates || ShowCandidates) &&
                    (!HasStartingPoint || ShowStartingPoint) &&
                    (!HasVerifiedCandidates ||ShowVerifiedCandidates) &&
                    (!HasCustomCandidates || ShowCustomCandidates))
                    UpdateDataAndStyle(context, Cache.Data, Cache.SamplesLabels, Cache.SamplesColors);
                else
                {
                    // Otherwise fresh per-variable lists are filled with only the visible blocks,
                    // keeping data, labels and colors aligned point by point.
                    List<string> labels = new List<string>();
                    List<Color> colors = new List<Color>();
                    int numVars = Cache.ParamRef.Length;
                    List<double>[] data = new List<double>[numVars];
                    for (int i = 0; i < numVars; i++)
                        data[i] = new List<double>();
                    // The index walks the cache's block layout and advances past a hidden block
                    // too, so each later block is sliced from its true offset. Example: 10 samples
                    // hidden, starting point shown gives the slice at index 10, and candidates
                    // then begin at 11.
                    int index = 0;
                    if (HasSamples)
                    {
                        int numDisplayableSamples = (int)Cache.NumberOfDisplayableSamples;
                        if (ShowSamples)
                        {
                            labels.AddRange(Cache.SamplesLabels.GetRange(index, numDisplayableSamples));
                            colors.AddRange(Cache.SamplesColors.GetRange(index, numDisplayableSamples));
                            for (int i = 0; i < numVars; i++)
                                data[i].AddRange(Cache.Data[i].GetRange(index, numDisplayableSamples));
                        }
                        // The count is cast from the cache's value to int for GetRange; the slice
                        // assumes the cache lists hold at least index plus that many entries.
                        index += numDisplayableSamples;
                    }
                    if (HasStartingPoint)
                    {
                        if (ShowStartingPoint)
                        {
                            labels.AddRange(Cache.SamplesLabels.GetRange(index, 1));
                            colors.AddRange(Cache.SamplesColors.GetRange(index, 1));
                            for (int i = 0; i < numVars; i++)
                                data[i].AddRange(Cache.Data[i].GetRange(index, 1));
                        }
                        ++index;
                    }
                    if (HasCandidates)
                    {
                        int numCandidates = (int)Cache.NumberOfCandidates;
                        if (ShowCandidates)
                        {
                            labels.AddRange(Cache.SamplesLabels.GetRange(index, numCandidates));
                            colors.AddRange(Cache.SamplesColors.GetRange(index, numCandidates));
                            for (int i = 0; i < numVars; i++)
                                data[i].AddRange(Cache.Data[i].GetRange(index, numCandidates));
                        }
                        index += numCandidates;
                    }
                    if(HasCustomCandidates)
                    {
                        // Custom and verified counts come from the counts read earlier in this
                        // method, not from a fresh read of the cache.
                        int numCustomCandidates = numberOfCustomCandidates;
                        if (ShowCustomCandidates)
                        {
                            labels.AddRange(Cache.SamplesLabels.GetRange(index, numCustomCandidates));
                            colors.AddRange(Cache.SamplesColors.GetRange(index, numCustomCandidates));
                            for (int i = 0; i < numVars; i++)
                                data[i].AddRange(Cache.Data[i].GetRange(index, numCustomCandidates));
                        }
                        index += numCustomCandidates;
                    }
                    // Verified candidates are the last block, so the index is not advanced after
                    // them.
                    if (HasVerifiedCandidates)
                    {
                        int numVerifiedCandidates = numberOfVerifiedCandidates;
                        if (ShowVerifiedCandidates)
                        {
                            labels.AddRange(Cache.SamplesLabels.GetRange(index, numVerifiedCandidates));
                            colors.AddRange(Cache.SamplesColors.GetRange(index, numVerifiedCandidates));
                            for (int i = 0; i < numVars; i++)
                                data[i].AddRange(Cache.Data[i].GetRange(index, numVerifiedCandidates));
                        }
                    }
                    // Filtered lists replace the chart data only on this path; the full-cache path
                    // above keeps the cache's own lists.
                    UpdateDataAndStyle(context, data, labels, colors);
                }
                // Property changes are signaled after the chart data is updated, under the
                // container's write lock, and only for flags that actually flipped.
                if (updatedProperties.Count > 0)
                    using (Container.LockForWrites(context))
                        base.SignalPropertyChanges(updatedProperties);
            }
        }

        /// <inheritdoc />
        protected override void DetermineTheNumberOfParetoFrontsToShow()
        {
            // Every available Pareto front is shown, instead of the narrower choice the base rule
            // could make.
            _numberOfParetoFront = _numberOfAvailableParetoFront;
        }

        /// <inheritdoc />
        public override ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
        {
            ChartPointQualifier chartPointQualifier = base.GetCurrentChartPointQualifier(context, entity, qualifier);
            // A null from the base passes through unchanged.
            if (chartPointQualifier == null)
                return null;
            // The output source is only set when verified candidates are shown; otherwise the
            // qualifier keeps whatever the base set.
            if (ShowVerifiedCandidates)
            {
                DataPointQualifier dataPointQualifier = qualifier as DataPointQualifier;
                if (dataPointQualifier != null)
                {
                    uint pointIndex = dataPointQualifier.Index;
                    // Indices below the first verified index are response surface values and the
                    // rest are verification values; with the first verified index at 16, point 15
                    // is marked response surface and point 16 verification.
                    chartPointQualifier.ValuesOutputSource = pointIndex < _firstVerifiedIndex ? OutputSource.OUTPUT_SOURCE_RESPONSE_SURFACE : OutputSource.OUTPUT_SOURCE_VERIFICATION;
                }
            }
            return chartPointQualifier;
        }
    }
}
