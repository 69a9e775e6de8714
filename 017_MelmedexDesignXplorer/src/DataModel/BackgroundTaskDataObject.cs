/*
 * Defines the "BackgroundTask" data entity, whose Abandon, Resume, Stop and Reconnect methods run
 * the matching command classes. It holds a read-only reference to the model being updated, a
 * completion flag that Abandon sets, and the name of a status query. UseRemote reports whether
 * remote solving applies.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.UI;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The entity type is taken from the EntityType constant, so the attribute and the code that
    /// uses the constant share one string.
    /// </summary>
    [DataEntity( BackgroundTaskDataObject.EntityType )]
    [DataEntityMethod( "Abandon", typeof( AbandonBackgroundTaskCommand ) )]
    [DataEntityMethod( "Resume", typeof( ResumeBackgroundTaskCommand ) )]
    [DataEntityMethod( "Stop", typeof( StopBackgroundTaskCommand ) )]
    [DataEntityMethod( "Reconnect", typeof( ReconnectBackgroundTaskCommand ) )]

    public class BackgroundTaskDataObject : DataObject
    {
        public const string EntityType = "BackgroundTask";

        [Spec( Access = SpecAccess.Read )]
        public DataReference Model;

        [Spec( Default = false )]
        public bool IsCompleted;

        /// <summary>
        /// The status query name is in the same "Parameters" namespace as the task commands.
        /// </summary>
        [Spec( Access = SpecAccess.Read )]
        public String StandaloneStatusQuery = "Parameters.GetBackgroundTaskStatus";

        public BackgroundTaskDataObject( string name, DataObjectContainer container ) : base( name, container )
        {            
        }

        /// <summary>
        /// True only if the solve settings choose remote and the job manager is loaded; the loaded
        /// check runs only when the settings choose remote.
        /// </summary>
        public static bool UseRemote( IQueryContext context )
        {
            return DesignPointSolveSettingsEntity.UseRemote( context ) && JobManager.JobManager.IsLoaded;
        }
    }
}
