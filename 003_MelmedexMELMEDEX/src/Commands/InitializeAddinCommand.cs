using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MELMEDEX.Core;

namespace Melmedex.MELMEDEX.Commands
{
    [SessionCommand("InitializeAddin", Namespace = "MAPDL")]
    public class InitializeAddinCommand : ICommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Boolean _IsArgListProcessed_;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;
        
        public void Execute(IFullContext context)
    {
        Addin.CommandContext = context.CreateCallbackContext();
    }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            return context.InvokeAsync(__command__);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            context.InvokeAsync(__config__, __command__).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            return context.InvokeAsync(progressMonitor, __command__);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            __config__.ProgressMonitor = progressMonitor;
            context.InvokeAsync(__config__, __command__).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            return context.InvokeAsync(invokeConfiguration, __command__);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, __command__).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(__command__);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            InvokeConfiguration __config__ = new InvokeConfiguration();
            __config__.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(__config__, __command__).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, __command__);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            InitializeAddinCommand __command__ = new InitializeAddinCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, __command__).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static InitializeAddinCommand Create()
        {
            return new InitializeAddinCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String _GetDocumentation_(String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 
 </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }
    }
}
