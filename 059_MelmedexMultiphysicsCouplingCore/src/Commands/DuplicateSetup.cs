/*
 * Duplicates a setup container as a command. ValidateArguments rejects any missing argument except
 * the flag CanDestroySourceData. ExecuteCommand then creates a new setup container in the same
 * system as the source and copies the source's data objects into it. The copy uses
 * UpstreamContainerMap to remap references.
 */
#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Addins.Infrastructure.CommandUtilities;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	
    [Command("DuplicateSetup", Namespace = "MultiphysicsCoupling",
		Exposure = ExposureLevel.Internal)]	
	public partial class DuplicateSetup : CommandHelper
	{																							   
		
		[Parameter]        																		
		public string Name;																	
												
		
		[Parameter]        																		
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
	    
	    /// <summary>
	    /// Maps source upstream containers to the containers the duplicate should reference
	    /// instead; it is passed to LockAndReplicateAll and may be empty but not null.
	    /// </summary>
	    [Parameter]
	    public System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap;
																	
		[Parameter]
		public bool CanDestroySourceData;
	
        [Parameter(IsReturnValue = true)]																
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;
		
		[Parameter]
		public Melmedex.ProjectSchematic.SystemPropertyDictionary AllSystemProperties;

		public override void ValidateArguments(IFullContext context)
		{
			if (this.Name == null)
				throw new ArgumentException("Name cannot be null.");
			if (this.Container == null)
				throw new ArgumentException("Container cannot be null.");
			if (this.UpstreamContainerMap == null)
				throw new ArgumentException("UpstreamContainerMap cannot be null.");
			// The casts to object make these checks plain reference comparisons, bypassing any ==
			// operator the Output and dictionary types might overload.
			if ((object)this.CreatedContainer == null)
				throw new ArgumentException("CreatedContainer cannot be null.");
			if ((object)this.AllSystemProperties == null)
				throw new ArgumentException("AllSystemProperties cannot be null.");
		}


		/// <summary>
		/// The duplicate is a new setup cell of the same system made the way the schematic makes one, its data objects
		/// replicated from the original's (its settings), as 005's CloneModel replicates its model's.
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			// Creation must run first: the next statement reads the new container through
			// CreatedContainer.Get(), relying on this call to have set it.
			CreateSetupContainerInvoker.InvokeAndWait(context, this.Name, Melmedex.ProjectSchematic.Schematic.SystemOf(context.Project, this.Container).GetDataReference(), this.CreatedContainer, this.AllSystemProperties);
			// Both containers are fetched as DataObjectContainer with the same key; source is the
			// original, target the newly created one.
			new StandardDataObjectReplicator((DataObjectContainer)context.Project.GetContainerObject(this.Container, SCConstants.MagicKey),
				(DataObjectContainer)context.Project.GetContainerObject(this.CreatedContainer.Get(), SCConstants.MagicKey), context.Project).LockAndReplicateAll(context, this.UpstreamContainerMap);
		}
	}			            
}

#pragma warning restore 1591
