// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ParameterAttribute
    {
        /// <summary>The journal variable a return value is kept under.</summary>
        public string ReturnValueVariableName { get; set; }
    }
}
