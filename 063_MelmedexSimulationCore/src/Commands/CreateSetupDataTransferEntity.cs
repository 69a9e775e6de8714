using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [CommandAttribute("CreateSetupDataTransferEntity", Namespace="Mechanical", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.NoExpose)]
    public class CreateSetupDataTransferEntity : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [ParameterAttribute]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [ParameterAttribute]
        public string TransferComponentName;

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }

        // Begin Invoke-and-Wait
        /// <summary>
        ///  The CreateSetupDataTransferEntity command is used to invoke, from Simulation  Service Addin, the CreateDataTransferEntity method exposed  in the DataTransferML command API      CommandInfo is hidden, exposure is NoExpose.    
        ///  Requested code contract is Mechanical or Mechanical&lt; &lt;version&gt;&gt;   where &lt;version&gt; is the minimal required addin version number.
        /// Command args
        /// &lt;param name="Container"/&gt;  a reference to WBDBMigrate\DataTransfer\DataTransferMerge
        /// &lt;param name="TransferComponentName"/&gt;  a reference to the name of the DataModelObject (DTML file)
        /// </summary>
        /// <returns>None</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
            Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return context.InvokeAsync(cmd);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            var conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            context.InvokeAsync(conf, cmd).Wait();
        }
        /// <summary>
        ///  The CreateSetupDataTransferEntity command is used to invoke, from Simulation  Service Addin, the CreateDataTransferEntity method exposed  in the DataTransferML command API      CommandInfo is hidden, exposure is NoExpose.    
        ///  Requested code contract is Mechanical or Mechanical&lt; &lt;version&gt;&gt;   where &lt;version&gt; is the minimal required addin version number.
        /// Command args
        /// &lt;param name="Container"/&gt;  a reference to WBDBMigrate\DataTransfer\DataTransferMerge
        /// &lt;param name="TransferComponentName"/&gt;  a reference to the name of the DataModelObject (DTML file)
        /// </summary>
        /// <returns>None</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
            Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return context.InvokeAsync(progressMonitor, cmd);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            Melmedex.Core.Commands.IProtectedContext context, 
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            var conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            conf.ProgressMonitor = progressMonitor;
            context.InvokeAsync(conf, cmd).Wait();
        }
        /// <summary>
        ///  The CreateSetupDataTransferEntity command is used to invoke, from Simulation  Service Addin, the CreateDataTransferEntity method exposed  in the DataTransferML command API      CommandInfo is hidden, exposure is NoExpose.    
        ///  Requested code contract is Mechanical or Mechanical&lt; &lt;version&gt;&gt;   where &lt;version&gt; is the minimal required addin version number.
        /// Command args
        /// &lt;param name="Container"/&gt;  a reference to WBDBMigrate\DataTransfer\DataTransferMerge
        /// &lt;param name="TransferComponentName"/&gt;  a reference to the name of the DataModelObject (DTML file)
        /// </summary>
        /// <returns>None</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
            Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            Melmedex.Core.Commands.IProtectedContext context, 
			Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        /// <summary>
        ///  The CreateSetupDataTransferEntity command is used to invoke, from Simulation  Service Addin, the CreateDataTransferEntity method exposed  in the DataTransferML command API      CommandInfo is hidden, exposure is NoExpose.    
        ///  Requested code contract is Mechanical or Mechanical&lt; &lt;version&gt;&gt;   where &lt;version&gt; is the minimal required addin version number.
        /// Command args
        /// &lt;param name="Container"/&gt;  a reference to WBDBMigrate\DataTransfer\DataTransferMerge
        /// &lt;param name="TransferComponentName"/&gt;  a reference to the name of the DataModelObject (DTML file)
        /// </summary>
        /// <returns>None</returns>
        ///  This method assumes that the current action is an AsCommandContext.  No error checking is done to assure this condition.
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            var conf = new InvokeConfiguration();
            conf.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(conf, cmd).Wait();
        }
        /// <summary>
        ///  The CreateSetupDataTransferEntity command is used to invoke, from Simulation  Service Addin, the CreateDataTransferEntity method exposed  in the DataTransferML command API      CommandInfo is hidden, exposure is NoExpose.    
        ///  Requested code contract is Mechanical or Mechanical&lt; &lt;version&gt;&gt;   where &lt;version&gt; is the minimal required addin version number.
        /// Command args
        /// &lt;param name="Container"/&gt;  a reference to WBDBMigrate\DataTransfer\DataTransferMerge
        /// &lt;param name="TransferComponentName"/&gt;  a reference to the name of the DataModelObject (DTML file)
        /// </summary>
        /// <returns>None</returns>
        ///  This method assumes that the current action is an AsCommandContext.  No error checking is done to assure this condition.
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new  Melmedex.Simulation.Core.Commands.CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        // End method that returns a  CommandAsyncResult
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupDataTransferEntity Create()
        {
            return new CreateSetupDataTransferEntity();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupDataTransferEntity Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
        {
            var cmd = new CreateSetupDataTransferEntity();
            cmd.SetContainer(Container);
            cmd.SetTransferComponentName(TransferComponentName);
            return cmd;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupDataTransferEntity SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference  new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
          return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupDataTransferEntity SetTransferComponentName(System.String  new_TransferComponentName)
        {
            TransferComponentName = new_TransferComponentName;
            _arguments_.Add("TransferComponentName");
          return this;
        }
        // End of set method

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { 
            get { return _argumentsList_; } 
            set { _argumentsList_ = new List<string>(value); } 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { 
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    }
}
