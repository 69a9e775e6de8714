// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>The value once the invocation that sets it has run (invocations here complete before they return).</summary>
        public T Wait() { return Get(); }
    }
}
