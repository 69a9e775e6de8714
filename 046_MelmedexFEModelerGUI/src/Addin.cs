/*
 * Serves the FE modeler GUI add-in: Load and Unload set up and tear down a UIEventHandler and
 * translations, and the IDefineGui hook registers operations, images and a selection mediator.
 * Static helpers let GUI operations find the FEM setup container behind the current selection,
 * check its input meshes and read model state through the core add-in.
 * ShowOpenFileDialogForInputFileSelection runs the input-file dialog, checks the file's extension
 * against the chosen filter and remembers the format in a static field that sets the next call's
 * default filter.
 */
namespace Melmedex.FEModeler.GUI
{
    using System;
    using System.IO;
    using System.Reflection;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.FEModeler.Core;
    using Melmedex.FEModeler.Core.Commands;
    using Melmedex.FEModeler.Core.DataModel;
    using Melmedex.FEModeler.Core.Queries;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.UI;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using Melmedex.Core.Events;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Attributes;

    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Forwards to the core add-in's context; UIEventHandler skips its exit work when this is
        /// null.
        /// </summary>
        public static IFullContext Context
        {
            get
            {
                return Melmedex.FEModeler.Core.Addin.Context;
            }
        }

        /// <summary>
        /// Created only in interactive sessions with a UI event manager, so it can stay null and
        /// Unload checks it before detaching.
        /// </summary>
        UIEventHandler m_UIEventHandler;

