using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("ObsoleteCreateObjectiveCommand", Namespace="Parameters", Exposure= ExposureLevel.Published)]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OutputParameter", "CreateObjective")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "CreateObjective")]
    public class ObsoleteCreateObjectiveCommand : BaseCreateOptimizationCriterionCommand    {
        
#region Generated code
    // This code can be regenerated at any time

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context, IProgressMonitor progressMonitor)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( InvokeConfiguration invokeConfiguration)
        {
            ObsoleteCreateObjectiveCommand command = new ObsoleteCreateObjectiveCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ObsoleteCreateObjectiveCommand Create()
        {
            return new ObsoleteCreateObjectiveCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_( string paramName)
        {
            
            return null;
        }
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if(_argumentsList_==null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            } 
        }
       
#endregion

    }
}
