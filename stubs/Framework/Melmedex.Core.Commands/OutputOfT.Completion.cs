// Stand-in of the host framework (see README): plain working replacement, written from its callers. Invocations here
// run to their end before they return, so an output is set (or never will be) once its invocation has returned.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>The value once set (the command may go on running afterwards).</summary>
        public T GetOnceSet() { return Get(); }

        /// <summary>Waits until the command suspends or completes: it has, once its invocation returned.</summary>
        public void WaitForSuspendOrComplete() { }

        /// <summary>Whether the command that sets the output has completed, which is when it set it.</summary>
        public bool IsCompleted { get { return isSet; } }
    }
}
