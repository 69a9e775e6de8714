/*
 * Defines the tradeoff chart entity, which opens in Pareto-front mode and maps each axis to a data
 * reference. Its constructor tells the inherited restrictions which parameter kinds each axis
 * accepts, and the Cache override hands the base class this chart's own samples cache.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Tradeoff chart: the Pareto fronts of an optimization, plotted on the parameters its axes
    /// name (X, Y and, in 3D mode, Z).
    /// </summary>
    [DXChart(enumChartType.TradeoffChart, IconName = "DXTradeoffChart")]
    [DataEntity(EntityType, Label = "Tradeoff", IsParameterizable = false, Exposure = ExposureLevel.View)]
    public class TradeoffChartDataObject : BaseSamplesChartDataObject
    {
        public const string EntityType = "TradeoffChart";
        public const string ChartTypeName = "Tradeoff";

        [Spec(Exposure = ExposureLevel.Public, Access = SpecAccess.Write)]
        public Dictionary<ChartAxes, DataReference> Axes;

        /// <summary>
        /// Each chart gets its own cache, created with the object and never replaced because it is
        /// readonly.
        /// </summary>
        private readonly SamplesDataCache _cache = new SamplesDataCache();

        public TradeoffChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            _mode = enumSamplesChartModes.ParetoFront;
            // The capacity of 3 allows one entry per axis: X, Y and Z.
            Axes = new Dictionary<ChartAxes, DataReference>(3);
            SupportAxes = true;
            AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter);
            AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter);
            // Only Z may be left unassigned, so a 2D chart keeps just X and Y.
            AxesRestrictions.Add(ChartAxes.ZAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeUnassigned);
        }

        /// <summary>
        /// Returns the same instance on every call.
        /// </summary>
        protected override ISamplesDataCache Cache
        {
            get { return _cache; }
        }
    }
}
