#region Automatically-generated file.  Do not edit!

#pragma warning disable 108, 162, 1591

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;


namespace Melmedex.CFX.CFXCore.Commands
{
    [CommandAttribute("UpdateWithCoupling", 
                         Namespace = "CFX", 
                          Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden), 
    Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "UpdateWithCoupling")]
    public class UpdateWithCoupling : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
    
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        
        [ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        [ParameterAttribute()]
        public string CouplingServiceHost;
        
        [ParameterAttribute()]
        public int CouplingServicePort;
        
        [ParameterAttribute(IsOptional = true,
                             Default = null)]
        public string CouplingLicensingId;
        
        [ParameterAttribute(IsOptional = true,
                             Default = 0)]
        public int CouplingLicensingPort;
        
        [ParameterAttribute(IsOptional = true,
                             Default = null)]
        public string CouplingLicensingHost;
        
        [ParameterAttribute(IsOptional = true,
                             Default = null)]
        public Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions;
        
        [ParameterAttribute(IsOptional = true,
                             Default = false)]
        public bool Restart;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string>  _argumentsList_ = null;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                     _argumentsList_ = 
                        new List<string>();
                
                return _argumentsList_;
            }
        }


        public override void ExecuteCommand(IFullContext context)
        {
            UpdateSolutionCommand command = new UpdateSolutionCommand();
            command.Container = Container;
            command.UpdateOptions = UpdateOptions;
            command.CallWithCouplingService(context, CouplingServiceHost, CouplingServicePort, CouplingLicensingId, CouplingServiceHost, CouplingLicensingPort);
        
            Melmedex.ProjectSchematic.UpdateState state = null;
            command.UpdateState.TryGetNoWait(out state);
        }
        
        public override void ValidateArguments(IFullContext context)
        {
            if(context.Project.GetContainerType(Container) != "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer")
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context.Project.GetContainerType(Container)));
            }
        }

        
        #region Argument-based Invocation Methods

        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
            return context.InvokeAsync(cmd);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
        
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
        
            context.InvokeAsync(config, cmd).Wait();
        }
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
        
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
        
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, cmd).Wait();
        }
        
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
        
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
        
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
        
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
        
            CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
        
            var cmd = new UpdateWithCoupling();
            cmd.SetContainer(Container);
            cmd.SetCouplingServiceHost(CouplingServiceHost);
            cmd.SetCouplingServicePort(CouplingServicePort);
            cmd.SetCouplingLicensingId(CouplingLicensingId);
            cmd.SetCouplingLicensingPort(CouplingLicensingPort);
            cmd.SetCouplingLicensingHost(CouplingLicensingHost);
            cmd.SetUpdateOptions(UpdateOptions);
            cmd.SetRestart(Restart);
        
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
        
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        #endregion
        
        #region Factory Methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateWithCoupling Create()
        {
            var retVal=new UpdateWithCoupling();
            return retVal;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateWithCoupling Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort)
        {
            var retVal=new UpdateWithCoupling();
            retVal.SetContainer(Container);
            retVal.SetCouplingServiceHost(CouplingServiceHost);
            retVal.SetCouplingServicePort(CouplingServicePort);
            return retVal;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateWithCoupling Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CouplingServiceHost, System.Int32 CouplingServicePort, System.String CouplingLicensingId, System.Int32 CouplingLicensingPort, System.String CouplingLicensingHost, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions, System.Boolean Restart)
        {
            var retVal=new UpdateWithCoupling();
            retVal.SetContainer(Container);
            retVal.SetCouplingServiceHost(CouplingServiceHost);
            retVal.SetCouplingServicePort(CouplingServicePort);
            retVal.SetCouplingLicensingId(CouplingLicensingId);
            retVal.SetCouplingLicensingPort(CouplingLicensingPort);
            retVal.SetCouplingLicensingHost(CouplingLicensingHost);
            retVal.SetUpdateOptions(UpdateOptions);
            retVal.SetRestart(Restart);
            return retVal;
        }
        #endregion
        
        #region SetMethods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetCouplingServiceHost(System.String new_CouplingServiceHost)
        {
            CouplingServiceHost = new_CouplingServiceHost;
            _arguments_.Add("CouplingServiceHost");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetCouplingServicePort(System.Int32 new_CouplingServicePort)
        {
            CouplingServicePort = new_CouplingServicePort;
            _arguments_.Add("CouplingServicePort");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetCouplingLicensingId(System.String new_CouplingLicensingId)
        {
            CouplingLicensingId = new_CouplingLicensingId;
            _arguments_.Add("CouplingLicensingId");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetCouplingLicensingPort(System.Int32 new_CouplingLicensingPort)
        {
            CouplingLicensingPort = new_CouplingLicensingPort;
            _arguments_.Add("CouplingLicensingPort");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetCouplingLicensingHost(System.String new_CouplingLicensingHost)
        {
            CouplingLicensingHost = new_CouplingLicensingHost;
            _arguments_.Add("CouplingLicensingHost");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetUpdateOptions(Melmedex.ProjectSchematic.Update.UpdateOptions new_UpdateOptions)
        {
            UpdateOptions = new_UpdateOptions;
            _arguments_.Add("UpdateOptions");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateWithCoupling SetRestart(System.Boolean new_Restart)
        {
            Restart = new_Restart;
            _arguments_.Add("Restart");
            return this;
        }
        #endregion
        
        #region InvokeMethods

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
        #endregion
    
        #region Argument List Methods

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
        public static string _GetDocumentation_(string paramName)
        {    
            return null;
        }        
        #endregion
    }
}

#endregion
