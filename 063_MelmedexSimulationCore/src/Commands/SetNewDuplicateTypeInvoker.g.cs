using System;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Sets the new Duplicate Type as Full or No Results.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetNewDuplicateTypeInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "SetNewDuplicateType";

		/// <summary>
		/// Sets the new Duplicate Type as Full or No Results.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="DuplicateType">A 'Integer' named 'DuplicateType' which is not specified in the Script Command Editor.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, int DuplicateType )
		{
			SetNewDuplicateTypeInvoker invoker = new SetNewDuplicateTypeInvoker();
			invoker.SetDuplicateType( DuplicateType );
			return context.InvokeAsync( Name, invoker._args );
		}

		/// <summary>
		/// Sets the new Duplicate Type as Full or No Results.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="DuplicateType">A 'Integer' named 'DuplicateType' which is not specified in the Script Command Editor.</param>
		public static void InvokeAndWait( IProtectedContext context, int DuplicateType )
		{
			SetNewDuplicateTypeInvoker invoker = new SetNewDuplicateTypeInvoker();
			invoker.SetDuplicateType( DuplicateType );
			context.InvokeAsync( Name, invoker._args ).Wait();
		}

		/// <summary>
		/// Create an invoker for command SetNewDuplicateType.
		/// </summary>
		public static SetNewDuplicateTypeInvoker Create()
		{
			SetNewDuplicateTypeInvoker invoker = new SetNewDuplicateTypeInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'DuplicateType' argument.
		/// </summary>
		/// <param name="DuplicateType">A 'Integer' named 'DuplicateType' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public SetNewDuplicateTypeInvoker SetDuplicateType(int DuplicateType)
		{
			_args["DuplicateType"] = DuplicateType;
			return this;
		}

		/// <summary>
		/// Invokes the 'SetNewDuplicateType' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'SetNewDuplicateType' command asynchronously with the arguments provided at class creation.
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
