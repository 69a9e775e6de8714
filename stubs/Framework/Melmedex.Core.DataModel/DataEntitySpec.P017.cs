// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        /// <summary>Whether journals reuse one variable for the objects of the type (the stand-in's journals name each object).</summary>
        public bool ReuseJournalVariables { get; set; }
    }
}
