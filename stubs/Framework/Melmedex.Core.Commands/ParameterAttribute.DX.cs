// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ParameterAttribute
    {
        /// <summary>The smallest value the argument may take.</summary>
        public double Min { get; set; }
    }
}
