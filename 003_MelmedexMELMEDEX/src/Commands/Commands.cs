namespace Melmedex.MELMEDEX.Commands {
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Locale;
    
    
    [Melmedex.Core.Commands.CommandAttribute("ReleaseSetupDataConnection", Namespace="MAPDL", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class ReleaseSetupDataConnectionCommand : Melmedex.Core.Commands.ICommand {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.DataReference Entity {
            get {
                return entity;
            }
            set {
                entity = value;
            }
        }
        
        private Melmedex.Core.DataModel.DataReference entity;
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public System.Guid ConnectionKey {
            get {
                return connectionKey;
            }
            set {
                connectionKey = value;
            }
        }
        
        private System.Guid connectionKey;
        
        public void Execute(Melmedex.Core.Commands.IFullContext context) {
            Melmedex.Addins.Infrastructure.Interfaces.ITransferData transferData = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<Melmedex.Addins.Infrastructure.Interfaces.ITransferData>(context, this.Entity);
            transferData.ReleaseDataConnection(context, ConnectionKey);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseSetupDataConnectionCommand Create() {
            return new ReleaseSetupDataConnectionCommand();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseSetupDataConnectionCommand Create(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey) {
            ReleaseSetupDataConnectionCommand cmd = new ReleaseSetupDataConnectionCommand();
            cmd.SetEntity(Entity);
            cmd.SetConnectionKey(ConnectionKey);
            return cmd;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseSetupDataConnectionCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity) {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseSetupDataConnectionCommand SetConnectionKey(System.Guid new_ConnectionKey) {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if ((paramName.Length == 0)) {
                return "<summary>\r\n \r\n </summary>";
            }
            if ((paramName == "Entity")) {
                return "";
            }
            if ((paramName == "ConnectionKey")) {
                return "";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
    
    [Melmedex.Core.Commands.CommandAttribute("ResetSetup", Namespace="MAPDL", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class ResetSetupCommand : Melmedex.Core.Commands.ICommand {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container {
            get {
                return container;
            }
            set {
                container = value;
            }
        }
        
        private Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container;
        
        public void Execute(Melmedex.Core.Commands.IFullContext context) {
            Melmedex.Core.DataModel.DataReference setupReference = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", this.Container);
            Melmedex.MELMEDEX.DataModel.SetupDataObject setup = null;
            using (context.ContainerReadLock(setupReference.Container)) {
                setup = context.Project.Bind<Melmedex.MELMEDEX.DataModel.SetupDataObject>(setupReference);
                // first check for active connection to MAPDL
                Connection connection = Connection.GetConnection(setup.ConnectionGuid);
                if ((connection != null) 
                            && connection.IsAlive()) {
                    throw new Melmedex.Core.Commands.ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
                }
            }
            // backup
            ContainerHelpers.Backup(context, this.Container, true);
            string containingDirectoryName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, this.Container);
            string directoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(containingDirectoryName, "MELMEDEX");
            foreach (string file in System.IO.Directory.GetFiles(directoryPath)) {
                System.IO.File.Delete(file);
            }
            ContainerHelpers.ReleaseTransferData(context, this.Container);
            // remove WB DS parameters
            ContainerHelpers.DeleteParameters(context, this.Container);
            // detach the setup object since a new setup object is being created
            setup = null;
            using (context.ContainerWriteLock(this.Container)) {
                // create a new setup object
                Melmedex.Core.DataModel.DataObjects.DataObjectContainer objBase = (context.Project.GetContainerObject(this.Container, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer);
                List<Melmedex.Core.DataModel.DataObjects.DataObject> dataObjectsToDelete = new List<Melmedex.Core.DataModel.DataObjects.DataObject>();
                foreach (Melmedex.Core.DataModel.DataObjects.DataObject child in objBase.GetAllDataObjects()) {
                    if ((child as Melmedex.MELMEDEX.DataModel.MelmedexDataObject) == null) {
                        dataObjectsToDelete.Add(child);
                    }
                }
                objBase.DeleteDataObjects(dataObjectsToDelete);
                setup = ContainerHelpers.CreateSetupObject(objBase);
                Melmedex.MELMEDEX.Core.DataModel.MapdlComponentSolveSettingsEntityFactory hiddenPollingSolveSettingsFactory = new Melmedex.MELMEDEX.Core.DataModel.MapdlComponentSolveSettingsEntityFactory();
                hiddenPollingSolveSettingsFactory.Create("HiddenPollingComponentSolveSettings", objBase);
                Melmedex.Addins.Infrastructure.Solving.Data.ExpertProperties expertPropertiesDataObject = Melmedex.Addins.Infrastructure.Solving.Data.ExpertProperties.NewExpertProperties(objBase);
                Melmedex.Addins.Infrastructure.Solving.Utilities.ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(objBase);
            }
            ContainerHelpers.InitializeSetupObjectFromPreferences(setup);
            Melmedex.ProjectSchematic.SourceContainerDictionary sourceDictionary = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, this.Container);
            DataSourcesChangedCommand.InvokeAndWait(context, this.Container, sourceDictionary);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return context.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetupCommand Create() {
            return new ResetSetupCommand();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetupCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            ResetSetupCommand cmd = new ResetSetupCommand();
            cmd.SetContainer(Container);
            return cmd;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetSetupCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if ((paramName.Length == 0)) {
                return "<summary>\r\n \r\n </summary>";
            }
            if ((paramName == "Container")) {
                return "Reference to the owning container.";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
