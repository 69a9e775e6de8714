// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class ParameterAttribute
    {
        public string DocString { get; set; }
    }
}
