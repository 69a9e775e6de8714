// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class RealSpec<T>
    {
        /// <summary>The value that stands for "no value" in a cell of this spec.</summary>
        public T UndefinedValue { get; set; }
    }
}
