/*
 * Mechanical-system variant of the duplicate. Its CopyFiles does no database export: it resolves
 * the source and destination MechanicalModel references, computes the destination database file
 * name in the new unique system directory, copies and registers the transfer files under that
 * name, and then copies the source system folder.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    public class DuplicateModelForDuplicateMechanicalSystem : DuplicateModelForDuplicateBase
    {
        public DuplicateModelForDuplicateMechanicalSystem(DuplicateModel duplicateModel, IFullContext context)
            : base(duplicateModel, context)
        { }

        protected override void CopyFiles()
        {
            DataReference srcModelRef = _DataSourceHelper.GetEntity(_containerRefSource, "MechanicalModel");
            var sysIdOriginal = ProjectHierarchyHelpers.GetSystemIDForContainer(_Context, srcModelRef.Container);
            var sysDirNewDestinationSystemDir = Addin.GetUniqueSystemDir(_DuplicateModel.AllSystemProperties);
            // The first MechanicalModel reference in the destination container is taken as the
            // destination model.
            DataReference destModelRef = ListOperations.First(Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                _Context, _containerRefDestination, "MechanicalModel"));
            string mechFileName = Addin.GetSimFileName(_Context, destModelRef, sysDirNewDestinationSystemDir);

            CopyandRegisterTransferFiles(srcModelRef, destModelRef, mechFileName);
            CopyModelRelatedFiles();
        }
    }
}
