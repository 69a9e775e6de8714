// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        public void SetIfNotNull(T value) { Output.SetIfNotNull(this, value); }
    }
}
