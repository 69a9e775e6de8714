/*
 * Loads a configuration file and applies it to the container named by Container. Execute checks
 * that FilePath exists, copies the file and stores its path and settings on the container's
 * external connection reference, then hands the parsed instructions to the bound data object. It
 * then renames the linked cell and system if the file gives names, and runs the Init instructions.
 * Last, it creates the parameters and the GUI operations and processes the property lists.
 * InitializeParameters creates a parameter only when FindParameter finds no adapter already
 * realizing that name, and it builds each adapter's members through addLabeledDataSpec.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Reads a External Connection configuration file.
    /// </summary>
    [CommandAttribute("ReadConfiguration", Exposure = ExposureLevel.Basic)]
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "ReadConfiguration")]
    public partial class ReadProcessConfigurationCommand : ICommand
    {
        /// <summary>
        /// Container for which the configuration is applied
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>
        /// The full path to the configuration file.
        /// </summary>
        [ParameterAttribute(SpecType = typeof(FilePathSpec))]
        public String FilePath;

        public void Execute(IFullContext context)
        {
            // When the file is missing, the error event is published and the method returns before
            // anything is recorded, copied or written to the project.
            if (!File.Exists(FilePath))
            {
                var event1 = new StandardErrorEvent("Failed to find file", "ExternalConnectionAddin", "File not found", null, "The specified file cannot be found");
                context.EventManager.PublishAndWait(event1);
                return;
            }

            //Store the last used script
            RecentlyUsedFilesManager.AddFile(FilePath, "ExternalConnectionConfiguration");

            ExternalConnectionDataObject edo;
            DataReference extRef;
            ConfigFile configFile = new ConfigFile(FilePath);
            // The file is copied for the container before parsing, but the project property set
            // below keeps the path the user gave, not the copy's location.
            ConfigFile.copyFileIntoSystemDirectory(null, FilePath, Container);

            using (context.ContainerWriteLock( Container ))
            {
                // Only the first reference of the external connection type is updated and bound,
                // so the command assumes the container holds one.
                extRef = context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First();
                context.Project.SetProperty(extRef, "ConfigFile", FilePath);
                // The data object is bound while the lock is held, but it is used after the lock
                // is released once the instructions are read.
                edo = context.Project.Bind<ExternalConnectionDataObject>(extRef);
            }

            // Instructions are read outside any lock and then assigned to the bound object.
            // WorkingDirectory, ErrorFile and showEditConfiguration are read from configFile after
            // this call and written in the next block.
            configFile.ReadInstructions(Container);
            edo.InstructionList = configFile.InstructionList;

            using (context.ContainerWriteLock(Container))
            {
                // The reference is looked up again under the new lock rather than reusing the one
                // from the first block.
                extRef = context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First();
                context.Project.SetProperty(extRef, "WorkingDirectory", configFile.WorkingDirectory);
                context.Project.SetProperty(extRef, "ErrorFile", configFile.ErrorFile);
                context.Project.SetProperty(extRef, "showEditConfiguration", configFile.showEditConfiguration);
            }

            // Renaming happens only when the file supplies a cell name or a system name; if both
            // are empty, no component or system query runs.
            if (!String.IsNullOrEmpty(configFile.CellName) || !String.IsNullOrEmpty(configFile.SystemName))
            {
                DataReference cellRef = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false).TryFirst();
                // The system is queried only when a component was found. With no component, both
                // renames below are skipped.
                DataReference systemRef = cellRef == null ? null : GetSystemForComponentQuery.InvokeAndWait(context, cellRef);
                if (cellRef != null && !String.IsNullOrEmpty(configFile.CellName))
                {
                    // Each rename locks the container that owns the target reference, which need
                    // not be this command's Container.
                    using (context.ContainerWriteLock(cellRef.Container))
                    {
                        context.Project.SetProperty(cellRef, "DisplayText", configFile.CellName);
                    }
                }
                if (systemRef != null && !String.IsNullOrEmpty(configFile.SystemName))
                {
                    using (context.ContainerWriteLock(systemRef.Container))
                    {
                        context.Project.SetProperty(systemRef, "DisplayText", configFile.SystemName);
                    }
                }
            }

            //Execute the configuration instructions that are flagged to run on initialization
            foreach (Instruction i in configFile.InstructionList)
            {
                // Only Init instructions that are flagged ExecuteOnInit run here. They
                // run in the order they appear in the file, before any parameter exists.
                if (i.Type == Instruction.InstructionType.Init)
                {
                    //Config Instruction
                    if (i.ExecuteOnInit)
                        i.Execute(context, Container);
                }
            }


            //Create the default parameters for the container
            InitializeParameters(context, configFile.ParameterList);
            
            //Create the Design Point Edit GUI items
            configFile.CreateGuiOperations(context, Container, true, true);

            //Process the property lists
            configFile.ProcessProperties(context, Container);
        }

        /// <summary>
        /// Create the parameter data objects.
        /// If not available create the editable properties for them as well.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="parameters"></param>
        private void InitializeParameters(IFullContext context, List<Parameter> parameters)
        {
            // The cast yields null if the container object is some other type; every new adapter
            // below is built on and added to this object.
            DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;
            foreach (Parameter parameter in parameters)
            {
                // Find out if these exist as parameters and update them if necessary
                DataReference foundParameterRef = FindParameter(context, parameter.Name);
                // A parameter whose name an existing adapter already realizes is skipped entirely.
                // None of its stored settings are changed.
                if (foundParameterRef == null)
                {
                    // The adapter value type defaults to double, and only the three listed data
                    // types override it. For example, a Long parameter gets Int64, while any other
                    // data type stays double.
                    Type doType = typeof(double);
                    switch (parameter.ValueType)
                    {
                            case Parameter.DataType.Quantity: doType = typeof(Quantity); break;
                            case Parameter.DataType.Float   : doType = typeof(Single); break;
                            case Parameter.DataType.Long    : doType = typeof(Int64); break;
                    }

                    // Only Output parameters are flagged as output and grouped under "Output
                    // Parameters". Every other parameter type is treated as input.
                    bool isOutputParam = false;
                    string group = "Input Parameters";
                    if( parameter.Type == Parameter.ParameterType.Output )
                    {
                        isOutputParam = true;
                        group = "Output Parameters";
                    }

                    var spec = new ParameterAdapterTypeSpec(doType, dataObjectContainer);
                    spec.Exposure = ExposureLevel.Basic;
                    spec.SetValueSpecProperty("Label", parameter.Name);
                    spec.SetValueSpecProperty("Group", group );

                    // Every member is extrinsic except ValueType. The labels here must match the
                    // property names set on the data object below.
                    addLabeledDataSpec(spec, "FileName", typeof(String), true);
                    addLabeledDataSpec(spec, "PreString", typeof(String), true);
                    addLabeledDataSpec(spec, "Precision", typeof(Int32), true);
                    addLabeledDataSpec(spec, "SkipOccurrences", typeof(Int32), true);
                    addLabeledDataSpec(spec, "StartLine", typeof(Int32), true);
                    addLabeledDataSpec(spec, "IsOutputParameter", typeof(Boolean), true);
                    addLabeledDataSpec(spec, "ValueType", typeof(Parameter.DataType), false);
                    addLabeledDataSpec(spec, "ParameterReference", typeof(DataReference), true);

                    //Data Item name in the Outline
                    var dataObject = new DynamicDataObject(spec);
                    // The data object is added to the container before the parameter is created,
                    // so its data reference can be passed to CreateParameterCommand.
                    dataObjectContainer.AddDataObject(dataObject);

                    // Actually create the parameter
                    DataReference paramRef = CreateParameterCommand.InvokeAndWait(context, dataObject.GetDataReference(), "Value",
                                                                                  null, isOutputParam, null, parameter.Name);
                    // Properties are written only after the parameter exists, because
                    // ParameterReference stores the reference that the command returns.
                    using (context.ContainerWriteLock(Container))
                    {
                        // Set the final DO properties.
                        dataObject.SetProperty("DisplayText", parameter.Name);
                        dataObject.SetProperty("FileName", parameter.FileName);
                        dataObject.SetProperty("PreString", parameter.PreString);
                        dataObject.SetProperty("Precision", parameter.Precision);
                        // The source field is spelled SkipOccurances, while the member it fills is
                        // SkipOccurrences.
                        dataObject.SetProperty("SkipOccurrences", parameter.SkipOccurances);
                        dataObject.SetProperty("StartLine", parameter.StartLine);
                        dataObject.SetProperty("IsOutputParameter", isOutputParam);
                        dataObject.SetProperty("ValueType", parameter.ValueType);
                        dataObject.SetProperty("ParameterReference", paramRef);

                        var typeSpec = dataObject.TypeSpec;
                        // After the values are set, Precision, ParameterReference and the Value
                        // member are lowered to debugging exposure, which keeps them out of the
                        // basic view.
                        typeSpec.GetMember("Precision").Exposure = ExposureLevel.DebuggingUseOnly;
                        typeSpec.GetMember("ParameterReference").Exposure = ExposureLevel.DebuggingUseOnly;
                        typeSpec.GetMember("Value").Exposure = ExposureLevel.DebuggingUseOnly;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a data spec of the given type, extrinsic if requested,
        /// and adds this to tpSpec with label specLabel.
        /// </summary>
        /// <param name="tpSpec"></param>
        /// <param name="specLabel"></param>
        /// <param name="type"></param>
        /// <param name="isExtrinsic"></param>
        private void addLabeledDataSpec(ParameterAdapterTypeSpec tpSpec, string specLabel, Type type, bool isExtrinsic)
        {
            // The member key and the spec label are the same string. A non-extrinsic spec keeps
            // the factory's default usage.
            var dataSpec = SpecFactory.CreateDataSpec(type);
            dataSpec.Label = specLabel;
            if (isExtrinsic)
            {
                dataSpec.Usage = SpecUsage.Extrinsic;
            }
            tpSpec.AddMember(specLabel, dataSpec);
        }
        /// <summary>
        /// Given a parameter name search through the available parameters in the 
        /// container for a parameter that would realize this name.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private DataReference FindParameter(IFullContext context, string name)
        {
            IEnumerable<DataReference> paramAdapters;
            // Only the enumeration of adapters is taken under the read lock. The per-adapter
            // queries below run after the lock is released.
            using (context.ContainerReadLock(Container))
            {
                paramAdapters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }

            // Every realized parameter of every adapter is compared in turn. The adapter, not the
            // realized parameter, is returned for the first match.
            foreach (var paramAdapter in paramAdapters)
            {
                // Get the realized parameters by PropertyId ("Value") -- not the DisplayText, it may change.
                var realizedParams = GetParametersForEntityPropertyQuery.InvokeAndWait(context, paramAdapter, "Value");
                foreach (var realizedParam in realizedParams)
                {
                    string paramName;
                    using (context.ContainerReadLock(realizedParam.Container))
                    {
                        // A DisplayText that is missing or not a string becomes null, so it never
                        // matches a non-null name.
                        paramName = context.Project.GetProperty(realizedParam, "DisplayText") as string;
                    }
                    // The string comparison is exact and case-sensitive, so "Length" and "length"
                    // count as different parameters.
                    if (name == paramName)
                    {
                        return paramAdapter;
                    }
                }
            }
            // A null result means no adapter realizes the name, and that is what makes
            // InitializeParameters create a new one.
            return null;
        }


    }
}
