using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Filters the Workflow Design Schematic 
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class FilterTreeInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "FilterTree";

		/// <summary>
		/// Filters the Workflow Design Schematic 
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="AddinCollectionManager">A 'DataReference' named 'AddinCollectionManager' which is not specified in the Script Command Editor.</param>
        /// <param name="AnalysisTypes">A 'List' named 'AnalysisTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="PhysicsTypes">A 'List' named 'PhysicsTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="SolverTypes">A 'List' named 'SolverTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="DSIds">A 'Dictionary' named 'DSIds' which is not specified in the Script Command Editor.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataReference AddinCollectionManager, List<string> AnalysisTypes, List<string> PhysicsTypes, List<string> SolverTypes, Object DSIds )
		{
			FilterTreeInvoker invoker = new FilterTreeInvoker();
			invoker.SetAddinCollectionManager( AddinCollectionManager );
			invoker.SetAnalysisTypes( AnalysisTypes );
			invoker.SetPhysicsTypes( PhysicsTypes );
			invoker.SetSolverTypes( SolverTypes );
			invoker.SetDSIds( DSIds );
			return context.InvokeAsync( Name, invoker._args );
		}

		/// <summary>
		/// Filters the Workflow Design Schematic based on Filter properties set
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="AddinCollectionManager">A 'DataReference' named 'AddinCollectionManager' which is not specified in the Script Command Editor.</param>
        /// <param name="AnalysisTypes">A 'List' named 'AnalysisTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="PhysicsTypes">A 'List' named 'PhysicsTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="SolverTypes">A 'List' named 'SolverTypes' which is not specified in the Script Command Editor.</param>
        /// <param name="DSIds">A 'Dictionary' named 'DSIds' which is not specified in the Script Command Editor.</param>
		public static void InvokeAndWait( IProtectedContext context, DataReference AddinCollectionManager, List<string> AnalysisTypes, List<string> PhysicsTypes, List<string> SolverTypes, Object DSIds )
		{
			FilterTreeInvoker invoker = new FilterTreeInvoker();
			invoker.SetAddinCollectionManager( AddinCollectionManager );
			invoker.SetAnalysisTypes( AnalysisTypes );
			invoker.SetPhysicsTypes( PhysicsTypes );
			invoker.SetSolverTypes( SolverTypes );
			invoker.SetDSIds( DSIds );
			context.InvokeAsync( Name, invoker._args ).Wait();
		}

		/// <summary>
		/// Create an invoker for command FilterTree.
		/// </summary>
		public static FilterTreeInvoker Create()
		{
			FilterTreeInvoker invoker = new FilterTreeInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'AddinCollectionManager' argument.
		/// </summary>
		/// <param name="AddinCollectionManager">A 'DataReference' named 'AddinCollectionManager' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public FilterTreeInvoker SetAddinCollectionManager(DataReference AddinCollectionManager)
		{
			_args["AddinCollectionManager"] = AddinCollectionManager;
			return this;
		}

		/// <summary>
		/// Sets the 'AnalysisTypes' argument.
		/// </summary>
		/// <param name="AnalysisTypes">A 'List' named 'AnalysisTypes' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public FilterTreeInvoker SetAnalysisTypes(List<string> AnalysisTypes)
		{
			_args["AnalysisTypes"] = AnalysisTypes;
			return this;
		}

		/// <summary>
		/// Sets the 'PhysicsTypes' argument.
		/// </summary>
		/// <param name="PhysicsTypes">A 'List' named 'PhysicsTypes' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public FilterTreeInvoker SetPhysicsTypes(List<string> PhysicsTypes)
		{
			_args["PhysicsTypes"] = PhysicsTypes;
			return this;
		}

		/// <summary>
		/// Sets the 'SolverTypes' argument.
		/// </summary>
		/// <param name="SolverTypes">A 'List' named 'SolverTypes' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public FilterTreeInvoker SetSolverTypes(List<string> SolverTypes)
		{
			_args["SolverTypes"] = SolverTypes;
			return this;
		}

		/// <summary>
		/// Sets the 'DSIds' argument.
		/// </summary>
		/// <param name="DSIds">A 'Dictionary' named 'DSIds' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public FilterTreeInvoker SetDSIds(Object DSIds)
		{
			_args["DSIds"] = DSIds;
			return this;
		}

		/// <summary>
		/// Invokes the 'FilterTree' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'FilterTree' command asynchronously with the arguments provided at class creation.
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
