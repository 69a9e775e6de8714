using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

	
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;


namespace Melmedex.CFX.Foundation.Commands
{
	[Command("CreateSystemForImport", Exposure=ExposureLevel.Advanced, Namespace="CFX")]
	public  partial class CreateSystemForImportCommand 
	{

		/// <summary>
		/// Template name looked up through FoundationAddin to find the system template.
		/// </summary>
		[Parameter]
		public string SystemName;

		
		
		
		[Parameter]
		public string SystemDisplayName;

		
		
		
		[Parameter]
		public string ComponentTemplateBaseName;

		
		
		
		/// <summary>
		/// Return value holding the matched component reference, or null if the system has no
		/// components.
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Melmedex.Core.Commands.Output<DataReference> Cell;

		
		
		
		public void Execute(IFullContext context)
		{
			//Find the template by name.
			DataReference templateRef = FoundationAddin.GetSystemTemplateByName(context, this.SystemName);

			//Create a command to make instance from the template
			DataReference system = Melmedex.ProjectSchematic.Commands.CreateSystemFromTemplateCommand.InvokeAndWait(context, templateRef, SystemDisplayName);
			// The display name is passed both at creation and to an explicit rename, so the final
			// name always comes from the rename command.
			Melmedex.ProjectSchematic.Commands.RenameSystemCommand.InvokeAndWait(context, system, this.SystemDisplayName);

			//get the system object
			SystemEntity systemEntity = context.Project.Bind<SystemEntity>(system);

			DataReference cell = null;

			//Loop through components until the the one with matching cell type found.  Return it.
			for (Int32 ii = 0; ii < systemEntity.Components.Count; ii++)
			{
				// If no component matches, the loop ends with the last component assigned, so that
				// one is returned; with no components the result stays null.
				cell = systemEntity.Components[ii];
				ComponentEntity cellEntity = context.Project.Bind<ComponentEntity>(cell);

				// Comparison is ordinal and case-sensitive; the first matching component wins when
				// several share the base name.
				if (cellEntity.Template.BaseName == this.ComponentTemplateBaseName)
					break;
			}

			Cell.Set(cell);
		}
	}
}
