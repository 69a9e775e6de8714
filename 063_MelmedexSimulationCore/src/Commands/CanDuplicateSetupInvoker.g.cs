using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Sends the request to validate old and new setup data to determine if duplication is possible.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CanDuplicateSetupInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "CanDuplicateSetup";

		/// <summary>
		/// Sends the request to validate old and new setup data to determine if duplication is possible.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="DuplicatingSystemProperties">A 'Dictionary' named 'DuplicatingSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <param name="NewSystemProperties">A 'Dictionary' named 'NewSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <returns>An output object which stores the results of this command.</returns>
		public static Output<bool> InvokeAsync( IQueryContext context, Dictionary<string, List<string>> DuplicatingSystemProperties, Dictionary<string, List<string>> NewSystemProperties )
		{
			CanDuplicateSetupInvoker invoker = new CanDuplicateSetupInvoker();
			invoker.SetDuplicatingSystemProperties( DuplicatingSystemProperties );
			invoker.SetNewSystemProperties( NewSystemProperties );
			Output<bool> CanDuplicate1 = new Output<bool>();
			invoker.SetCanDuplicate( CanDuplicate1 );
			context.InvokeAsync( Name, invoker._args );
			return CanDuplicate1;
		}

		/// <summary>
		/// Sends the request to validate old and new setup data to determine if duplication is possible.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="DuplicatingSystemProperties">A 'Dictionary' named 'DuplicatingSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <param name="NewSystemProperties">A 'Dictionary' named 'NewSystemProperties' which is not specified in the Script Command Editor.</param>
        /// <returns>The value of the command.</returns>
		public static bool InvokeAndWait( IQueryContext context, Dictionary<string, List<string>> DuplicatingSystemProperties, Dictionary<string, List<string>> NewSystemProperties )
		{
			CanDuplicateSetupInvoker invoker = new CanDuplicateSetupInvoker();
			invoker.SetDuplicatingSystemProperties( DuplicatingSystemProperties );
			invoker.SetNewSystemProperties( NewSystemProperties );
			Output<bool> CanDuplicate1 = new Output<bool>();
			invoker.SetCanDuplicate( CanDuplicate1 );
			context.InvokeAsync( Name, invoker._args ).Wait();
			return CanDuplicate1.Get();
		}

		/// <summary>
		/// Create an invoker for command CanDuplicateSetup.
		/// </summary>
		public static CanDuplicateSetupInvoker Create()
		{
			CanDuplicateSetupInvoker invoker = new CanDuplicateSetupInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'DuplicatingSystemProperties' argument.
		/// </summary>
		/// <param name="DuplicatingSystemProperties">A 'Dictionary' named 'DuplicatingSystemProperties' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public CanDuplicateSetupInvoker SetDuplicatingSystemProperties(Dictionary<string, List<string>> DuplicatingSystemProperties)
		{
			_args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
			return this;
		}

		/// <summary>
		/// Sets the 'NewSystemProperties' argument.
		/// </summary>
		/// <param name="NewSystemProperties">A 'Dictionary' named 'NewSystemProperties' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public CanDuplicateSetupInvoker SetNewSystemProperties(Dictionary<string, List<string>> NewSystemProperties)
		{
			_args["NewSystemProperties"] = NewSystemProperties;
			return this;
		}

		/// <summary>
		/// Sets the 'CanDuplicate' argument.
		/// </summary>
		/// <param name="CanDuplicate">An output argument to hold the boolean value of 'CanDuplicate'.</param>
		/// <returns>The current invoker.</returns>
		public CanDuplicateSetupInvoker SetCanDuplicate(Output<bool> CanDuplicate)
		{
			_args["CanDuplicate"] = CanDuplicate;
			return this;
		}

		/// <summary>
		/// Invokes the 'CanDuplicateSetup' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'CanDuplicateSetup' command asynchronously with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync( Name, _args );
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
	}
}
