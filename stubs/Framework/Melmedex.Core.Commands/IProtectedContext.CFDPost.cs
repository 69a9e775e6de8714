// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        /// <summary>Whether commands run in this context may change the project's data.</summary>
        bool AllowDataWrite { get; }
    }
}
