using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MELMEDEX.Core.DataTransfer;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;

using Melmedex.Utilities;
using CodeDom = System.CodeDom;

namespace Melmedex.MELMEDEX.Commands
{
    [Command("DuplicateSetup", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ReadOnlyPA)]
    public class DuplicateSetupCommand : ICommand
    {
        private string name;
        [Parameter]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private DataContainerReference container;
        [Parameter(IsOptional = true)]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }

        private Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap; // Generated
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap
        {
            get { return upstreamContainerMap; }
            set { upstreamContainerMap = value; }
        }

        private SystemPropertyDictionary allSystemProperties; // Generated
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties
        {
            get { return allSystemProperties; }
            set { allSystemProperties = value; }
        }

        private Output<DataContainerReference> createdContainer; // Generated
        [Parameter(IsReturnValue = true)] /// \brief The new container for the DesignModeler geometry
        public Output<DataContainerReference> CreatedContainer
        {
            get { return createdContainer; } set { createdContainer = value; }
        } // Generated

        public void Execute(IFullContext context)
        {
            // Call CreateSetup
            Output<DataContainerReference> outputRef1 = new Output<DataContainerReference>();
            context.InvokeAsync(new CreateSetupContainerCommand { Name = Name, CreatedContainer = outputRef1 }).Wait();
            DataContainerReference outputRef = outputRef1.Get();
            if (outputRef1 != null)
                CreatedContainer.Set(outputRef);
            DataObjectContainer newContainer = (DataObjectContainer)context.Project.GetContainerObject(outputRef1.Get(), Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);
            DataObjectContainer sourceContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);
            // Duplicate the setup
            var replicator = new StandardDataObjectReplicator(sourceContainer, newContainer, context.Project);
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);

            // Set the "Duplicated" property to true for all data transfers
            using (var l = context.ContainerReadLock(outputRef))
            {
                var dataTransfers = context.Project.GetDataReferencesByType(outputRef, "DataTransferData");
                foreach (var dataTransfer in dataTransfers)
                {
                    var entity = context.Project.Bind<DataTransferDataObject>(dataTransfer);
                    entity.Duplicated = true;
                }
            }

            // Duplicate parameters
            DuplicateParameters(context, sourceContainer.ContainerReference, newContainer.ContainerReference);

            string sourceFilesDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, sourceContainer.ContainerReference);
            string sourcePath = context.Project.FileManager.GetActiveAddinDirectoryPath(sourceFilesDir, "MELMEDEX");

            string newFilesDir = ListOperations.First((List<string>)AllSystemProperties["UniqueSystemDirectoryName"]);
            string newPath = context.Project.FileManager.GetActiveAddinDirectoryPath(newFilesDir, "MELMEDEX");

            DuplicateFiles(context, sourcePath, newPath);
        }

        private static void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer,
           DataContainerReference newContainer)
        {
            DataReferenceSet allParameters = GetAllParametersForContainerQuery.InvokeAndWait(context,
                                                                                            sourceContainer);
            foreach (DataReference parameterRef in allParameters)
            {
                ParameterizedEntityPropertiesCollection parameterUsages =
                    GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameterRef,
                                                                        sourceContainer);

                ParameterUsage usage = DataModelHelper.GetProperty<ParameterUsage>(context,
                                                                                                parameterRef,
                                                                                                "Usage");

                // Copy input and output parameters
                foreach (var parameterUsage in parameterUsages)
                {
                    DataReference usageRef = parameterUsage.Key;
                    string newValue = parameterUsage.Value[0];

                    DataReference newContainerUsageRef = null;
                    using (var l = context.ContainerReadLock(newContainer))
                    {
                        foreach (
                            DataReference dataRef in
                                context.Project.GetDataReferencesByType(newContainer, "APDLParameterData"))
                        {
                            if (dataRef.BaseName == parameterUsage.Key.BaseName)
                            {
                                newContainerUsageRef = dataRef;
                                break;
                            }
                        }
                    }

                    string parameterName = usageRef.BaseName;

                    if (usage == ParameterUsage.Output)
                        CreateOutputParameterCommand.InvokeAndWait(context, parameterName, newContainerUsageRef,
                                                                    newValue);
                    else
                        CreateInputParameterCommand.InvokeAndWait(context, parameterName, newContainerUsageRef,
                                                                   newValue);

                }
            }
        }

        private void DuplicateFiles(IFullContext context, string sourceDir, string destinationDir)
        {
            if (!System.IO.Directory.Exists(sourceDir))
                throw new System.ArgumentException("The source directory must exist.");
            if (!System.IO.Directory.Exists(destinationDir))
                throw new System.ArgumentException("The destination directory must exist.");

            var allowedFilesToCopy = CleanSetupCommand.GetFilesToKeep(context, Container, false);
            // Copy files
            foreach (string fileName in System.IO.Directory.GetFiles(sourceDir))
            {
                if (allowedFilesToCopy.Contains(System.IO.Path.GetFileName(fileName)))
                    System.IO.File.Copy(fileName, System.IO.Path.Combine(destinationDir, System.IO.Path.GetFileName(fileName)));
            }
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(command);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(progressMonitor, command);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(invokeConfiguration, command);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static Output<DataContainerReference> InvokeAsync(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static DataContainerReference InvokeAndWait(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        ///<param name='Name'>See <see cref="Name"/> for details.</param>
        ///<param name='Container'>See <see cref="Container"/> for details.</param>
        ///<param name='UpstreamContainerMap'>See <see cref="UpstreamContainerMap"/> for details.</param>
        ///<param name='AllSystemProperties'>See <see cref="AllSystemProperties"/> for details.</param>
        ///<returns>
        ///<para>Provides the results of invoking the <see cref="Melmedex.MELMEDEX.Commands.DuplicateSetupCommand"/> command.</para>
        ///</returns>
        public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return CreatedContainer.Get();
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateSetupCommand Create()
        {
            return new DuplicateSetupCommand();
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateSetupCommand Create(string Name, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            return command;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DuplicateSetupCommand Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateSetupCommand();
            command.SetName(Name);
            command.SetContainer(Container);
            command.SetUpstreamContainerMap(UpstreamContainerMap);
            command.SetAllSystemProperties(AllSystemProperties);
            Output<DataContainerReference> CreatedContainer = new Output<DataContainerReference>();
            command.SetCreatedContainer(CreatedContainer);
            return command;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetupCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetupCommand SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> new_UpstreamContainerMap)
        {
            UpstreamContainerMap = new_UpstreamContainerMap;
            _arguments_.Add("UpstreamContainerMap");
            return this;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetupCommand SetAllSystemProperties(SystemPropertyDictionary new_AllSystemProperties)
        {
            AllSystemProperties = new_AllSystemProperties;
            _arguments_.Add("AllSystemProperties");
            return this;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DuplicateSetupCommand SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(this).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(this);
            return CreatedContainer;
        }

        /// <summary>
        /// <para>Invokes the command and waits for the task to complete. Use the return value to get the results.</para>
        /// </summary>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedContainer.Get();
        }

        /// <summary>
        /// <para>Asynchronously invokes the command. Use the return value to get the results.</para>
        /// </summary>
        /// <remarks>
        /// <para>The command will be started before InvokeAsync returns.</para>
        /// </remarks>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedContainer == null)
                SetCreatedContainer(new Output<DataContainerReference>());
            context.InvokeAsync(progressMonitor, this);
            return CreatedContainer;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        /// <summary>
        /// <para>Provides XML documentation text for the parameters of this command.</para>
        /// </summary>
        /// <param name="paramName">If empty, the documentation text for the class is returned.</param>
        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n \r\n </summary>";
            if (paramName == "Name") return "";
            if (paramName == "Container") return "";
            if (paramName == "CreatedContainer") return "The new container for the DesignModeler geometry";
            return null;
        }

        [CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
}
