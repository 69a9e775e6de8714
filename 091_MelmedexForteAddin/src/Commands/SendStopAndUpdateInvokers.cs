using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: SendCommandInvoker
Description: Send command line instruction to ICE
*/
    using Entity = Melmedex.ForteAddin.Commands.SendCommandInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SendCommandInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "SendCommand";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Command)
		{
			var invoker = new SendCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetCommand(Command);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
		{
			var invoker = new SendCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetCommand(Command);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static SendCommandInvoker Create()
		{
			return new SendCommandInvoker();
		}

		public SendCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public SendCommandInvoker SetCommand(string Command)
		{
			_args["Command"] = Command;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: SendSaveCommandToICEInvoker
Description: Command for sending save commad to ICE
*/
    using Entity = Melmedex.ForteAddin.Commands.SendSaveCommandToICEInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SendSaveCommandToICEInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "SendSaveCommandToICE";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new SendSaveCommandToICEInvoker();
			invoker.SetContainer(Container);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new SendSaveCommandToICEInvoker();
			invoker.SetContainer(Container);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static SendSaveCommandToICEInvoker Create()
		{
			return new SendSaveCommandToICEInvoker();
		}

		public SendSaveCommandToICEInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: StopRunningSolutionInvoker
Description: Command to stop running Forte simulation
*/
    using Entity = Melmedex.ForteAddin.Commands.StopRunningSolutionInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class StopRunningSolutionInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "StopRunningSolution";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new StopRunningSolutionInvoker();
			invoker.SetContainer(Container);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new StopRunningSolutionInvoker();
			invoker.SetContainer(Container);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static StopRunningSolutionInvoker Create()
		{
			return new StopRunningSolutionInvoker();
		}

		public StopRunningSolutionInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: UpdateForteSetupComponentInvoker
Description: Internal command to notify component of changes
*/
    using Entity = Melmedex.ForteAddin.Commands.UpdateForteSetupComponentInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateForteSetupComponentInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "UpdateForteSetupComponent";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSetupComponentInvoker();
			invoker.SetContainer(Container);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSetupComponentInvoker();
			invoker.SetContainer(Container);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static UpdateForteSetupComponentInvoker Create()
		{
			return new UpdateForteSetupComponentInvoker();
		}

		public UpdateForteSetupComponentInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: UpdateForteSMGComponentCommandInvoker
Description: Internal command to notify SMG component of changes
Type: UpdateForteSMGComponentCommand
*/
    using Entity = Melmedex.ForteAddin.Commands.UpdateForteSMGComponentCommandInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateForteSMGComponentCommandInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "UpdateForteSMGComponentCommand";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSMGComponentCommandInvoker();
			invoker.SetContainer(Container);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSMGComponentCommandInvoker();
			invoker.SetContainer(Container);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static UpdateForteSMGComponentCommandInvoker Create()
		{
			return new UpdateForteSMGComponentCommandInvoker();
		}

		public UpdateForteSMGComponentCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}

namespace Melmedex.ForteAddin.Commands
{
    /*
Entity: UpdateForteSolutuonComponentInvoker
Description: Internal command to notify component of changes
*/
    using Entity = Melmedex.ForteAddin.Commands.UpdateForteSolutuonComponentInvoker;

#pragma warning disable 436

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateForteSolutuonComponentInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "UpdateForteSolutuonComponent";

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSolutuonComponentInvoker();
			invoker.SetContainer(Container);
			
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var invoker = new UpdateForteSolutuonComponentInvoker();
			invoker.SetContainer(Container);
			
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		public static UpdateForteSolutuonComponentInvoker Create()
		{
			return new UpdateForteSolutuonComponentInvoker();
		}

		public UpdateForteSolutuonComponentInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)  
        {
            context.InvokeAsync(Name, _args).Wait();
        }
		public CommandAsyncResult InvokeAsync(IProtectedContext context)  
        {
            return context.InvokeAsync(Name, _args);
        }
	}
}
