// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class Output<T>
    {
        /// <summary>Gives the value where one was set.</summary>
        public bool TryGet(ref T result)
        {
            if (IsSet) result = Value;
            return IsSet;
        }
    }
}
