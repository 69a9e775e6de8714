using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
namespace Melmedex.ACT.WorkBench.Commands
{
    #region AttachToRemote

    [CommandAttribute("AttachToRemote", Namespace = "Wizard", Exposure = ExposureLevel.User)]
    internal class AttachToRemoteCommand : ICommand
    {
        #region ICommand Implementation
        [ParameterAttribute(IsOptional = true, Default = "")]
        public string Url;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            Melmedex.UI.UIManager.Instance.InvokeOperation("StartWizard",
                delegate
                {
                    if (Addin.WizardContainer != null)
                    {
                        Melmedex.UI.Workspaces.Workspace.ActivateLayout("WorkbenchWizard", "",
                            Melmedex.Core.Locale.Message.Format("Wizard"));
                    }
                }, true);

            Addin.WizardContainer?.SetClient(Url);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Url)
        {
            return context.InvokeAsync(Create(Url));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string Url)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Create(Url)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Url)
        {
            return context.InvokeAsync(progressMonitor, Create(Url));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Url)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor },
                Create(Url)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            InvokeConfiguration invokeConfiguration, string Url)
        {
            return context.InvokeAsync(invokeConfiguration, Create(Url));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context,
            InvokeConfiguration invokeConfiguration, string Url)
        {
            var command = Create(Url);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string Url)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(Url));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Url)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Create(Url)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string Url)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(Url));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string Url)
        {
            var command = Create(Url);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AttachToRemoteCommand Create()
        {
            return new AttachToRemoteCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AttachToRemoteCommand Create(string Url)
        {
            var obj= new AttachToRemoteCommand();
            _ = obj.SetUrl(Url);
            return obj;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AttachToRemoteCommand SetUrl(string new_Url)
        {
            Url = new_Url;
            _arguments_.Add("Url");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #region Specified Arguments Used By Remote Commands

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        #endregion

        #region Documentation
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                default: return null;
            }
        }
        #endregion

        #endregion

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
    #endregion

}
