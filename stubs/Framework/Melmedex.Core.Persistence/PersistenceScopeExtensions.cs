// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public static partial class PersistenceScopeExtensions
    {
        /// <summary>Whether a pass of this scope covers the other scope.</summary>
        public static bool Includes(this PersistenceScope scope, PersistenceScope other)
        {
            return scope == other || scope == PersistenceScope.All;
        }
    }
}
