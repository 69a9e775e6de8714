// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that drops its generated files and results.</summary>
    public partial interface ICleanable
    {
        void Clean();
    }
}
