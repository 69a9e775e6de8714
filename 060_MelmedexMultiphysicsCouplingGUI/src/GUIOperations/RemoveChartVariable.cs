/*
 * A GuiOperation created in code around one chart variable reference, with a display text and an
 * optional image name exposed through internal properties. Invoke deletes that variable through
 * the core DeleteChartVariable command, waiting for it to finish, but only while the stored
 * reference is non-null and still alive.
 */
using Melmedex.UI.Attributes;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.Core;
using Melmedex.ProjectSchematic;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  /// <summary>
  /// Carries no GuiOperation attributes; instances are created through the internal constructor
  /// with the target variable fixed at creation.
  /// </summary>
  public class RemoveChartVariable : GuiOperation
  {
  	private readonly string text;
  	private readonly string imageName;
  	private readonly DataReference variable;
  	
  	/// <summary>
  	/// The variable is captured here and cannot change later; imageName may be omitted and then
  	/// stays null.
  	/// </summary>
  	internal RemoveChartVariable(DataReference variable, string text, string imageName = null)
  	{
  		this.variable = variable;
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
      // If the variable was removed after this operation was built, IsAlive is false and Invoke
      // does nothing.
      if (variable != null && variable.IsAlive)
      {
      	Melmedex.MultiphysicsCoupling.Core.Commands.DeleteChartVariable.InvokeAndWait(context.CommandContext, variable);
      }
    }
    
  }
}
