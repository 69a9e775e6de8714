// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    /// <summary>A component template the add-in registered (the record the template repository keeps).</summary>
    public interface IComponentTemplate
    {
        string Name { get; }
    }
}
