using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Creates a Setup data container and saves the container in the project schematic under specified system
	/// </summary>
	/// <param name="Name">Name of the setup container</param>
	/// <param name="System">The system under which to create the container</param>
	/// <param name="CreatedContainer">Setup data container created as output</param>
	/// <param name="AllSystemProperties">Dictionary of system properties created by the add-in</param>
	/// <param name="FromDuplicate">True if the setup container is created on system duplication</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateSetupContainerInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "CreateSetupContainer";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			string Name
			,Melmedex.Core.DataModel.DataReference System
			,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer
			,object AllSystemProperties
			,bool FromDuplicate

		)
		{
            CreateSetupContainerInvoker _instance = new CreateSetupContainerInvoker();

			_instance.SetName(Name);
			_instance.SetSystem(System);
			_instance.SetCreatedContainer(CreatedContainer);
			_instance.SetAllSystemProperties(AllSystemProperties);
			_instance.SetFromDuplicate(FromDuplicate);
			
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateSetupContainerInvoker.Name, _instance._args);
		}

		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			string Name
			,Melmedex.Core.DataModel.DataReference System
			,Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer
			,object AllSystemProperties
			,bool FromDuplicate

		)
		{
            CreateSetupContainerInvoker _instance = new CreateSetupContainerInvoker();
			_instance.SetName(Name);
			_instance.SetSystem(System);
			_instance.SetCreatedContainer(CreatedContainer);
			_instance.SetAllSystemProperties(AllSystemProperties);
			_instance.SetFromDuplicate(FromDuplicate);
			
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateSetupContainerInvoker.Name, _instance._args).Wait();
		}

		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static CreateSetupContainerInvoker Create()
		{
			return new CreateSetupContainerInvoker();
		}

		/// <summary>
		/// Sets Name of setup container to create
		/// </summary>
		public CreateSetupContainerInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}

		/// <summary>
		/// Sets System associated with given container
		/// </summary>
		public CreateSetupContainerInvoker SetSystem(Melmedex.Core.DataModel.DataReference System)
		{
			_args["System"] = System;
			return this;
		}

		/// <summary>
		/// Sets Created container
		/// </summary>
		public CreateSetupContainerInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}

		/// <summary>
		/// Sets Dictionary of all system properties created by add-ins with names and values
		/// </summary>
		public CreateSetupContainerInvoker SetAllSystemProperties(object AllSystemProperties)
		{
			_args["AllSystemProperties"] = AllSystemProperties;
			return this;
		}

		/// <summary>
		/// Sets Whether setup is being created from duplicate or not
		/// </summary>
		public CreateSetupContainerInvoker SetFromDuplicate(bool FromDuplicate)
		{
			_args["FromDuplicate"] = FromDuplicate;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
}
