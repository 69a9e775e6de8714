// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An event of the framework: a name and data by key.</summary>
    public partial interface IEvent
    {
        string Name { get; }
        object GetData(string key);
    }
}
