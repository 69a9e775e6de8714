using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	public partial class LockCommand : ICommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath)
        {
            var command = new LockCommand();
            command.RepositoryPath = RepositoryPath;
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
        }
	}
}
