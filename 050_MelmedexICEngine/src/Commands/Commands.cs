namespace Melmedex.ICEngine.Commands
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Units;
    using Melmedex.Core.Commands;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Utilities;
    using Melmedex.Core.DataSpecs;
    
    [CommandAttribute("ICERemoveProfileFile", Namespace="ICEngine", Exposure=ExposureLevel.TUI)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "RemoveProfileFile")]
    public class ICERemoveProfileFile : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [Parameter]
        public string filename;
        [Parameter]
        public int option;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        public void Execute(IFullContext context)
        {
			ICUtility.setICESetupComponent(contRef);
            ICUtility.removeProfileFile(filename, option+1);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return context.InvokeAsync(command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            context.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return context.InvokeAsync(progressMonitor, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            ic.ProgressMonitor = progressMonitor;
            context.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return context.InvokeAsync(invokeConfiguration, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return (CommandAsyncResult)(CurrentContext.AsCommandContext.InvokeAsync(command));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return (CommandAsyncResult)CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICERemoveProfileFile Create()
        {
            return new ICERemoveProfileFile();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICERemoveProfileFile Create(DataContainerReference contRef, string filename, int option)
        {
            var command = new ICERemoveProfileFile();
            command.SetcontRef(contRef);
            command.Setfilename(filename);
            command.Setoption(option);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICERemoveProfileFile SetcontRef(DataContainerReference new_contRef)
        {
            contRef = new_contRef;
            _arguments_.Add("contRef");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICERemoveProfileFile Setfilename(string new_filename)
        {
            filename = new_filename;
            _arguments_.Add("filename");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICERemoveProfileFile Setoption(int new_option)
        {
            option = new_option;
            _arguments_.Add("option");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return (CommandAsyncResult)(context.InvokeAsync(this));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return (CommandAsyncResult)(context.InvokeAsync(progressMonitor, this));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This command will remove profile file\r\n </summary>";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get 
            {
                if (_argumentsList_==null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }


    }

    [CommandAttribute("ICESaveBCSettingFile", Namespace="ICEngine", Exposure=ExposureLevel.TUI)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "SaveBCSettingFile")]
    public class ICESaveBCSettingFile : ICommand
    {
        [Parameter]
        public DataContainerReference contRef;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        public void Execute(IFullContext context)
        {
			ICUtility.setICESetupComponent(contRef);
            ICUtility.updateSettingFiles();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return context.InvokeAsync(command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            context.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return context.InvokeAsync(progressMonitor, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            ic.ProgressMonitor = progressMonitor;
            context.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return context.InvokeAsync(invokeConfiguration, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return (CommandAsyncResult)(CurrentContext.AsCommandContext.InvokeAsync(command));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            var ic = new InvokeConfiguration();
            ic.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(ic, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return (CommandAsyncResult)CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command); 
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICESaveBCSettingFile Create()
        {
            return new ICESaveBCSettingFile();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICESaveBCSettingFile Create(DataContainerReference contRef)
        {
            var command = new ICESaveBCSettingFile();
            command.SetcontRef(contRef);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ICESaveBCSettingFile SetcontRef(DataContainerReference new_contRef)
        {
            contRef = new_contRef;
            _arguments_.Add("contRef");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return (CommandAsyncResult)(context.InvokeAsync(this));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return (CommandAsyncResult)(context.InvokeAsync(progressMonitor, this));
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This command will send save bc setting file\r\n </summary>";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get 
            {
                if (_argumentsList_==null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

    }

}
