// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic;

namespace Melmedex.UI.Attributes
{
    public partial class ValidationAttribute
    {
        /// <summary>A condition on the selection the host checks before it runs the operation.</summary>
        public ValidationAttribute(ValidationErrors error)
        {
            Requirements = new int[0];
            Error = error;
        }

        public ValidationErrors Error { get; private set; }
    }
}
