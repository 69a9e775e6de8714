// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Apip
{
    /// <summary>Collects the usage data the host sends.</summary>
    public partial interface IApipService
    {
    }
}
