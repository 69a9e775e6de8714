using System;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Represent the definition of a DOE/RSM sampling type. This interface
    /// is to define caption and restrictions.
    /// </summary>
    public abstract class BaseSamplingDefinition
    {
        /// <summary>
        /// Id of this sampling type
        /// </summary>
        /// <returns></returns>
        public virtual string Id()
        {
            // An empty string means no id; subclasses override this.
            return "";
        }

        /// <summary>
        /// Caption for this sampling type.
        /// </summary>
        /// <returns></returns>
        public virtual string Caption()
        {
            return "";
        }

        //
        // Restrictions
        //

        /// <summary>
        /// Maximum number of input parameters
        /// </summary>
        /// <returns></returns>
        public virtual int MaximumNumberOfInputParameters()
        {
            // Int32.MaxValue means no limit; subclasses lower only the limits they need.
            return Int32.MaxValue;
        }

        /// <summary>
        /// Maximum number of double type parameters
        /// </summary>
        /// <returns></returns>
        public virtual int MaximumNumberOfDoubleParameters()
        {
            return Int32.MaxValue;
        }

        /// <summary>
        /// Maximum number of double list type parameters
        /// </summary>
        /// <returns></returns>
        public virtual int MaximumNumberOfDoubleListParameters()
        {
            return Int32.MaxValue;
        }

        /// <summary>
        /// Maximum number of Integer list type parameters
        /// </summary>
        /// <returns></returns>
        public virtual int MaximumNumberOfIntegerListParameters()
        {
            return Int32.MaxValue;
        }
    }
}
