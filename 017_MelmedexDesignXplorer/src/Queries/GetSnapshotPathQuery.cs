using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Units.Core;
using Melmedex.Units.Commands;
using Melmedex.ParameterManager.Data;


namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Retrieve the full path of the snapshot file for a given point.
    /// </summary>
    [Query("GetSnapshotPath", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class GetSnapshotPathQuery : IQuery
    {
        /// <summary>
        /// Command parameter: Design point to get the snapshot from
        /// </summary>
        [Parameter]
        public DataReference Point; 

        /// <summary>
        /// Command parameter: DOE container from the RomBuilder system
        /// </summary>
        [Parameter]
        public DataContainerReference ContainerRef; 

        /// <summary>
        /// Command parameter: Path of the snapshot. Will be empty if the point is not up to date or if no snapshot have been generated for this point
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "path")]
        public Output<string> SnapshotPath; 

        public void Execute( IQueryContext context )
        {
            // Check for required parameters
            if ( Point == null )
                throw new System.ArgumentNullException( "Point" );
            // A reference that does not resolve to a design point is rejected here, before any
            // path is built.
            DesignPointEntity dp = context.Project.TryBind<DesignPointEntity>( Point );
            if ( dp == null )
                throw new System.ArgumentException();

            // The result is set to empty before any check, so a stale point or a missing file
            // leaves an empty path rather than an unset output.
            Output.SetIfNotNull( SnapshotPath, string.Empty );
            // Only an up-to-date point can have a usable snapshot, so the file lookup is skipped
            // otherwise.
            if ( dp.IsUpToDate )
            {
                string snapshotDirectory = RomBuilderUtilities.GetSnapshotPath( context, ContainerRef );
                string snapshotFilename = RomBuilderUtilities.BuildDesignPointSnapshotFileName( context, Point );
                string snapshotFilePath = Path.Combine( snapshotDirectory, snapshotFilename );
                // The path is returned only if the file is actually on disk; a built name alone
                // does not prove a snapshot was generated.
                if ( File.Exists( snapshotFilePath ) )
                    Output.SetIfNotNull( SnapshotPath, snapshotFilePath );
            }
        }
    }
}
