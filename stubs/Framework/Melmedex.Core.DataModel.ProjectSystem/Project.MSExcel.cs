// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The topic of the project's events, and the names of those events.</summary>
        public const string Topic = "Project";
        public const string ProjectAboutToArchive = "ProjectAboutToArchive";
        public const string ProjectAboutToSave = "ProjectAboutToSave";
        public const string ProjectAboutToReplace = "ProjectAboutToReplace";
        public const string ProjectAboutToRecover = "ProjectAboutToRecover";
        public const string ProjectAboutToRevert = "ProjectAboutToRevert";
        public const string ProjectAboutToUnarchive = "ProjectAboutToUnarchive";
        public const string ProjectReplaced = "ProjectReplaced";
        public const string ProjectRecovered = "ProjectRecovered";
        public const string ProjectUnarchived = "ProjectUnarchived";
        public const string ProjectSaved = "ProjectSaved";
        public const string UpdateRequested = "UpdateRequested";

        /// <summary>Every [Spec] member of the entity with its value.</summary>
        public ReadOnlyDictionary<string, object> GetProperties(DataReference reference)
        {
            DataObject data = GetDataObject(reference);
            return new ReadOnlyDictionary<string, object>(Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(data.GetType())
                .ToDictionary(m => m.Name, m => m is FieldInfo f ? f.GetValue(data) : ((PropertyInfo)m).GetValue(data, null)));
        }

        /// <summary>Tells the container's listeners that its outputs were generated.</summary>
        public void SignalOutputsGenerated(DataContainerReference container)
        {
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            if (objects != null) objects.SignalOutputsGenerated();
        }
    }
}
