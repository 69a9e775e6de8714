using System; 
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.CommandUtilities; 
using Melmedex.Utilities;
    
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [CommandAttribute("UpdateSetup", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.SystemImplementation)]
    public class UpdateSetup : CommandHelper
    {
        [global::Melmedex.Core.Commands.ParameterAttribute()]
        public DataContainerReference Container;



        public override void ExecuteCommand(IFullContext context)
        {
            Commands.RefreshSetup.InvokeAndWait(context, this.Container);

            if (Addin.GetComponentState(Container) == Melmedex.ProjectSchematic.State.UpToDate)
                return;
            
            var comp = Melmedex.MultiphysicsCoupling.Core.Core.CouplingComponentsFactory.Instance.GetComponent(Container);
            comp.Update(context);

            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }
        }


        #region ValidateArguments


        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
        }

        #endregion

        #region Generated API Methods


        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return context.InvokeAsync(command);

        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return context.InvokeAsync(progressMonitor, command);

        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        // using an InvokeConfiguration parameter
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return context.InvokeAsync(invokeConfiguration, command);

        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();

            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        // using CurrentContext.AsCommandContext

        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return CurrentContext.AsCommandContext.InvokeAsync(command);

        }

        public static void InvokeAndWait(DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }






        // using an InvokeConfiguration parameter

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);

        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        public static UpdateSetup Create()
        {
            return new UpdateSetup();
        }

        public static  UpdateSetup Create(DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);

            return command;

        }

		#region Set Methods

        public UpdateSetup SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");

            return this;
                        
        }

		#endregion
		
		#region Extensions in IProtectedContext Context
		public void InvokeAndWait(IProtectedContext context) 
		{
            context.InvokeAsync(this).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context) 
		{
			return context.InvokeAsync(this);
		}
		#endregion
		
		#region Extensions in IProtectedContext Context with IProgressMonitor progressMonitor
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) 
		{
            context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) 
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		#endregion
		


        #endregion



        #region Command Infrastructure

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

        

        public static string _GetDocumentation_(string paramName)
        {
             if (paramName.Length == 0)
              return @"<summary>
 Used to make the component up-to-date. This command is used to pull in all upstream data if it has been modified. It also updated any outputs.
 </summary>";
             if (paramName == "Container")
                return "The container the command will operate on";
             return null;
        }

        List<string> _arguments_
        {
            get 
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        // disable "missing XML comment" warnings
#pragma warning disable 1591
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
#pragma warning restore 1591
		
		#endregion
    }
}
