/*
 * Context-menu operation that picks an XML settings file and reads it into the ICE setup
 * container. Invoke stops unless the view is a project schematic with a single, non-sharing-slave
 * selection and a file was chosen. It then looks up the container reference and runs
 * ICEReadSetupSetting, waiting for the command. GuiItemCallBack shows the entry only when the beta
 * flag is set and an ICE setup container is selected.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.GUI
{
  [GuiOperation("Browse...", ImageName = "import")]
  [ContextMenuEntry(MenuLocationString = "Read Settings", Priority = 4.9f)]
  [Visibility(AttributeOptions.Visible | AttributeOptions.Enabled |
                        AttributeOptions.SingleSelect)]
  public class ReadXMLFile : IGuiOperation, IGuiOperationContainer
  {

    /// <summary>
    /// Static, so it is shared by every instance; GuiItemCallBack overwrites visible on each call,
    /// while enabled is not assigned here.
    /// </summary>
    public static bool visible = false;// default NOT Enabled
    public static bool enabled = false;

    public void Invoke(GuiOperationContext context)
    {
     
      Melmedex.ProjectSchematic.View.ProjectSchematicView projectSchematicView = context.View as Melmedex.ProjectSchematic.View.ProjectSchematicView;
      if (projectSchematicView == null)
      {
        return;
      }

      IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();

      if (selection == null || selection.IsSharingSlave())
      {
        return;
      }

      string readFileName = "";
      
      readFileName = ICUtility.BrowseFile("Browse data XML", "Setting xml (.xml)|*xml");

      if(string.IsNullOrEmpty(readFileName))
      {
        return;
      }
      DataContainerReference iceContainerRef;
      DataReference iceSetupDataRef;
      // Only the container reference is passed on; iceSetupDataRef is fetched but left unused.
      ICUtility.GetICESetupDataRefAndDataContainerRef(out iceContainerRef, out iceSetupDataRef, null);

      Melmedex.ICEngine.Commands.ICEReadSetupSetting.InvokeAndWait(context.CommandContext, iceContainerRef, readFileName);
      

    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      if(ICUtility.isBetaFlag())
      {
        context.Visible = Addin.IsICESetupContainerSelected(context.View, ((Melmedex.Core.IExecutionContext)context.QueryContext).Project);
      }
      else
      {
        context.Visible = false;
      }
      visible = context.Visible;
    }
  }      
}
