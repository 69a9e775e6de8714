using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Box-Behnken limits: every input kind is capped at 12, so a study with more inputs of any
    /// kind is outside what this method accepts.
    /// </summary>
    public class BBDSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            // Same string the solver uses as the method id; keep it in step with the other method
            // ids.
            return "MELMEDEX_BBD";
        }

        public override string Caption()
        {
            return "Box-Behnken Design";
        }

        /// <summary>
        /// This number should be same as limit on the grid
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfInputParameters()
        {
            return 12;
        }

        /// <summary>
        /// Returns maximum number of double parameters supported
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfDoubleParameters()
        {
            return 12;
        }

        public override int MaximumNumberOfDoubleListParameters()
        {
            return 12;
        }

        /// <summary>
        /// Returns maximum number of integer list parameters supported
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return 12;
        }
    }
}
