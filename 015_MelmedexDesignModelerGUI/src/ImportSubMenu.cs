using Melmedex.UI.Interfaces;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;


namespace Melmedex.DesignModeler.GUI
{
    // OldSupport: Menu bar structure changes
    [GuiOperation("Import Geometry")]
    [ContextMenu(Priority = 4.70f)]
    [Visibility(AttributeOptions.LocalComponentSelected | AttributeOptions.ProjectTreeView)]
    public  class ImportSubMenu : IGuiOperationContainer
    {
    
        #region IGuiOperationContainer Members

        /// <summary>
        /// This operation determines the visibility for this operation.
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
       
          
        #endregion
    }
}
