/*
 * Defines the convergence criteria monitoring chart, registered both as a chart type and as a data
 * entity. Its localized title is formatted once, in the static constructor, and copied into each
 * instance. Instances turn off axis support and the enabling of inputs and outputs. Every update
 * ends with IsUpToDate set to true after the base update. After loading, PostLoad resolves the
 * method of the chart's optimization model and hands it to the base PostLoad overload.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System.Diagnostics.CodeAnalysis;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.MetaModelManager;
    [DXChart(enumChartType.ConvergenceCriteria, IconName = "DXConvergenceCriteriaChart")]
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(BaseChartNoDisplayParameterFullNameFilter), IsParameterizable = false, Exposure = ExposureLevel.Normal, Label = "Convergence Criteria")]
    [SuppressMessage("Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling", Justification = "The complexity is due to the nature of this code.")]
    public class ConvergenceCriteriaChartDataObject : BaseMonitoringChartDataObject, IPostLoadableEntity
    {
        public const string EntityType = "ConvergenceCriteriaChart";
        public const string ChartTypeName = "ConvergenceCriteria";

        private static readonly string _strConvergenceCriteria;

        static ConvergenceCriteriaChartDataObject()
        {
            _strConvergenceCriteria = Message.Format("Convergence Criteria");
        }

        public ConvergenceCriteriaChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            SupportAxes = false;
            SupportEnablingInput = false;
            SupportEnablingOutput = false;
            _title = _strConvergenceCriteria;
        }

        public override void Update(IFullContext context, System.Collections.Generic.List<string> modifiedProperties)
        {
            base.Update(context, modifiedProperties);
            // Set after base.Update, so the chart counts as current whatever the base update left
            // in this flag.
            IsUpToDate = true;
        }

        public void PostLoad(IFullContext context)
        {
            var optimizationModelData = context.Project.Bind<OptimizationModelDataObject>(Model);
            // The method is bound with TryBind as IMonitoringChartData, and that result goes to
            // the base overload without a null check here.
            var method = context.Project.TryBind<IMonitoringChartData>(optimizationModelData.Method);
            PostLoad(context, method);
        }
    }
}
