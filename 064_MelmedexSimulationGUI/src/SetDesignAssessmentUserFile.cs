/*
 * Lets the user pick a design assessment XML file and switches the assessment setup to a
 * user-defined solver target. Invoke does nothing unless the chosen path exists. Otherwise it adds
 * the file to the recent list, resets the menu's checked item, and processes the file. It then
 * writes two properties on the first settings entity found in the setup container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.Utilities;

namespace Melmedex.Simulation.GUI
{
    [RecentlyUsedFiles("Design Assessment Files", FileFilter = "DesignAssessmentFile(*.xml)|*.xml", HasBrowse = true)]
    [ContextMenu(MenuLocationString = "Assessment Type", Priority = 1.99f)]
    [Visibility(AttributeOptions.NotWhileSolving | AttributeOptions.NotWhileSuppressed | AttributeOptions.NotWhileUpdating)]
    [GuiOperation("User Defined", ImageName = "uncheck", AllowNestedOperations = true)]
    public class SetDesignAssessmentUserFile : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            var file = GetPath();
            if (System.IO.File.Exists(file))
            {
                var data = Addin.DesignAssessmentContextMenuData;
                RecentlyUsedFilesManager.AddFile(file, "Design Assessment Files");
                var setup = new SetupDesignAssessmentHelper();

                data.UpdateCheckedItem("unknown");
                setup.ProcessSelectedFile(context, file);

                DataContainerReference dataContainerReference = Addin.GetSetupDataContainer(context.View, context.Project);
                DataReference settingsReference;
                // The read lock covers only the lookup of the settings reference and is released
                // before the property commands run.
                using (((IReadLockContainer)context.CommandContext).ContainerReadLock(dataContainerReference))
                {
                    settingsReference = context.Project.GetDataReferencesByType(dataContainerReference, "DesignAssessmentSetupSettingsType").TryFirst();
                }
                SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, settingsReference, "SolverTarget", "UserDefined");
                // Only the file name is stored, without its directory: a path of C:\a\b.xml is
                // stored as b.xml.
                SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, settingsReference, "UserAttributeFile", System.IO.Path.GetFileName(file));

            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            var setup = new SetupDesignAssessmentHelper();
            context.Visible = setup.ShouldBeVisible(context);
        }
    }
}
