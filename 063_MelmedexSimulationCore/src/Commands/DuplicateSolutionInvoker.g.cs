using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Duplicates the solution for the next simulation step.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateSolutionInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "DuplicateSolution";

		/// <summary>
		/// Duplicates the solution for the next simulation step.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Name">A 'String' named 'Name' which is not specified in the Script Command Editor.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="UpstreamContainerMap">A 'Dictionary' named 'UpstreamContainerMap' which is not specified in the Script Command Editor.</param>
        /// <param name="CanDestroySourceData">A 'Boolean' named 'CanDestroySourceData' which is not specified in the Script Command Editor.</param>
        /// <param name="AllSystemProperties">A 'Dictionary' named 'AllSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <returns>An output object which stores the results of this command.</returns>
		public static Output<DataContainerReference> InvokeAsync( IProtectedContext context, String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, Object AllSystemProperties )
		{
			DuplicateSolutionInvoker invoker = new DuplicateSolutionInvoker();
			invoker.SetName( Name );
			invoker.SetContainer( Container );
			invoker.SetUpstreamContainerMap( UpstreamContainerMap );
			invoker.SetCanDestroySourceData( CanDestroySourceData );
			Output<DataContainerReference> CreatedContainer1 = new Output<DataContainerReference>();
			invoker.SetCreatedContainer( CreatedContainer1 );
			invoker.SetAllSystemProperties( AllSystemProperties );
			context.InvokeAsync( DuplicateSolutionInvoker.Name, invoker._args );
			return CreatedContainer1;
		}

		/// <summary>
		/// Duplicates the solution for the next simulation step.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Name">A 'String' named 'Name' which is not specified in the Script Command Editor.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="UpstreamContainerMap">A 'Dictionary' named 'UpstreamContainerMap' which is not specified in the Script Command Editor.</param>
        /// <param name="CanDestroySourceData">A 'Boolean' named 'CanDestroySourceData' which is not specified in the Script Command Editor.</param>
        /// <param name="AllSystemProperties">A 'Dictionary' named 'AllSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <returns>The value of the command.</returns>
		public static DataContainerReference InvokeAndWait( IProtectedContext context, String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, Object AllSystemProperties )
		{
			DuplicateSolutionInvoker invoker = new DuplicateSolutionInvoker();
			invoker.SetName( Name );
			invoker.SetContainer( Container );
			invoker.SetUpstreamContainerMap( UpstreamContainerMap );
			invoker.SetCanDestroySourceData( CanDestroySourceData );
			Output<DataContainerReference> CreatedContainer1 = new Output<DataContainerReference>();
			invoker.SetCreatedContainer( CreatedContainer1 );
			invoker.SetAllSystemProperties( AllSystemProperties );
			context.InvokeAsync( DuplicateSolutionInvoker.Name, invoker._args ).Wait();
			return CreatedContainer1.Get();
		}

		/// <summary>
		/// Create an invoker for command DuplicateSolution.
		/// </summary>
		public static DuplicateSolutionInvoker Create()
		{
			DuplicateSolutionInvoker invoker = new DuplicateSolutionInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'Name' argument.
		/// </summary>
		/// <param name="Name">A 'String' named 'Name' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetName(String Name)
		{
			_args["Name"] = Name;
			return this;
		}

		/// <summary>
		/// Sets the 'Container' argument.
		/// </summary>
		/// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Sets the 'UpstreamContainerMap' argument.
		/// </summary>
		/// <param name="UpstreamContainerMap">A 'Dictionary' named 'UpstreamContainerMap' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			_args["UpstreamContainerMap"] = UpstreamContainerMap;
			return this;
		}

		/// <summary>
		/// Sets the 'CanDestroySourceData' argument.
		/// </summary>
		/// <param name="CanDestroySourceData">A 'Boolean' named 'CanDestroySourceData' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetCanDestroySourceData(bool CanDestroySourceData)
		{
			_args["CanDestroySourceData"] = CanDestroySourceData;
			return this;
		}

		/// <summary>
		/// Sets the 'CreatedContainer' argument.
		/// </summary>
		/// <param name="CreatedContainer">An output argument to hold the DataContainerReference value of 'CreatedContainer'.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}

		/// <summary>
		/// Sets the 'AllSystemProperties' argument.
		/// </summary>
		/// <param name="AllSystemProperties">A 'Dictionary' named 'AllSystemProperties' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public DuplicateSolutionInvoker SetAllSystemProperties(Object AllSystemProperties)
		{
			_args["AllSystemProperties"] = AllSystemProperties;
			return this;
		}

		/// <summary>
		/// Invokes the 'DuplicateSolution' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'DuplicateSolution' command asynchronously with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync( Name, _args );
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
	}
}
