// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>Whether the entity is a parameter: one in the parameter manager's container is.</summary>
        [Spec]
        public bool IsParameter
        {
            get { return true; }
        }

        /// <summary>Why the parameter's value could not be had (none here).</summary>
        [Spec]
        public string ErrorMessage;
    }
}
