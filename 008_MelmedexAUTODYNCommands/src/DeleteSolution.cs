using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{   /// <summary>
 ///  When called this method will close the AUTODYN editor if it is open.
 ///  The setup component will then be deleted from the system and all data
 ///  for the AUTODYN system will be lost.
 ///  </summary>
    [Command("DeleteSSetup", Namespace="Autodyn", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.AVIEWScripting, DeprecatedAlias="DeleteSolution")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Delete")]
    public class  DeleteSolution   : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;
        #region Private members for ICommand/ICommandBase implementation
        public void Execute(IFullContext context)
        {
            // -- user-specified code starts --
            AUTODYNSolutionDataObject solutionDataObject = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, this.Container);
            if (solutionDataObject.bIsRunning)
            {
                throw new ApplicationBusyException();
            }
            
            UpstreamConnectionsObject upstreamConnsObject = Utilities.GetUpstreamConnectionsObjectFromContainerRef(context.Project, this.Container);
            upstreamConnsObject.RemoveUpstreamConnectionsForContainer(Container);

            AUTODYNIPC aIPC = Addin.GetIPCForReference(context, solutionDataObject.GetDataReference());
            if (aIPC.IsIPCOpen())
                {
                aIPC.SendMessageToAd("AD:", "Exit");
                aIPC.StopIPC();
                aIPC._directoryMonitor.KillWatcher();
                }
            Addin.RemoveIPCForReference(context, solutionDataObject.GetDataReference());
            // -- user-specified code ends --
        }
        #endregion
        
        #region Convenience static execution methods
        
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container) {
             DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            DeleteSolution command = new DeleteSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion
        
        #region Parameter builder methods
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteSolution Create() {
        return new DeleteSolution();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteSolution Create(DataContainerReference Container) {
            DeleteSolution myObj = new DeleteSolution();
            myObj.SetContainer(Container);
            return myObj;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteSolution SetContainer(DataContainerReference new_Container) {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        #endregion
        
        #region ICommandBase implementation
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Argument list processing
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion
         #region Properties
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { 
            get {
            return _argumentsList_;
            } set {
            _argumentsList_= new List<string>(value); 
            } 
        }
        #endregion
        #region Metadata for arguments
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n When called this method will close the AUTODYN editor if it is open.\r\n The setup component will then be deleted from the system and all data\r\n for the AUTODYN system will be lost.\r\n </summary>";
            }
            if (paramName == "Container") {
                return @"";
            }
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { 
        get {
            if (_argumentsList_==null) {
            _argumentsList_ = new List<string>();
            }
            return _argumentsList_;
            } 
        }
        #endregion
    }
}
