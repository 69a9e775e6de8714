using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.AUTODYN.DataModel
{
    /// <summary>
    /// Holds the setup of an AUTODYN system: its model file, solver choice and editor state. The
    /// setup commands read and write these members by name through the project.
    /// </summary>
    [DataEntity("AutodynSetup", JournalVariableName = "AutodynSetup", Exposure = ExposureLevel.User)]
    public class AUTODYNSolutionDataObject : DataObject
    {
        /// <summary>The path of the setup's model file; empty until a model is saved or imported.</summary>
        [Spec(IsPersistent = true)]
        public string FileName;

        /// <summary>The directory the model file is in.</summary>
        [Spec(IsPersistent = true)]
        public string Directory;

        /// <summary>The project's file entry for the model file.</summary>
        [Spec(IsPersistent = true)]
        public DataReference FileReference;

        /// <summary>The CAE representation file received from the upstream system.</summary>
        [Spec(IsPersistent = true)]
        public DataReference CAERepReference;

        [Spec(IsPersistent = true)]
        public string JobID;

        [Spec(IsPersistent = true)]
        public DataReference MaterialConditionsReference;

        [Spec(IsPersistent = true)]
        public int iState = -1;

        /// <summary>The cell starts needing attention until a model is edited or imported.</summary>
        [Spec(IsPersistent = true)]
        public ComponentState _solutionState = new ComponentState(Melmedex.ProjectSchematic.State.Attention, "");

        /// <summary>The first entry selects the solver: "Single" starts single precision, anything else double.</summary>
        [Spec(IsPersistent = true)]
        public string[] Precision = new string[] { "Single" };

        /// <summary>A user-built solver executable; empty for the installed one.</summary>
        [Spec(IsPersistent = true)]
        public string strUserExecutable = "";

        [Spec(IsPersistent = true)]
        public bool bHasExposedMaterialConditions;

        /// <summary>Set while the editor or solver runs for this setup.</summary>
        [Spec(IsPersistent = true)]
        public bool bIsRunning;

        [Spec(IsPersistent = true)]
        public double dProgress;

        /// <summary>The system's display name (empty until the system is named); the editor names a new model after it.</summary>
        [Spec(IsPersistent = true)]
        public string SystemName = "";

        /// <summary>1 once the editor has been opened for this setup.</summary>
        [Spec(IsPersistent = true)]
        public int iOpen;

        [Spec(IsPersistent = true)]
        public DataContainerReference simulationMeshContainer;

        /// <summary>Keys the setup's link to the editor; each setup, clones included, gets its own.</summary>
        [Spec(IsPersistent = true)]
        public string UniqueIdentifier = Guid.NewGuid().ToString();

        /// <summary>Set when the setup takes its model from an upstream system.</summary>
        [Spec(IsPersistent = true)]
        public bool bLinked;

        [Spec(IsPersistent = true)]
        public bool bStartup;

        [Spec(IsPersistent = true)]
        public bool bIsDirty;

        [Spec(IsPersistent = true)]
        public bool bJustOpened;

        [Spec(IsPersistent = true)]
        public bool bFirstXFer;

        [Spec(IsPersistent = true)]
        public bool bForceUpdate;

        [Spec(IsPersistent = true)]
        public bool bFileChanged;

        [Spec(IsPersistent = true)]
        public bool bWasBatchRunner;

        /// <summary>Set on a setup made by CloneSetup.</summary>
        [Spec(IsPersistent = true)]
        public bool bDuplicating;

        /// <summary>
        /// Constructor; the object joins the container.
        /// </summary>
        public AUTODYNSolutionDataObject(string name, DataObjectContainer container)
            : base(name, container, true)
        {
        }

        /// <summary>
        /// Points the model file at the system's directory of this project, after the project was
        /// moved or unarchived.
        /// </summary>
        public void UpdateFileLocation(IProtectedContext context)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }
            string systemDirectory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
            Directory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectory, "ATD");
            FileName = Path.Combine(Directory, Path.GetFileName(FileName));
        }
    }
}
