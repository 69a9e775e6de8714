// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    /// <summary>One input type a component needs, and how many of it.</summary>
    public partial class RequiredInput
    {
        public RequiredInput(string type, int count)
        {
            Type = type;
            Count = count;
        }

        public string Type { get; private set; }
        public int Count { get; private set; }
    }
}
