/*
 * Defines the data object for a correlation-matrix chart, registered through class attributes as a
 * chart type and as a data entity that cannot be parameterized. The constructor first passes the
 * name and owning container to BaseMatrixChartDataObject, then sets the enabling flags, a default
 * title, a color array, a threshold array and the parametric table name.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.MetaModelManager;
using System.Xml.Serialization;


namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The entity attribute uses the EntityType constant below, which hides the base class's
    /// constant through new.
    /// </summary>
    [DXChart(MetaModelManager.enumChartType.CORRELATIONMATRIX, IconName = "DXCorrelationChart")]
    [DataEntity (EntityType,
                 Label = "Correlation Matrix",
                 MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler),
                 IsParameterizable = false
    )]
    public class CorrelationChartDataObject: BaseMatrixChartDataObject
    {
        /// <summary>
        /// The entity type name.
        /// </summary>
        public new const string EntityType = "CorrelationMatrixChart";

        /// <summary>
        /// The plot type name.
        /// </summary>
        public const string ChartTypeName = "CorrelationMatrix";

        /// <summary>
        /// Initializes a new instance of the <see cref="CorrelationChartDataObject"/> class.
        /// </summary>
        /// <param name="name">A name for the new component.</param>
        /// <param name="owningContainer">The owning container.</param>
        public CorrelationChartDataObject(string name, DataObjectContainer owningContainer)
            : base (name, owningContainer)
        {
            SupportEnablingInput = true;
            SupportEnablingOutput = true;
            // The default title goes straight into the _title field, passed through
            // Message.Format.
            _title = Message.Format("Linear Correlation Matrix");
            
            // Twelve colors in all; the values above int.MaxValue are written as uint.
            MatrixColorRange = new Melmedex.Utilities.Color[] {
                new Melmedex.Utilities.Color(570467839),
                new Melmedex.Utilities.Color(     3932159),
                new Melmedex.Utilities.Color(  1201340415),
                new Melmedex.Utilities.Color(  2094399487),
                new Melmedex.Utilities.Color((uint)3002859519),
                new Melmedex.Utilities.Color((uint)3991793151),
                new Melmedex.Utilities.Color((uint)3991793151),
                new Melmedex.Utilities.Color((uint)4294161919),
                new Melmedex.Utilities.Color((uint)4292376575),
                new Melmedex.Utilities.Color((uint)4287698175),
                new Melmedex.Utilities.Color((uint)4283695359),
                new Melmedex.Utilities.Color((uint)4278190335)
            };

            // Twelve thresholds, the same count as the colors, symmetric about zero: steps of 0.2
            // from -1 to 1, except the narrower band from -0.1 to 0.1.
            MatrixRange = new float[] { -1.0f, -0.8f, -0.6f, -0.4f, -0.2f, -0.1f, 0.1f, 0.2f, 0.4f, 0.6f, 0.8f, 1.0f };

            // This uses ChartTypeName ("CorrelationMatrix"), not EntityType
            // ("CorrelationMatrixChart").
            ParametricTableName = ChartTypeName;
        }
    }
}
