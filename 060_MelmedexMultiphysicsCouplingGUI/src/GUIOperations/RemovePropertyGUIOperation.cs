/*
 * A GuiOperation created in code that removes one expert settings property, named by the parameter
 * given at construction, from the item selected in the Data view. Invoke picks the view to read
 * the selection from, takes its single SCTagInfo selection, and runs the core remove command with
 * the item's data reference and the parameter name.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI  ;
using Melmedex.MultiphysicsCoupling.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  public class RemovePropertyGUIOperation : GuiOperation
  {
  	/// <summary>
  	/// The property name passed to the remove command; fixed for the lifetime of the operation.
  	/// </summary>
  	private readonly string parameter;
  	
  	private readonly string text;
  	
  	private readonly string imageName;
  	
  	internal RemovePropertyGUIOperation(string parameter, string text, string imageName = null)
  	{
  		this.parameter = parameter;
  		this.text = text;
  		this.imageName = imageName;
  	}
  	
  	internal string Text
  	{
  		get { return text; }
  	}
  	
  	internal string ImageName
  	{
  		get { return imageName; }
  	}
  	
    public override void Invoke(GuiOperationContext context)
    {
      var view = context.View;
	    // When invoked from the Property view, the item is taken from the Data view's selection.
	    // From any other view, that view's own selection is used.
	    if (context.View.Name == "Property")
	    {
	    	view = context.Workspace.GetView("Data", true);
	    }
	    
	    // The Data view lookup can return null, in which case nothing is removed.
	    if (view != null) {
        SCTagInfo selectionInfo = view.GetSingleUISelection<SCTagInfo>();
        // Requires a single selected item with a data reference; otherwise Invoke does nothing.
        if (selectionInfo != null && selectionInfo.DataReference != null) {
        	RemoveExpertSettingsPropertyInvoker.InvokeAndWait(context.CommandContext, selectionInfo.DataReference, parameter);
      	}
      }
    }
  }
}
