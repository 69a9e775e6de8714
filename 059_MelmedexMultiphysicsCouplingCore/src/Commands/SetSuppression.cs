using System; 
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.CommandUtilities; 
using Melmedex.Utilities;
    

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [CommandAttribute("SetSuppression", Namespace = "MultiphysicsCoupling", Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [global::Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "DataTransfer", "SetSuppression")]
    public class SetSuppression : CommandHelper
    {
        [global::Melmedex.Core.Commands.ParameterAttribute()]
        public DataReference DataTransfer;

        [global::Melmedex.Core.Commands.ParameterAttribute()]
        public bool Suppressed;



        public override void ExecuteCommand(IFullContext context)
        {

            using (context.ContainerWriteLock(this.DataTransfer.Container))
            {
                context.Project.SetProperty(this.DataTransfer, "IsSuppressed", Suppressed);

            }
            
        }


        #region ValidateArguments


        public override void ValidateArguments(IFullContext context)
        {
            // Validate the reference DataTransfer is not null. 
            if (this.DataTransfer == null)
            {
                throw new ArgumentException("DataTransfer cannot be null");
            }

            // Verify argument DataTransfer is valid type. 
            if (this.DataTransfer.Type != "DataTransfer")
            {
                throw new ArgumentException("DataTransfer not of type : DataTransfer");
            }
        }

        #endregion

        #region Generated API Methods


        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return context.InvokeAsync(command);

        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return context.InvokeAsync(progressMonitor, command);

        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        // using an InvokeConfiguration parameter
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return context.InvokeAsync(invokeConfiguration, command);

        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            invokeConfiguration = invokeConfiguration.Clone();

            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();

        }

        // using CurrentContext.AsCommandContext

        public static CommandAsyncResult InvokeAsync(DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return CurrentContext.AsCommandContext.InvokeAsync(command);

        }

        public static void InvokeAndWait(DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }






        // using an InvokeConfiguration parameter

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);

        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        public static SetSuppression Create()
        {
            return new SetSuppression();
        }

        public static  SetSuppression Create(DataReference DataTransfer, bool Suppressed)
        {
            SetSuppression command = new SetSuppression();
            command.SetDataTransfer(DataTransfer);
            command.SetSuppressed(Suppressed);

            return command;

        }

		#region Set Methods

        public SetSuppression SetDataTransfer(global::Melmedex.Core.DataModel.DataReference new_DataTransfer)
        {
            this.DataTransfer = new_DataTransfer;
            _arguments_.Add("DataTransfer");

            return this;
                        
        }

        public SetSuppression SetSuppressed(bool new_Suppressed)
        {
            this.Suppressed = new_Suppressed;
            _arguments_.Add("Suppressed");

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
 Suppresses or unsuppresses a data transfer
 </summary>";
             if (paramName == "DataTransfer")
                return "Data transfer to be suppressed/unsuppressed.";
             if (paramName == "Suppressed")
                return "The boolean value to specify if the item should be suppressed or unsuppressed";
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
