// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The options of a spec chosen from options, and their labels.</summary>
    public interface IOptionSpecProperties : IDataSpecProperties
    {
        string[] Options { get; }
        string[] OptionLabels { get; }
    }
}
