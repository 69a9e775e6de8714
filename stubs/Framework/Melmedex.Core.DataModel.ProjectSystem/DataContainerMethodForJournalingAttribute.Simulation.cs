// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerMethodForJournalingAttribute
    {
        /// <summary>The form 063's queries name the journaled method in (methodNameForJournaling:).</summary>
        public DataContainerMethodForJournalingAttribute(string dataContainer, string methodNameForJournaling, int journalVersion = 0)
            : this(dataContainer, (string)methodNameForJournaling)
        {
        }
    }
}
