// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ParameterAttribute
    {
        /// <summary>The value an optional parameter has when the invocation leaves it out.</summary>
        public object Default { get; set; }
    }
}
