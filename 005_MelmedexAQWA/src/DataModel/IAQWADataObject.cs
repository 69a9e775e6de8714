using Melmedex.Core.Persistence;

namespace Melmedex.AQWA.DataModel
{
    public interface IAQWADataObject
    {
        /// <summary>
        /// Defines the contract for post step that will be called after the construction and resume steps of
        /// a data object have complete.
        /// </summary>
        void PerformPostResumeStep(PersistenceContext context);
    }
}
