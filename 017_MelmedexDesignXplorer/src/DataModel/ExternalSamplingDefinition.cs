using System.Collections.Generic;
using Melmedex.ACT.Core.SimData;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Graphics;
using DataObjectContainer = Melmedex.Core.DataModel.DataObjects.DataObjectContainer;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// An external design of experiment / sampling definition data container.
    /// </summary>
    public class ExternalSamplingDefinition : BaseSamplingDefinition
    {
        private readonly string _id;
        private readonly string _caption = string.Empty;
        private readonly int _maxNumInputs;
        private readonly int _maxNumDouble;
        private readonly int _maxNumDoubleList;
        private readonly int _maxNumIntegerList;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">Library DOE ID.</param>
        /// <param name="definition">DOE definition.</param>
        public ExternalSamplingDefinition(string id, SimDataDefinition definition)
        {
            _id = id;
            // A null definition leaves the caption empty and makes every limit fall back to the
            // base defaults.
            if (definition != null) _caption = definition.Caption;
            object attributeData;
            // Each limit comes from the definition's attributes when present, otherwise from the
            // base class default, so a definition that sets only some limits still gets sensible
            // values for the rest.
            if (definition != null && ((IDictionary<string, object>)definition.Attributes).TryGetValue("MaximumNumberOfInputParameters", out attributeData))
            {
                // The attribute value is unboxed directly, so it must be stored as an int; a long
                // or string value throws InvalidCastException here.
                _maxNumInputs = (int)attributeData;
            }
            else
            {
                // Calling base explicitly avoids the override, which would return the field still
                // being initialised (zero).
                _maxNumInputs = base.MaximumNumberOfInputParameters();
            }
            if (definition != null && ((IDictionary<string, object>)definition.Attributes).TryGetValue("MaximumNumberOfDoubleParameters", out attributeData))
            {
                _maxNumDouble = (int)attributeData;
            }
            else
            {
                _maxNumDouble = base.MaximumNumberOfDoubleParameters();
            }
            if (definition != null && ((IDictionary<string, object>)definition.Attributes).TryGetValue("MaximumNumberOfDoubleListParameters", out attributeData))
            {
                _maxNumDoubleList = (int)attributeData;
            }
            else
            {
                _maxNumDoubleList = base.MaximumNumberOfDoubleListParameters();
            }
            if (definition != null && ((IDictionary<string, object>)definition.Attributes).TryGetValue("MaximumNumberOfIntegerListParameters", out attributeData))
            {
                _maxNumIntegerList = (int)attributeData;
            }
            else
            {
                _maxNumIntegerList = base.MaximumNumberOfIntegerListParameters();
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sampling">SimSampling.</param>
        public ExternalSamplingDefinition(SimSampling sampling)
        {
            // Unlike the other constructor this one has no null check and no fallback; every limit
            // is taken as the sampling object reports it.
            _id = sampling.Id.ToString();
            _caption = sampling.Caption;
            _maxNumInputs = sampling.MaximumNumberOfInputParameters;
            _maxNumDouble = sampling.MaximumNumberOfDoubleParameters;
            _maxNumDoubleList = sampling.MaximumNumberOfDoubleListParameters;
            _maxNumIntegerList = sampling.MaximumNumberOfIntegerListParameters;
        }

        /// <summary>
        /// Get the DOE definition Id.
        /// </summary>
        /// <returns></returns>
        public override string Id()
        {
            return _id;
        }

        /// <summary>
        /// Get the DOE definition caption.
        /// </summary>
        /// <returns></returns>
        public override string Caption()
        {
            return _caption;
        }

        /// <summary>
        /// Get the maximum allowed number of input parameters for DOE methods.
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfInputParameters()
        {
            return _maxNumInputs;
        }

        /// <summary>
        /// Get the DOE property double parameters size.
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfDoubleParameters()
        {
            return _maxNumDouble;
        }

        /// <summary>
        /// Get the DOE property double list parameters size.
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfDoubleListParameters()
        {
            return _maxNumDoubleList;
        }

        /// <summary>
        /// Get the DOE property integer list parameters size.
        /// </summary>
        /// <returns></returns>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return _maxNumIntegerList;
        }
    }
}
