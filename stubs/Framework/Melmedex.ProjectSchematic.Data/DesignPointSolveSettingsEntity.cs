// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>Whether the design points of one update are solved only where they changed.</summary>
    public enum PartialDesignPointUpdate
    {
        No,
        Yes
    }

    /// <summary>The project's settings for solving design points, kept in the schematic's container.</summary>
    [DataEntity("DesignPointSolveSettings")]
    public class DesignPointSolveSettingsEntity : DataObject
    {
        [Spec]
        public JobRunMode UpdateOption = JobRunMode.Foreground;

        [Spec]
        public PartialDesignPointUpdate PartialUpdate = PartialDesignPointUpdate.No;

        public DesignPointSolveSettingsEntity(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The project's settings; null where the project has none (then design points are solved in the foreground).</summary>
        private static DesignPointSolveSettingsEntity Find(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var reference = context.Project.GetDataReferencesByType(schematic, "DesignPointSolveSettings").FirstOrDefault();
            return reference == null ? null : context.Project.Bind<DesignPointSolveSettingsEntity>(reference);
        }

        public static bool UseRemote(IQueryContext context)
        {
            var settings = Find(context);
            return settings != null && settings.UpdateOption == JobRunMode.Remote;
        }

        public static string GetUpdateMethod(IQueryContext context)
        {
            var settings = Find(context);
            return (settings == null ? JobRunMode.Foreground : settings.UpdateOption).ToString();
        }
    }
}
