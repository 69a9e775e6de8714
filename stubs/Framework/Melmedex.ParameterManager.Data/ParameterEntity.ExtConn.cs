// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The parameter's name as the user sees it: its description.</summary>
        [Spec]
        public string DisplayText
        {
            get { return Description; }
            set { Description = value; }
        }
    }
}
