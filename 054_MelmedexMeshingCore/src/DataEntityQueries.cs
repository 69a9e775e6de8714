/*
 * Finds one data entity of a fixed type in a project container and hands its reference back
 * through an output parameter. The abstract base does all the work in Execute: under a read lock
 * it asks the project for the references of EntityType, takes the first one that Matches accepts,
 * and throws when none is left. Each subclass supplies only its type literal and its query name.
 * GetMeshingImportOptions also narrows the match by an optional Name.
 */
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// The queries GetDataEntityQueryInfo names for the Mesh cell's data entities: each finds the entity of its
    /// type in the container (MeshingImportOptions also by name).
    /// </summary>
    public abstract class GetMeshingDataEntityQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Type name handed to GetDataReferencesByType. Each subclass returns a fixed literal,
        /// which has to equal the entity type in the data model exactly.
        /// </summary>
        protected abstract string EntityType { get; }

        /// <summary>
        /// With the default of true, the first entity of the type, in the order the project returns
        /// them, is the result.
        /// </summary>
        protected virtual bool Matches(DataReference entity)
        {
            return true;
        }

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                // FirstOrDefault yields null when no reference passes Matches, and also when the
                // container holds none of the type; the check below turns that into an error.
                DataReference entity = context.Project.GetDataReferencesByType(Container, EntityType).FirstOrDefault(Matches);
                if (entity == null)
                {
                    // On this path DataEntity is left unset.
                    throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", Container.Name, EntityType));
                }
                DataEntity.Set(entity);
            }
        }
    }

    [Query("GetMechanicalSystemType", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetMechanicalSystemType : GetMeshingDataEntityQuery
    {
        protected override string EntityType { get { return "MechanicalSystemType"; } }
    }

    [Query("GetSimulationGeneratedMesh", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetSimulationGeneratedMeshQuery : GetMeshingDataEntityQuery
    {
        protected override string EntityType { get { return "SimulationGeneratedMesh"; } }
    }

    [Query("GetMechanicalMeshFile", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetMechanicalMeshFile : GetMeshingDataEntityQuery
    {
        protected override string EntityType { get { return "MechanicalMeshFile"; } }
    }

    [Query("GetGeneralMeshAssemblyProperties", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetGeneralMeshAssemblyProperties : GetMeshingDataEntityQuery
    {
        protected override string EntityType { get { return "GeneralMeshAssemblyProperties"; } }
    }

    [Query("GetMeshingImportOptions", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetMeshingImportOptions : GetMeshingDataEntityQuery
    {
        [Parameter(IsOptional = true, Default = null)]
        public string Name;

        protected override string EntityType { get { return "MeshingImportOptions"; } }

        protected override bool Matches(DataReference entity)
        {
            // A null Name accepts every entity, as the base does. Otherwise string == is an exact,
            // case-sensitive comparison, so with Name "Options" an entity named "options" is
            // skipped.
            return Name == null || entity.Name == Name;
        }
    }
}
