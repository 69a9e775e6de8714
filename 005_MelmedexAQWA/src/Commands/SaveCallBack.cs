using Melmedex.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Standard;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    ///  Save trigger from AQWA editor.  Publishes Workbench save event in order to save all Workbench Schematic objects.
    /// </summary>
    [Command("SaveCallBack", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public partial class SaveCallBack : ICommand
    {
        /// <summary>
        /// Indicates if the save as dialog should open to prompt user for new project name and location
        /// </summary>
        [Parameter]
        public int saveAs;
            
        /// <summary>
        /// Runs a project save when the editor requests one; saveAs picks between save and save-as.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Any positive saveAs means save-as; zero or negative runs a plain save.
            if (saveAs > 0)
            {
                if (UIManager.IsRunningInteractively)
                {
                    UIManager.Instance.InvokeOperation(typeof(SaveProjectAsOperation));
                }
                else
                {
                    // With no interactive UI there is no save-as dialog, so this falls back to a
                    // forced save of the whole project in place.
                    Melmedex.Core.Persistence.Commands.SaveCommand.InvokeAndWait( context, containerToBeSaved:null, forceSaveEvenWhenDirty:true);
                }
            }
            else
            {
                if (UIManager.IsRunningInteractively)
                {
                    UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
                }
                else
                {
                    Melmedex.Core.Persistence.Commands.SaveCommand.InvokeAndWait( context, containerToBeSaved:null, forceSaveEvenWhenDirty:true);
                }
            }
        }
    }
}
