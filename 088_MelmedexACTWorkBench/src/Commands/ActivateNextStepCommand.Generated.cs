using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
namespace Melmedex.ACT.WorkBench.Commands
{
    #region ActivateNextStep

    [CommandAttribute("ActivateNextStep", Namespace = "Wizard", Exposure = ExposureLevel.User)]
    public class ActivateNextStepCommand : ICommand
    {
        #region ICommand Implementation
        [ParameterAttribute(IsOptional = true)]
        public Object wizard;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            var app = Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
            var applicationContext = app.ApplicationContext;
            if (wizard != null)
                applicationContext.WizardsManager.CurrentWizard
                .CopyFrom((Melmedex.ACT.Core.Wizards.Wizard)wizard, false);
            Addin.WizardLauncher.OnActivateNextStep(applicationContext.WizardsManager.CurrentWizard.CurrentStep);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Object wizard)
        {
            return context.InvokeAsync(Create(wizard));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Object wizard)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Create(wizard)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Object wizard)
        {
            return context.InvokeAsync(progressMonitor, Create(wizard));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Object wizard)
        {
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, Create(wizard)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Object wizard)
        {
            return context.InvokeAsync(invokeConfiguration, Create(wizard));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Object wizard)
        {
            var command = Create(wizard);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Object wizard)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(wizard));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Object wizard)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Create(wizard)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Object wizard)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(wizard));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Object wizard)
        {
            var command = Create(wizard);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateNextStepCommand Create()
        {
            return new ActivateNextStepCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ActivateNextStepCommand Create(Object wizard)
        {
            var obj= new ActivateNextStepCommand();
            _ = obj.Setwizard(wizard);
            return obj;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ActivateNextStepCommand Setwizard(Object new_wizard)
        {
            wizard = new_wizard;
            _arguments_.Add("wizard");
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
                case "":
                    return @"<summary>
  <para>This command activate the next step of the current wizard.</para>
  </summary>
  <example>
  <para>
  To activate the next step:
  </para>
  <code>
      Wizard.ActivateNextStep()
  </code>
  </example>";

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