        public override void Load(AddinLoadContext context)
        {
            try
            {
                System.Console.WriteLine("FEM: Melmedex.FEModeler.GUI: Load Started");
                if (UIManager.IsRunningInteractively && UIManager.Instance != null && UIManager.Instance.EventManager != null)
                    m_UIEventHandler = new UIEventHandler();
                Melmedex.Core.Locale.TranslationFile.LoadTranslation("Addins/FEModeler");
                System.Console.WriteLine("FEM: Melmedex.FEModeler.GUI: Load Finished");
            }
            catch (Exception e)
            {
                // Load failures are logged with the FEM prefix and rethrown to the loader, whereas
                // Unload only logs them.
                Console.WriteLine("FEM: (Load) " + e.ToString());
                throw;
            }
        }

        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                System.Console.WriteLine("FEM: Melmedex.FEModeler.GUI: Unload Started");
                if (m_UIEventHandler != null)
                    m_UIEventHandler.Detach();
                if (UIManager.IsRunningInteractively && UIManager.Instance != null && UIManager.Instance.EventManager != null)
                    m_UIEventHandler = null;
                System.Console.WriteLine("FEM: Melmedex.FEModeler.GUI: Unload Finished");
            }
            catch (Exception e)
            {
                Console.WriteLine("FEM: (Unload) " + e.ToString());
            }
        }

        /// <summary>
        /// Registers the attributed operations of this assembly, then an image directory three
        /// folders above the assembly's location, then subscribes a SchematicSelectionMediator to
        /// the UI event manager.
        /// </summary>
        void Melmedex.UI.Interfaces.IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();

            string imagesPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";
            context.RegisterImageDirectory(imagesPath);

            SchematicSelectionMediator mediator = new SchematicSelectionMediator();
            UIManager.Instance.EventManager.Subscribe(mediator);
        }

        /// <summary>
        /// Takes the entity of the single IComponentSelection in the operation's view and returns
        /// its "DataContainer" property.
        /// </summary>
        internal static DataContainerReference GetContainer(GuiOperationContext context)
        {
            DataContainerReference container = null;
            DataReference dr = context.View.GetSingleUISelection<Melmedex.ProjectSchematic.IComponentSelection>().Entity;
            container = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>(context.CommandContext, dr, "DataContainer");
            return container;
        }

        /// <summary>
        /// Looks at the workspace's ProjectSchematic view whatever view is passed; returns null
        /// when there is no workspace, no schematic view or no single selected container. A null
        /// view throws.
        /// </summary>
        internal static DataContainerReference GetFEMContainerFromSelection(View view)
        {
            if (view == null)
            {
                throw new ArgumentException("Parameter cannot be null", "guiInformation");
            }

            Workspace workspace = view.Workspace;
            IReadDataModel project = view.Project;

            if (workspace == null)
                return null;
            View projSchemView = workspace.GetView("ProjectSchematic");
            if (projSchemView == null)
                return null;
            DataContainerReference dcr = projSchemView.GetSingleUISelection<DataContainerReference>();
            if (dcr == null)
                return null;
            // The container type must equal the FEM setup type string exactly, or null is
            // returned.
            if (project.GetContainerType(dcr) != "Melmedex.FEModeler.Core.Addin:FEMSetup")
                return null;

            return dcr;
        }

        internal static DataReference GetFEMModel(IQueryContext context, DataContainerReference dcr)
        {
            return FEModeler.Core.Addin.GetFEMModel(context, dcr);
        }

        internal static UpstreamConnectionsObject GetUpstreamConnections(IQueryContext context, DataContainerReference dcr)
        {
            return Melmedex.FEModeler.Core.Addin.GetUpstreamConnections(context, dcr);
        }

        /// <summary>
        /// Reads "UserFileImported" from the core add-in's internal FEM model, not the model
        /// returned by GetFEMModel.
        /// </summary>
        internal static ImportationStatus GetImportationStatus(IProtectedContext context, DataContainerReference dcr)
        {
            DataReference modelRef = FEModeler.Core.Addin.GetFEMInternalModel(context, dcr);
            ImportationStatus importationStatus = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<ImportationStatus>(context, modelRef, "UserFileImported");
            return importationStatus;
        }

        /// <summary>
        /// Starts from the "ProjectPermanentFilesFolder" preference and replaces it with the folder
        /// of the first recent file whose type begins with the prefix AddInputMesh stores; list
        /// order decides which folder wins.
        /// </summary>
        internal static string GetLastOpenFolder(GuiOperationContext context)
        {
            string path = (string)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context.CommandContext, "ProjectPermanentFilesFolder");
            System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.TypeNamePair> recentFiles = Melmedex.Core.FileManagement.RecentlyUsedFilesManager.GetFileList();
            foreach (Melmedex.Core.DataModel.TypeNamePair recentFile in recentFiles)
            {
                string beginningOfString = recentFile.Type;
                if (beginningOfString.StartsWith("FEModelerInputFileType"))
                {
                    path = Path.GetDirectoryName(recentFile.Name);
                    break;
                }
            }
            return path;
        }

        /// <summary>
        /// Returns a selection only when the given view is the workspace's Data view; any other
        /// view or no workspace gives null.
        /// </summary>
        internal static DataReference GetSelectedReference(View view)
        {
            if (view == null)
            {
                throw new ArgumentException("Parameter cannot be null", "guiInformation");
            }
            Workspace workspace = view.Workspace;
            IReadDataModel project = view.Project;

            if (workspace == null)
                return null;
            View dataView = workspace.GetView(StaticGUIStrings.DataName);
            if (dataView == null || dataView != view)
                return null;
            return view.GetSingleUISelection<DataReference>();
        }

        internal static bool HasAtLeastOneInputMesh(IProtectedContext context, DataContainerReference container)
        {
            DataReference modelDataReference = Melmedex.FEModeler.Core.Addin.GetFEMModel(context, container);
            ModelObject model = DataModelHelper.TryBind<ModelObject>(context, modelDataReference);
            if (model.InputMeshes.Count == 0)
            {
                return false;
            }
            return true;
        }

        internal static bool HasAtLeastOneInputMesh(View view)
        {
            DataContainerReference femContainer = GetFEMContainerFromSelection(view);
            return HasAtLeastOneInputMesh(CurrentContext.AsCommandContext, femContainer);
        }

        /// <summary>
        /// Returns true at the first input mesh that implements UpstreamInputMeshObject; an empty
        /// mesh list gives false.
        /// </summary>
        internal static bool HasAtLeastOneUpstreamInputMesh(IProtectedContext context, DataContainerReference container)
        {
            DataReference modelDataReference = Melmedex.FEModeler.Core.Addin.GetFEMModel(context, container);
            ModelObject model = DataModelHelper.TryBind<ModelObject>(context, modelDataReference);
            foreach (DataReference inputMesh in model.InputMeshes)
            {
                bool isUpstreamInput = false;
                // The read lock is taken on the container owning the mesh, not on the container
                // passed in, and held only for the type check.
                using (context.ContainerReadLock(inputMesh.Container))
                {
                    isUpstreamInput = context.Project.Implements<UpstreamInputMeshObject>(inputMesh);
                }
                if (isUpstreamInput)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool IsFEMContainerSelected(View view)
        {
            if (GetFEMContainerFromSelection(view) == null)
                return false;
            return true;
        }

        /// <summary>
        /// True only when the view is the same object as the workspace's ProjectSchematic view; no
        /// workspace gives false.
        /// </summary>
        internal static bool IsSchematicView(View view)
        {
            if (view == null)
            {
                throw new ArgumentException("Parameter cannot be null", "guiInformation");
            }

            if (view.Workspace == null)
                return false;

            View schemView = view.Workspace.GetView("ProjectSchematic");
            return schemView == view;
        }

        /// <summary>
        /// Shared by every dialog call in the process; Unknown means no format has been chosen yet.
        /// </summary>
        static FEModeler.Core.ModelType m_LastInputFileFormat = FEModeler.Core.ModelType.Unknown;

        /// <summary>
        /// Returns OK only when a file was chosen and ends with an extension of the chosen filter;
        /// then selectedFilterIndex comes back lowered by one, equal to the chosen ModelType's int
        /// value. On other results the index is not shifted.
        /// </summary>
        internal static DialogResult ShowOpenFileDialogForInputFileSelection(GuiOperationContext context, DataContainerReference dcr, out string filePath, out int selectedFilterIndex)
        {
            filePath = string.Empty;
            selectedFilterIndex = -1;

            string lastOpenFolder = GetLastOpenFolder(context);
            if (Addin.m_LastInputFileFormat == FEModeler.Core.ModelType.Unknown)
                Addin.m_LastInputFileFormat = FEModeler.Core.ModelType.Abaqus;
            // Filter position is the stored format plus one, the reverse of the decrement below.
            int fileFormat = ((int)Addin.m_LastInputFileFormat) + 1;

            DialogResult rt = DialogResult.Cancel;
            // The beta preference picks both the filter string and its extension array; they must
            // stay paired because the returned index is used on that array.
            bool showBeta = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context.CommandContext, "ShowBetaOptions");
            string[] extensions = null;

            if (showBeta)
            {
                rt = FileDialog.ShowOpenDialog(
                    context.Workspace.FrameWindow.Window,
                    lastOpenFolder,
                    StaticGUIStrings.BetaSelectionFilterInputFiles,
                    fileFormat,
                    out filePath,
                    out selectedFilterIndex);

                extensions = StaticGUIStrings.BetaSelectionFilterExtensions;
            }
            else
            {
                rt = FileDialog.ShowOpenDialog(
                    context.Workspace.FrameWindow.Window,
                    lastOpenFolder,
                    StaticGUIStrings.SelectionFilterInputFiles,
                    fileFormat,
                    out filePath,
                    out selectedFilterIndex);

                extensions = StaticGUIStrings.SelectionFilterExtensions;
            }

            if (rt == DialogResult.OK)
            {
                bool found = false;
                // The index is used directly as a position in the extension array; for example
                // index 2 gives "def;res", split into "def" and "res".
                string[] filterExtensions = extensions[selectedFilterIndex].Split(';');
                foreach (string e in filterExtensions)
                {
                    // A case-insensitive suffix test on the whole path, so "part.inp" and
                    // "PART.INP" both match "inp".
                    if (filePath.EndsWith(e, StringComparison.CurrentCultureIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }

                // A mismatch becomes Cancel after the warning, so neither the remembered format
                // nor the index is updated.
                if (!found)
                {
                    MessageBox.Show(
                        UIManager.Instance.MainWindow.Window,
                        Melmedex.Core.Locale.Message.Format("The extension of this file is not comprised in the selection shown by the Extension Filter, in the File Dialog. It's important to select the appropriate Extension Filter as it will determine the format of the Mesh and thus, the appropriate Reader."),
                        Melmedex.Core.Locale.Message.Format("MELMEDEX Workbench"),
                        MessageBoxType.Warning,
                        MessageBoxButtons.OK);
                    rt = DialogResult.Cancel;
                    return rt;
                }

                // Example: index 2 becomes 1, is stored as the ModelType with value 1, and the
                // next call opens on filter position 2 again.
                selectedFilterIndex --; //0 is Unknown format = error
                Addin.m_LastInputFileFormat = (FEModeler.Core.ModelType)selectedFilterIndex;
            }

            return rt;
        }
    }
}
