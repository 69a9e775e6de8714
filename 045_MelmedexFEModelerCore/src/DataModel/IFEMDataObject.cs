/*
 * Declares clean, delete, reset and post-resume steps for a data object, each run under the
 * context passed in.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;

namespace Melmedex.FEModeler.Core.DataModel
{
    public interface IFEMDataObject
    {
        void Clean(IProtectedContext context);
        void Delete(IFullContext context);
        void PerformPostResumeStep(PersistenceContext context);
        void Reset(IProtectedContext context);
    }
}
