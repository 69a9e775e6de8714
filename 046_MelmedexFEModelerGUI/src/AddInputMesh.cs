namespace Melmedex.FEModeler.GUI
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.UI;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Attributes;
    using Melmedex.FEModeler.Core;
    using Melmedex.FEModeler.Core.DataModel;
    using Melmedex.FEModeler.Core.Commands;
    using Melmedex.FEModeler.Core.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.FileManagement;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// Adds an input mesh file to the selected FEMSetup container, either browsed for or taken from
    /// the recent-file list.
    /// </summary>
    [ContextMenu]
    [GuiOperation("Add Input Mesh", IsNestableOperation = true)]
    [RecentlyUsedFiles("FEDummyFileType")]
    public class AddInputMesh : RecentlyUsedFilesOperation
    {
        /// <summary>
        /// This is built lazily once per instance from the ModelType values.
        /// </summary>
        private List<string> m_FileTypes;

        public AddInputMesh()
        {
            this.m_FileTypes = null;
        }

        public static void AskUserForFileAndInvoke(GuiOperationContext context)
        {
            AddInputMesh op = new AddInputMesh();

            // A null or empty path means the user cancelled or picked a mismatched file, so
            // nothing is invoked.
            string path = op.GetBrowseFilePath(context);
            if (string.IsNullOrEmpty(path))
                return;

            op.SetPath(path);

            op.Invoke(context);
        }

        /// <summary>
        /// Invoked when the Browse button is pressed.
        /// File Dialog must be opened and the user asked for input file to add to the Editor.
        /// </summary>
        public override string GetBrowseFilePath(GuiOperationContext context)
        {
            DataContainerReference container = Addin.GetContainer(context);

            string fileName;
            int selectedFilterIndex;
            bool hasSelectedValidFile = this.AskFileFromUser(context, container, out fileName, out selectedFilterIndex);

            if (!hasSelectedValidFile)
            {
                return null;
            }

            // set the recently used file type equal to the selected file type
            this.SetRecentFileType(this.GetFileTypes()[selectedFilterIndex]);

            return fileName;
        }

        public override ReadOnlyCollection<string> GetFileTypes()
        {
            if (this.m_FileTypes == null)
            {
                // Enum.GetValues returns values sorted by their underlying value. That order is
                // what the filter index is matched against.
                Array FileTypes = System.Enum.GetValues(typeof(Core.ModelType));
                this.m_FileTypes = new List<string>();

                foreach (FEModeler.Core.ModelType type in FileTypes)
                {
                    this.m_FileTypes.Add("FEModelerInputFileType:" + type.ToString());
                }
            }

            return new ReadOnlyCollection<string>(this.m_FileTypes);
        }

        /// <summary>
        /// The actual GUI operation that gets called by the framework to invoke the changed in the GUI and then in the model.
        /// </summary>
        public override void Invoke(GuiOperationContext context)
        {
            // The path is set either by the browse step or by the recent-file entry being
            // replayed.
            string path = this.GetPath();
            DataContainerReference container = Addin.GetContainer(context);
            if (container == null)
            {
                throw new Exception("We should have a container here !");
            }

            string containerType = context.Project.GetContainerType(container);
            if (containerType == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                // first check if the file still exists
                if (!File.Exists(path))
                {
                    MessageBox.Show(
                        UIManager.Instance.MainWindow.Window,
                        Melmedex.Core.Locale.Message.Format("This Input File does no longer exist."),
                        Melmedex.Core.Locale.Message.Format("MELMEDEX Workbench"),
                        MessageBoxType.Warning,
                        MessageBoxButtons.OK);

                    ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("The input file \"{0}\" no longer exist.", path));
                    // A vanished file is dropped from the recent list so it is not offered again.
                    RecentlyUsedFilesManager.DeleteFile(path, this.GetRecentFileType());
                    return;
                }

                // This default is never used: GetFormat either returns a value or the method
                // returns in the catch.
                Core.ModelType type = Core.ModelType.MechAPDLCDB;
                try
                {
                    // The format comes from the recent-file type string, so an entry recorded
                    // under another type fails here.
                    type = this.GetFormat();
                }
                catch (System.Exception)
                {
                    ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("Impossible to retrieve the format of the mesh for the recently used file \"{0}\".", path));
                    RecentlyUsedFilesManager.DeleteFile(path, this.GetRecentFileType());
                    return;
                }

                AddMeshFileInvoker.InvokeAndWait(context.CommandContext, container, path, type, false, false);

                // now add it back in recently used files log and not just its path since its type might have changed.
                RecentlyUsedFilesManager.AddFile(path, "FEModelerInputFileType:" + type.ToString());
            }
        }

        /// <summary>
        /// Makes the operation visible if it is eligible for the input selection.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = Addin.IsFEMContainerSelected(guiInformation.View) && Addin.IsSchematicView(guiInformation.View);
        }

        /// <summary>
        /// Ask the user for an input file, open in a File Dialog, to the Beneficiary of the Model.
        /// The File Dialog shows the appropriate Extension Filter depending on the file Type for Mesh Input.
        /// </summary>
        private bool AskFileFromUser(GuiOperationContext context, DataContainerReference container, out string selectedFile, out int selectedFilterIndex)
        {
            DialogResult rt = Addin.ShowOpenFileDialogForInputFileSelection(context, container, out selectedFile, out selectedFilterIndex);

            if (rt != DialogResult.OK)
                return false;

            return true;
        }

        /// <summary>
        /// Retrieve the EM format from the RecentlyUsedFile type.
        /// </summary>
        private Core.ModelType GetFormat()
        {
            // This expects exactly "prefix:Name". Any other shape throws.
            string[] tokens = this.GetRecentFileType().Split(':');
            if (tokens.Length != 2)
            {
                System.Console.WriteLine("FEM: The tokens used to extract the format of the input file were badly initialized (1)");
                throw new System.Exception("Impossible to extract the Format from the tokens");
            }

            // Only the listed names map to a format. An unlisted name, "Unknown" included, throws
            // after the switch.
            switch (tokens[1])
            {
                case "Abaqus":                  return Core.ModelType.Abaqus;
                case "AbaqusResults":           return Core.ModelType.AbaqusResults;
                case "ACMO":                    return Core.ModelType.ACMO;
                case "CFX":                     return Core.ModelType.CFX;
                case "CMDB":                    return Core.ModelType.CMDB;
                case "Fluent":                  return Core.ModelType.Fluent;
                case "Icem":                    return Core.ModelType.Icem;
                case "MechAPDLCDB":             return Core.ModelType.MechAPDLCDB;
                case "MechAPDLRST":             return Core.ModelType.MechAPDLRST;
                case "Nastran":                 return Core.ModelType.Nastran;
                case "NastranResults":          return Core.ModelType.NastranResults;
                case "SamcefResults":           return Core.ModelType.SamcefResults;
                case "SimulationSetup":         return Core.ModelType.SimulationSetup;
                case "STL":                     return Core.ModelType.STL;
            }

            System.Console.WriteLine("FEM: The tokens used to extract the format of the input file were badly initialized (2)");
            throw new System.Exception("Impossible to extract the Format from the tokens");
        }
    }
}
