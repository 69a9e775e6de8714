using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using VariableBase = Melmedex.Graphics.Data.VariableBase;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Data Model Entity representing the Quadratic Determination Matrix chart.
    /// </summary>
    [DXChart(MetaModelManager.enumChartType.DeterminationMatrix, IconName="DXCorrelationChart")]
    [DataEntity(EntityType,
        MemberApplicabilityHandler=typeof(BaseChartDataObjectMemberApplicabilityHandler),
        Exposure = ExposureLevel.Document,
        IsParameterizable = false,
        Label = "Determination Matrix")]
    public class DeterminationMatrixChartDataObject : BaseMatrixChartDataObject
    {
        /// <summary>
        /// The full name of the Data Model Entity.
        /// </summary>
        public new const string EntityType = "DeterminationMatrixChart";
        /// <summary>
        /// The name of this chart used, for example, in the BeDesignXplorer CLR.
        /// </summary>
        public new const string ChartTypeName = "DeterminationMatrix";

        /// <summary>
        /// Creates a new Determination Matrix chart, owned by the specified owning container.
        /// </summary>
        /// <param name="name">The name of the new Determination Matrix chart.</param>
        /// <param name="owningContainer">The container that owns  the new Determination Matrix chart.</param>
        public DeterminationMatrixChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Both inputs and outputs may be switched on or off for this matrix, unlike the
            // developer chart, which turns both off.
            SupportEnablingInput = true;
            SupportEnablingOutput = true;
            _title = Message.Format("Quadratic Determination Matrix", new object[0]);
            // Seven colours pair index by index with the seven thresholds in MatrixRange, so both
            // arrays must keep the same length and order. The first two entries are the same grey,
            // so values from 0.0 to 0.1 show no colour change before the yellow-to-red ramp
            // starts.
            MatrixColorRange = new[] { new Color(0xDDDDDDFF), new Color(0xDDDDDDFF), new Color(0xFBFF00FF), new Color(0xFFC600FF), new Color(0xFF8A00FF), new Color(0xFF5400FF), new Color(0xFF0000FF) };
            // These thresholds must rise from 0.0 to 1.0, the span of a determination coefficient.
            // Each entry is the stop for the colour at the same index in MatrixColorRange.
            MatrixRange = new float[] {0.0f, 0.1f, 0.2f, 0.4f, 0.6f, 0.8f, 1.0f};
            // The parametric table is keyed by the chart type name, so renaming ChartTypeName also
            // renames the table this chart reads.
            ParametricTableName = ChartTypeName;
        }
    }
}
