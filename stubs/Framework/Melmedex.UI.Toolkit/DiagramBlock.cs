// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A block of a diagram.</summary>
    public partial class DiagramBlock
    {
        public Diagram ParentDiagram { get; internal set; }

        /// <summary>Drops the block's cached size so that it is measured again; the stand-in caches none. (Not private:
        /// callers find it by reflection on the block's own class.)</summary>
        internal void MarkCachedSizeInavlid() { }
    }
}
