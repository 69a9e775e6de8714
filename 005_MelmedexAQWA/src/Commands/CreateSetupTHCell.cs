using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ProjectSchematic;


namespace Melmedex.AQWA.Commands
{
    #region CreateSetupTHCell

    /// <summary>
    /// Creates a Hydrodynamic Response Setup Component in an AQWA system
    /// </summary>
    [Melmedex.Core.Commands.Command("CreateSetupTHCell", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class CreateSetupTHCell : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        [Melmedex.Core.Commands.Parameter]
        public string Name;

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public CreateSetupTHCell()
        {
        }

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer dataContainer = CoreAddin.CreateDataContainer("Melmedex.AQWA.CoreAddin:AqwaSetup");
            Melmedex.AQWA.DataModel.SetupDataObject setup = new Melmedex.AQWA.DataModel.SetupDataObject("SetupDataObject", dataContainer);
            setup.ResultType = "Hydrodynamic Response";

            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference createdReference = context.Project.AddContainer(dataContainer, Name, AQWACommandsStringConstants.MagicKey);
            if (CreatedContainer != null)
                CreatedContainer.Set(createdReference);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = Create(Name, CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupTHCell Create()
        {
            return new CreateSetupTHCell();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateSetupTHCell Create(string Name, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCell command = new CreateSetupTHCell();
            command.SetName(Name);
            command.SetCreatedContainer(CreatedContainer);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupTHCell SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateSetupTHCell SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Creates a Hydrodynamic Response Setup Component in an AQWA system\r\n </summary>";
            if (paramName == "Name")
                return "";
            if (paramName == "CreatedContainer")
                return "";
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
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

    #region CreateSetupSpectralCell


    #endregion

    #region CreateSetupPSD


    #endregion

    /// <summary>
    /// Helper class for accessing entities via their datasource
    /// </summary>
    public class DataSourceHelper
    {
        /// <summary>
        /// Helper class for accessing entities via their datasource
        /// </summary>
        public DataSourceHelper(Melmedex.Core.Commands.IQueryContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Get an entity of type entityType, from the container inputContainer. If no entities are available on the container inputContainer, check for the source containers.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetEntity(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            IEnumerable<Melmedex.Core.DataModel.DataReference> dataReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(_context, container, entityType);

            if (Utilities.ListOperations.IsEmpty(dataReferences))
            {
                if (sources != null)
                {
                    foreach (var sourceType in sources)
                    {
                        foreach (var sourceContainer in sourceType.Value)
                        {
                            var entity = this.GetEntityVerifyDifferentSources(sourceContainer, entityType, sources);
                            if (entity != null)
                                return entity;
                        }
                    }
                }
                return this.GetSourceEntity(container, entityType, sources);
            }
            else
                return Utilities.ListOperations.First(dataReferences);
        }

        /// <summary>
        /// Get an entity of type entityType, from the container inputContainer. If no entities are available on the container inputContainer, check for the source containers.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetEntity(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType)
        {
            Melmedex.ProjectSchematic.SourceContainerDictionary sources = this.GetSourcesForContainer(_context, container);
            return this.GetEntity(container, entityType, sources);
        }

        /// <summary>
        /// Get an entity of type entityType, from the container inputContainer. If no entities are available on the container inputContainer, check for the source containers.
        /// This is the method that is called recursively looking for an entity. It removes the original source containers because if we removed them as on dictionary,
        /// we would not be able to know if the source dependency is original or a dependency for a different entity. If an entity tries the dependency the same dependency that 
        /// the original container is trying to resolve, we fall into a deadlock.
        /// Only on the first level of recursion, we obtain the sources of the container and check of the entities. From the second level onwards, we pass the sources of the previous
        /// container, removing the original sources and checking of each source container of the remaining sources.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetEntityVerifyDifferentSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary originalSources)
        {
            Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> sources = new Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>>(this.GetSourcesForContainer(_context, container));

            // remove original sources
            foreach (var source in originalSources)
            {
                sources.Remove(source.Key);
            }

            // keep track of which sources we need to remove
            List<string> sourcesToRemove = new List<string>();

            // for the remaining sources, verify that the container of the given source is not one of the containers from the original sources. if so, we should exclude this source
            foreach (var source in sources)
            {
                if (source.Value.Contains(container))
                {
                    sourcesToRemove.Add(source.Key);
                }
            }

            // remove the problemantic sources
            foreach (var source in sourcesToRemove)
            {
                sources.Remove(source);
            }

            return this.GetEntity(container, entityType, new SourceContainerDictionary(sources));
        }

        /// <summary>
        /// Get all sources of entityType, going through the source containers of the container inputContainer.
        /// </summary>
        public IEnumerable<Melmedex.Core.DataModel.DataReference> GetSourceEntities(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> x;
            sources.TryGetValue(entityType, out x);

            if (x == null || x.Count == 0)
            {
                foreach (var sourceType in sources)
                {
                    foreach (var sourceContainer in sourceType.Value)
                    {
                        var entities = this.GetSourceEntities(sourceContainer, entityType);
                        if (entities != null)
                            return entities;
                    }
                }
                return null;
            }
            IEnumerable<Melmedex.Core.DataModel.DataReference> dataReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(_context, x[0], entityType);

            return dataReferences;
        }

        /// <summary>
        /// Get first container of containerType containerType, going through the source containers of the container inputContainer.
        /// </summary>
        public IEnumerable<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> GetSourceContainers(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> x;
            sources.TryGetValue(entityType, out x);

            if (x == null || x.Count == 0)
            {
                foreach (var sourceType in sources)
                {
                    foreach (var sourceContainer in sourceType.Value)
                    {
                        var sourcesFromSource = this.GetSourcesForContainer(_context, sourceContainer);
                        var entities = this.GetSourceContainers(sourceContainer, entityType, sourcesFromSource);
                        if (entities != null)
                            return entities;
                    }
                }
                return null;
            }
            return x;
        }

        /// <summary>
        /// Get all sources of entityType, going through the source containers of the container inputContainer.
        /// </summary>
        public IEnumerable<Melmedex.Core.DataModel.DataReference> GetSourceEntities(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType)
        {
            Melmedex.ProjectSchematic.SourceContainerDictionary sources = this.GetSourcesForContainer(_context, container);
            return this.GetSourceEntities(container, entityType, sources);
        }

        /// <summary>
        /// Get an entity of type entityType, going through the source containers of the container inputContainer. If the entity is not found for the parameterless scenario, the method
        /// will recursively go through the sources of the sources until an entity is found.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetSourceEntity(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            if (sources == null || sources.Count == 0)
                return null;

            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> x;
            sources.TryGetValue(entityType, out x);

            if (x == null || x.Count == 0)
            {
                foreach (var sourceType in sources)
                {
                    foreach (var sourceContainer in sourceType.Value)
                    {
                        var entity = this.GetSourceEntityVerifyDifferentSources(sourceContainer, entityType, sources);
                        if (entity != null)
                            return entity;
                    }
                }
                return null;
            }
            else
            {
                var count = x.Count;
                IEnumerable<Melmedex.Core.DataModel.DataReference> dataReferences = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(_context, x[0], entityType);

                if (Utilities.ListOperations.IsEmpty(dataReferences))
                {
                    return null;
                }
                return Utilities.ListOperations.First(dataReferences);
            }
        }

        /// <summary>
        /// Get an entity of type entityType, going through the source containers of the container inputContainer. If the entity is not found for the parameterless scenario, the method
        /// will recursively go through the sources of the sources until an entity is found.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetSourceEntity(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType)
        {
            Melmedex.ProjectSchematic.SourceContainerDictionary sources = this.GetSourcesForContainer(_context, container);
            return this.GetSourceEntity(container, entityType, sources);
        }

        /// <summary>
        /// Get an entity of type entityType, going through the source containers of the container inputContainer. If the entity is not found for the parameterless scenario, the method
        /// will recursively go through the sources of the sources until an entity is found. 
        /// This is the method that is called recursively looking for an entity. It removes the original source containers because if we removed them as on dictionary,
        /// we would not be able to know if the source dependency is original or a dependency for a different entity. If an entity tries the dependency the same dependency that 
        /// the original container is trying to resolve, we fall into a deadlock.
        /// Only on the first level of recursion, we obtain the sources of the container and check of the entities. From the second level onwards, we pass the sources of the previous
        /// container, removing the original sources and checking of each source container of the remaining sources.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetSourceEntityVerifyDifferentSources(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityType, Melmedex.ProjectSchematic.SourceContainerDictionary originalSources)
        {
            Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> sources = new Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>>(this.GetSourcesForContainer(_context, container));

            // remove original sources
            foreach (var source in originalSources)
            {
                sources.Remove(source.Key);
            }

            // keep track of which sources we need to remove
            List<string> sourcesToRemove = new List<string>();

            // for the remaining sources, verify that the container of the given source is not one of the containers from the original sources. If so, we should exclude this source
            foreach (var source in sources)
            {
                if (source.Value.Contains(container))
                {
                    sourcesToRemove.Add(source.Key);
                }
            }

            // remove the problemantic sources
            foreach (var source in sourcesToRemove)
            {
                sources.Remove(source);
            }

            return this.GetSourceEntity(container, entityType, new SourceContainerDictionary(sources));
        }

        /// <summary>
        /// Get the container of type containerType, going through the source containers of the container inputContainer.
        /// </summary>
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GetSourceContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference startingContainer, string containerType, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            if (_context.Project.GetContainerType(startingContainer) == containerType)
                return startingContainer;

            string type;
            if (sources != null)
            {
                foreach (var containerList in sources.Values)
                {
                    foreach (var container in containerList)
                    {
                        using (_context.ContainerReadLock(container))
                        {
                            type = _context.Project.GetContainerType(container);
                        }

                        if (type == containerType)
                            return container;
                    }
                    // we couldnt find in any of the direct sources, go deeper for each source
                    foreach (var containerX in containerList)
                    {
                        if(containerX != startingContainer) //i.e. neither of the source containers is the main container
                        {
                            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference XContainer = this.GetSourceContainer(containerX, containerType);
                            if (XContainer != null)
                            {
                                return XContainer;
                            }
                        }
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Find out if a container will be a source container
        /// </summary>
        public bool IsSourceContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference startingContainer, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerToMatch, Melmedex.ProjectSchematic.SourceContainerDictionary sources)
        {
            if (startingContainer == containerToMatch)
                return true;

            if (sources != null)
            {
                foreach (var containerList in sources.Values)
                {
                    foreach (var container in containerList)
                    {
                        if (container == containerToMatch)
                            return true;
                    }

                    // we couldnt find in any of the direct sources, go deeper for each source
                    foreach (var container in containerList)
                    {
                        if (IsSourceContainer(container, containerToMatch))
                            return true;
                    }

                }
            }
            return false;
        }
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GetSourceContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference startingContainer, string containerType)
        {
            if (_context.Project.GetContainerType(startingContainer) == containerType)
                return startingContainer;

            var sources = this.GetSourcesForContainer(_context, startingContainer);
            return this.GetSourceContainer(startingContainer, containerType, sources);
        }

        /// <summary>
        /// Find out if a container will be a source container
        /// </summary>
        public bool IsSourceContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference startingContainer, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerToMatch)
        {
            if (startingContainer == containerToMatch)
                return true;

            var sources = this.GetSourcesForContainer(_context, startingContainer);
            return this.IsSourceContainer(startingContainer, containerToMatch, sources);
        }

        private Melmedex.ProjectSchematic.SourceContainerDictionary GetSourcesForContainer(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            try
            {
                return Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container);
            }
            catch (System.Exception)
            {
                return new Melmedex.ProjectSchematic.SourceContainerDictionary(new Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>>());
            }
        }

        private Melmedex.Core.Commands.IQueryContext _context;
    }


}
