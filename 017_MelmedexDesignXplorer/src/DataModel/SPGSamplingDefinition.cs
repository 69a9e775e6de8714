using Melmedex.ACT.Core.SimData;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using DataObjectContainer = Melmedex.Core.DataModel.DataObjects.DataObjectContainer;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Design of experiment Sparse grid initialization definition data container.
    /// </summary>
    public class SPGSamplingDefinition : BaseSamplingDefinition
    {
        /// <summary>
        /// Get the DOE definition Id.
        /// </summary>
        /// <returns></returns>
        public override string Id()
        {
            // Must stay identical to the MethodType and ID_MethodID value used by the sparse grid
            // method object.
            return "MELMEDEX_SPARSEGRID";
        }

        /// <summary>
        /// Get the DOE definition caption.
        /// </summary>
        /// <returns></returns>
        public override string Caption()
        {
            return "Sparse Grid Initialization";
        }

        /// <summary>
        /// Get the maximum allowed number of integer list parameters.
        /// </summary>
        public override int MaximumNumberOfIntegerListParameters()
        {
            // Zero allows no integer list parameters, matching the method's refusal of discrete
            // parameters; the other limits keep the base defaults.
            return 0;
        }
    }
}
