// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>Gives the value where it is set, without waiting.</summary>
        public bool TryGetNoWait(out T result)
        {
            result = isSet ? value : default(T);
            return isSet;
        }
    }
}
