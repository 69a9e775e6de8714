using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
namespace Melmedex.EKM.Commands
{
	public partial class GetConnectionNamesQuery : IQuery
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_ = false;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private System.Collections.Generic.List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static string _GetDocumentation_(string paramName)
        {
            switch(paramName)
            {
            default:
                return null;
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<IEnumerable<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			context.InvokeAsync(command);
			return ReturnValue;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static IEnumerable<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return ReturnValue.Get();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<IEnumerable<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			context.InvokeAsync(progressMonitor, command);
			return ReturnValue;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static IEnumerable<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return ReturnValue.Get();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<IEnumerable<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			context.InvokeAsync(invokeConfiguration, command);
			return ReturnValue;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static IEnumerable<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return ReturnValue.Get();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<IEnumerable<string>> InvokeAsync()
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
			return ReturnValue;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static IEnumerable<string> InvokeAndWait()
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return ReturnValue.Get();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<IEnumerable<string>> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
			return ReturnValue;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static IEnumerable<string> InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var command = new GetConnectionNamesQuery();
            Melmedex.Core.Commands.Output<IEnumerable<string>> ReturnValue = new Melmedex.Core.Commands.Output<IEnumerable<string>>();
			command.SetReturnValue(ReturnValue);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return ReturnValue.Get();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static GetConnectionNamesQuery Create()
        {
            return new GetConnectionNamesQuery();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public GetConnectionNamesQuery SetReturnValue(Melmedex.Core.Commands.Output<IEnumerable<string>> new_ReturnValue)
        {
            ReturnValue = new_ReturnValue;
            _arguments_.Add("ReturnValue");
			return this;
        }
	}
}
