// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Whether the caller runs where it may change the project: in the stand-in every context may.</summary>
        public static bool IsWriteContext { get { return true; } }
    }
}
