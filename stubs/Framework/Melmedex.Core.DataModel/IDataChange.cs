// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>A change of data that a dependent entity refreshes from.</summary>
    public interface IDataChange
    {
    }
}
