using System;

using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetSystemAttributeInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "SetSystemAttribute";
		private ArgumentDictionary _args = new ArgumentDictionary();

        public SetSystemAttributeInvoker SetKey(System.String Key)
        {
            _args["Key"] = Key;
            return this;
        }

        public SetSystemAttributeInvoker SetValue(System.String Value)
        {
            _args["Value"] = Value;
            return this;
        }

		/// <summary>
		/// Invoke the SetSystemAttribute command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String Key, System.String Value)
		{
			SetSystemAttributeInvoker invoker = new SetSystemAttributeInvoker();
			invoker.SetKey(Key);
			invoker.SetValue(Value);
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args ).Wait();
		}

		/// <summary>
		/// Invoke the SetSystemAttribute command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String Key, System.String Value)
		{
			SetSystemAttributeInvoker invoker = new SetSystemAttributeInvoker();
			invoker.SetKey(Key);
			invoker.SetValue(Value);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args );
		}

        /// <summary>
        /// Create a new SetSystemAttribute command invoker.
        /// </summary>
        public static SetSystemAttributeInvoker Create()
        {
            return new SetSystemAttributeInvoker();
        }
    }
}
