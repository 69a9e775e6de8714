using Melmedex.Utilities.Collections;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Interface defines methods exposed by the DP/XP data references for retrieving properties related to inputs and outputs.
    /// If an object does not support a member with a given name, this is equivalent
    /// to returning an "empty" value (such as zero for a Count property).
    /// </summary>
    public interface IParametersInfo
    {
        /// <summary>
        /// Returns a ReadOnlyDictionary of cached properties whose values are pertinent to the DynamicParameterReference instances
        /// known to this object.
        /// By default, this is a shallow copy of this object's 'cached' properties (see <see cref="CachePropAutoSync"/>),
        /// but this is clearly a place where logic may be introduced in the future to special-handle certain properties for certain param refs.
        /// </summary>
        /// <param name="paramRef">Parameter reference.</param>
        /// <returns>Returns a ReadOnlyDictionary.</returns>
        ReadOnlyDictionary<string, object> CachedProperties(object paramRef);

        /// <summary>
        /// Returns a specific property from the set that is returned by CachedProperties.
        /// In other words, returns CachedProperties(paramRef)[propertyName]
        /// </summary>
        /// <param name="paramRef">Parameter reference.</param>
        /// <param name="propertyName">Property name.</param>
        /// <returns>Returns an object.</returns>
        object CachedProperty(object paramRef, string propertyName);

        /// <summary>
        /// true to automatically add properties in <see cref="CachedProperties(object)"/> to ReadOnlyDictionary
        /// cache, whenever they are explicitly queried (one by one).
        /// This should be checked to see if additional 'cached' properties should be requested proactively
        /// and added to the cache via <see cref="CachedProperties(object)"/>, in order to save on the future execution of 
        /// 'lone stars' python queries. Possible a good idea to evaluate in case it's worth the extra memory.
        /// </summary>
        /// <value><c>true</c> if cache property auto sync; otherwise, <c>false</c>.</value>
        bool CachePropAutoSync { get; }

        /// <summary>
        /// Gets the enabled inputs output count.
        /// </summary>
        /// <value>The enabled inputs output count.</value>
        int EnabledInputsOutputsCount { get; }

        /// <summary>
        /// Gets the enabled inputs output IMID.
        /// </summary>
        /// <value>The enabled inputs outputs IMID.</value>
        List<string> EnabledInputsOutputsIMID { get; }

        /// <summary>
        /// Gets the enabled inputs count.
        /// </summary>
        /// <value>The enabled inputs count.</value>
        int EnabledInputsCount { get; }

        /// <summary>
        /// Gets the enabled inputs IMID.
        /// </summary>
        /// <value>The enabled inputs IMID.</value>
        List<string> EnabledInputsIMID { get; }

        /// <summary>
        /// Gets the enabled input data references.
        /// </summary>
        /// <value>The enabled input data references.</value>
        List<object> EnabledInputDataReferences { get; }

        /// <summary>
        /// Gets the enabled outputs count.
        /// </summary>
        /// <value>The enabled outputs count.</value>
        int EnabledOutputsCount { get; }

        /// <summary>
        /// Gets the enabled outputs IMID.
        /// </summary>
        /// <value>The enabled outputs IMID.</value>
        List<string> EnabledOutputsIMID { get; }

        /// <summary>
        /// Gets the enabled output data references.
        /// </summary>
        /// <value>The enabled output data references.</value>
        List<object> EnabledOutputDataReferences { get; }

        /// <summary>
        /// Gets the disabled inputs count.
        /// </summary>
        /// <value>The disabled inputs count.</value>
        int DisabledInputsCount { get; }

        /// <summary>
        /// Gets the disabled inputs IMID.
        /// </summary>
        /// <value>The disabled inputs IMID.</value>
        List<string> DisabledInputsIMID { get; }

        /// <summary>
        /// Gets the derived outputs count.
        /// </summary>
        /// <value>The derived outputs count.</value>
        int DerivedOutputsCount { get; }

        /// <summary>
        /// Gets the derived outputs IMID.
        /// </summary>
        /// <value>The derived outputs IMID.</value>
        List<string> DerivedOutputsIMID { get; }
    }
}
