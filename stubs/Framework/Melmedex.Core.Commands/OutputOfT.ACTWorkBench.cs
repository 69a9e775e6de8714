// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>The value, if it was set, without waiting for the command that sets it.</summary>
        public bool TryGetNoWait(out T result)
        {
            result = IsSet ? Value : default(T);
            return IsSet;
        }
    }
}
