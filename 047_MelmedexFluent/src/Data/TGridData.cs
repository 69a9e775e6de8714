using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Data
{
    /// <summary>The data of a Fluent meshing (TGrid) cell: its mesh, its journal and how many processes mesh.</summary>
    [DataEntity(TypeName)]
    public class TGridData : DataObject
    {
        public const string TypeName = "TGridData";

        /// <summary>The property that holds the number of meshing processes.</summary>
        public const string NumberOfProcsTypeName = "NumberOfProcs";

        public TGridData(DataObjectContainer container) : base(TypeName, container)
        {
            NumberOfProcs = 1;
        }

        /// <summary>The mesh file of the cell; null until one is made or imported.</summary>
        public DataReference TGridMesh { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public int NumberOfProcs { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool RunParallel { get; set; }

        /// <summary>Meshes in parallel (on NumberOfProcs processes) or serially.</summary>
        public void SetParallelModeForMeshing(bool parallel)
        {
            RunParallel = parallel;
        }

        /// <summary>The data of the setup cell this meshing cell feeds; null where it feeds none.</summary>
        public SetupData GetSetupDataObject(IQueryContext context)
        {
            foreach (DataContainerReference setup in context.Project.GetContainersByType(Addin.SetupContainerType))
            {
                SetupData data = Melmedex.Fluent.Commands.Utilities.GetFluentSetupObject(setup, context);
                if (data.GetTGridDataObject(context) == this) return data;
            }
            return null;
        }

        /// <summary>The journal the mesher replays on update; empty when none is registered.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string UpdateJournalFile { get; set; }
    }
}
