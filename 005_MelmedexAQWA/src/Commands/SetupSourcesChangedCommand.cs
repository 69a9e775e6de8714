using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Update the AQWA editor to notify it of the upstream Hydrodynamic Diffraction system 
    /// that provides input to this Time Response system
    /// </summary>
    [Command(
        "SetupSourcesChanged",
        Namespace = "AQWA",
        Exposure = ((Melmedex.Core.DataSpecs.ExposureLevel)(((long)(((Melmedex.Core.DataSpecs.ExposureLevel.API | Melmedex.Core.DataSpecs.ExposureLevel.FriendlyName)
                        | Melmedex.Core.DataSpecs.ExposureLevel.Internal))))))]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SetupSourcesChanged")]
    public class SetupSourcesChangedCommand : ICommand
    {
        ///<summary>Model container</summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container = null;

        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers = null;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_ = null;
        /// <summary>
        /// Pass the hash of the upstream solution to the running AQWA editor
        /// </summary>
        /// <param name="context">A Workbench command context</param>        
        public void Execute(IFullContext context)
        {

            if (context.Project.GetContainerType(Container) != "Melmedex.AQWA.CoreAddin:AqwaSetup")
            {
               return;
            }

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

          
            // Get the AqwaSetup entity
            DataReference aqwaSetupEntity = dataSourceHelper.GetEntity(Container, "AqwaSetup");

            // If the source is an Aqwa solution component, simply copy its hash to this comp. Else, set hash to ""
            bool containsAqwaSetupFileName = false;

            foreach (var containerType in SourceContainers)
            {
                foreach (var container in containerType.Value)
                {
                    if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                    {
                        containsAqwaSetupFileName = true;

                        DataReference upstreamEntity = dataSourceHelper.GetEntity(container, "AqwaSolution");

                        string upstreamStableHash = DataModelHelper.GetProperty<string>(context, upstreamEntity, "StableHash");
                        DataModelHelper.SetProperty(context, aqwaSetupEntity, "SourceHash", upstreamStableHash);
                    }
                }

                if (containsAqwaSetupFileName == false)
                {
                    DataModelHelper.SetProperty(context, aqwaSetupEntity, "SourceHash", "");
                }
            }

            string sourceHash = DataModelHelper.GetProperty<string>(context, aqwaSetupEntity, "SourceHash");
            string currentStableHash = DataModelHelper.GetProperty<string>(context, aqwaSetupEntity, "StableHash");

            {
                DataReference model = dataSourceHelper.GetEntity(Container, "AqwaModel");
                string modelHash = DataModelHelper.GetProperty<string>(context, model, "ModelHash");

                CoreAddin.AddinConnectionManager addinCnMgr = null;
                CoreAddin._addinConMgrDic.TryGetValue(modelHash, out addinCnMgr);

                if (addinCnMgr != null && addinCnMgr._AQWAConnection != null)
                {
                    if (addinCnMgr._AQWAConnection.IsClientRunningAndConnected())
                    {
                        addinCnMgr._melvirenHelper.WB2PutTHUpstreamHash(currentStableHash, sourceHash);
                    }
                }

            }
        }

        ///<inheritdoc/>
        public void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.AQWA.CoreAddin:AqwaSetup"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        private string GetInvalidMeshFormatError()
        {
            return Message.Format("Invalid Mesh Format: The mesh stored in the upstream component cannot be read in AQWA.");
        }

        private string GetNullEntityFormatError(string entityType, string containerName)
        {
            return Message.Format("The entity which type is \"{0}\", retrieved from the \"{1}\" container is null.", entityType, containerName);
        }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
    SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
    command.SetContainer(Container);
    command.SetSourceContainers(SourceContainers);

            return context.InvokeAsync(command);

        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;

            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {

            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {

            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);

        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {

            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static SetupSourcesChangedCommand Create() {
            return new SetupSourcesChangedCommand();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static SetupSourcesChangedCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers) {
            SetupSourcesChangedCommand command = new SetupSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetupSourcesChangedCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetupSourcesChangedCommand SetSourceContainers(Melmedex.ProjectSchematic.SourceContainerDictionary new_SourceContainers) {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {

            context.InvokeAsync(this).Wait();

        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

 public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {

  return context.InvokeAsync(this);
 }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {

            context.InvokeAsync(progressMonitor, this).Wait();

        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {

            return context.InvokeAsync(progressMonitor, this);
        }


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { 
            get { 
          
                return _argumentsList_; 
            }
            set {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n Update the AQWA editor to notify it of the upstream Hydrodynamic Diffraction system \r\n that provides input to this Time Response system\r\n </summary>";
            }
            if (paramName == "Container") {
                return "Model container";
            }
            if (paramName == "SourceContainers") {
                return "";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_; 
            }
        }
    }
}
