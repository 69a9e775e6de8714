/*
 * Backup subclasses each pick which files to save for one kind of model container. All of them
 * hand their constructor arguments straight to the ModelContainerInputDataHelperForBackup base.
 * Each Backup override builds a list of file-name patterns and passes it, together with a
 * directory field taken from the base, to the inherited BackupFiles. The geometry and
 * engineering-data helpers have empty overrides, so calling Backup on them copies nothing. Any
 * helper can be used the same way through the base's Backup, since the only difference between
 * them is the directory and pattern list.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    class GeometryInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal GeometryInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        /// <summary>
        /// Empty override: a plain geometry container contributes no files to the backup, unlike
        /// the FEM geometry helper further down.
        /// </summary>
        internal override void Backup()
        {
           //Do Nothing
        }
    }

    class EngineeringDataInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal EngineeringDataInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        /// <summary>
        /// Empty override, so engineering data here is not backed up. The simulation and composite
        /// engineering-data helpers below do back up their *.engd files.
        /// </summary>
        internal override void Backup()
        {
           //Do Nothing
        }
    }

    class SimulationModelGeneratedMeshInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal SimulationModelGeneratedMeshInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            // Both *.pmdb and *.pmdb.xml are listed. If the base matches each pattern on its own,
            // a file such as x.pmdb.xml would match only the second pattern and not the first.
            List<string> filesToBackup = new List<string>()
            {
                "*.acmo",
                "*.pmdb",
                "*.pmdb.xml",
                "*.cdb"
            };

            // The patterns are applied to the base's dataTransferFilesDirectory, which depends on
            // the container and connection given to the constructor.
            BackupFiles(this.dataTransferFilesDirectory, filesToBackup);
        }
    }

    class SimulationEngineeringDataInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal SimulationEngineeringDataInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            // A single *.engd pattern, the same list that
            // CompositeEngineeringDataInputDataHelperForBackup uses.
            List<string> filesToBackup = new List<string>()
            {
                "*.engd"
            };

            BackupFiles(this.dataTransferFilesDirectory, filesToBackup);
        }
    }

    class AcpInputFileInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal AcpInputFileInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            // This list shares *.cdb, *.acmo and *.pmdb with the generated-mesh helper. It adds
            // *.h5 and leaves out *.pmdb.xml.
            List<string> filesToBackup = new List<string>()
            {
                "*.cdb",
                "*.h5",
                "*.acmo",
                "*.pmdb"
            };

            BackupFiles(this.dataTransferFilesDirectory, filesToBackup);
        }
    }

    class CompositeEngineeringDataInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal CompositeEngineeringDataInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            List<string> filesToBackup = new List<string>()
            {
                "*.engd"
            };

            BackupFiles(this.dataTransferFilesDirectory, filesToBackup);
        }
    }

    class ExternalDataSetupInputDataHelperForBackupForModel : ModelContainerInputDataHelperForBackup
    {
        protected internal ExternalDataSetupInputDataHelperForBackupForModel(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            List<string> filesToBackup = new List<string>()
            {
                "*.*"
            };

            // This is the only helper here that reads from
            // globalAddinSystemDataTransferFilesDirectory rather than dataTransferFilesDirectory.
            // Any change to that base field affects only this class.
            BackupFiles(this.globalAddinSystemDataTransferFilesDirectory, filesToBackup);
        }
    }

    class FemGeometryInputDataHelperForBackup : ModelContainerInputDataHelperForBackup
    {
        protected internal FemGeometryInputDataHelperForBackup(IFullContext context, DataContainerReference container, Connection connection)
            : base(context, container, connection)
        { }

        internal override void Backup()
        {
            List<string> filesToBackup = new List<string>()
            {
                "*.*"
            };

            // The first call applies the *.* pattern to the data-transfer directory. A second,
            // separate call then handles the add-in directory.
            BackupFiles(this.dataTransferFilesDirectory, filesToBackup);

            List<string> addinFilesToBackUp = new List<string>()
            {
                @"ACMOFile.dat"
            };

            // Unlike every other list here, this one holds an exact file name rather than a
            // wildcard, and it is looked up in addinDirectory.
            BackupFiles(this.addinDirectory, addinFilesToBackUp);
        }
    }
}
