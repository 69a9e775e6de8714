#pragma warning disable 1591 // 'missing XML comment for publicly visible type' warning
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Core.Units;
	using Melmedex.ACT.Core.Messages;

	using Melmedex.Addins.Infrastructure.Solving.Data;
	using Melmedex.ACT.WorkBench.Project;
	using Melmedex.ACT.WorkBenchData.Schematic.Data;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.ParameterManager.Commands;

	using SC = Melmedex.ACT.WorkBench.DataSpecs;
	using SD = Melmedex.ACT.Core.SimData;
    using Melmedex.ACT.Interfaces.UserObject;
	using System.Globalization;
    /// <summary>Internal use: Create Addin component.</summary>
    [Command("CreateComponent", Namespace="ACT", Exposure=ExposureLevel.Internal)]
    public class CreateComponentCommand : ICommand
    {
        /// <summary>Parameter: Component unique name.</summary>
        [Parameter]
        public string Name;

        /// <summary>Parameter: Component template</summary>
        [Parameter(IsOptional=true)]
        public DataReference FromTemplate;

        /// <summary>Parameter: Create container</summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

		internal static string UpstreamTrackingTypeSuffix = "UpstreamTracker"; 

		///<summary>Execute Command</summary>
		public void Execute(IFullContext context)
		{
			if (FromTemplate == null)
			{
				throw new UserReadableFailureException("Can't create component without template information!"); 
			}
			var tempContainer = new DataObjectContainer("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType");

			var containerRef = context.Project.AddContainer(tempContainer, Name, Utilities.ContainerKey);

            List<string> inputTypes = new List<string>();
            using (context.ContainerReadLock(FromTemplate.Container))
            {
                var templateEntity = context.Project.Bind<ProjectSchematic.Data.ComponentTemplateEntity>(this.FromTemplate);
                inputTypes = templateEntity.OutputTypes.All();
            }

			if (inputTypes.Contains("GeneralTransfer"))
				inputTypes.Remove("GeneralTransfer");
			foreach (var inputType in inputTypes)
			{
				var transferEntity = new DataEntitySpec(inputType);
				transferEntity.Exposure = ExposureLevel.Core;

				var fileTypes = new Dictionary<string, string>();

				if (! Utilities.transferTypePropertyMap.ContainsKey(inputType))
				{
					fileTypes.Add("TransferFile", "DataReference"); 
				}
				else
				{
					foreach (KeyValuePair<string, string> pair in Utilities.transferTypePropertyMap[inputType])
						fileTypes.Add(pair.Key, pair.Value); 
					if (fileTypes.Count == 0)
						fileTypes.Add("TransferFile", "DataReference"); 
				}

				foreach (var property in fileTypes)
				{
                    DataSpec spec = null;

					switch (property.Value)
					{
						case "List[DataReference]":
							spec = new ListSpec<DataReference>();
							break;
						case "DataReferenceSet":
							spec = new DataReferenceSetSpec();
							break;
						case "Dictionary[string,DataReference]":
							spec = new DictionarySpec<string, DataReference>();
							break;
                        case "Dictionary[string, List[string]]":    // This dictionary type is used in a real CFX template, so it is hard-coded here.
                            spec = new DictionarySpec<string, List<string>>();
                            break;
                        case "string":
                            spec = new StringSpec();
                            break;
                        case "List[Dictionary[string,string]]":
                            spec = new ListSpec<Dictionary<string, string>>();
                            break;
						case "DataReference":
						default:
							spec = new DataReferenceSpec();
							break;
					}
					spec.Exposure = ExposureLevel.Internal;
					transferEntity.AddMember(property.Key, spec);
				}

				var transferGuids = new ListSpec<Guid>();
				transferGuids.Usage = SpecUsage.Operand;
				transferGuids.Exposure = ExposureLevel.Internal;
				transferEntity.AddMember("Guids", transferGuids);

				var isTemplateSpec = new BooleanSpec();
				isTemplateSpec.Usage = SpecUsage.Operand;
				isTemplateSpec.Exposure = ExposureLevel.Internal;
				isTemplateSpec.Default = true; 
				transferEntity.AddMember("IsTemplateOutput", isTemplateSpec);

				transferEntity.AddMethod("AcquireDataConnection", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.AcquireDataConnectionCommand));
				transferEntity.AddMethod("RetrieveData", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.RetrieveDataCommand));
				transferEntity.AddMethod("ReleaseDataConnection", typeof(Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer.ReleaseDataConnectionCommand));

				using (context.ContainerWriteLock(containerRef))
				{
					new DynamicDataObject(transferEntity, tempContainer);
				}
			}

			var upstreamEntity = new DataEntitySpec(Utilities.UpstreamTrackingTypeSuffix);
            upstreamEntity.Exposure = ExposureLevel.Core;
			var upstreamData = new DictionarySpec<string, List<object>>();
			upstreamData.Usage = SpecUsage.Internal;
			upstreamData.Exposure = ExposureLevel.Internal;
			upstreamEntity.AddMember("UpstreamData", upstreamData);

			var upstreamTypes = new DictionarySpec<string, List<DataReference>>();
			upstreamTypes.Usage = SpecUsage.Operand;
			upstreamTypes.Exposure = ExposureLevel.Internal;
			upstreamEntity.AddMember("UpstreamTypes", upstreamTypes);

			var upstreamConnections = new DictionarySpec<DataReference, Guid>();
			upstreamConnections.Usage = SpecUsage.Operand;
			upstreamConnections.Exposure = ExposureLevel.Internal;
			upstreamEntity.AddMember("Connections", upstreamConnections);

			using (context.ContainerWriteLock(containerRef))
			{
				new DynamicDataObject(upstreamEntity, tempContainer);
			}

			var templateTaskEntity = ((UserTaskTemplate)Queries.GetACTTaskTemplateForComponentTemplateQuery.InvokeAndWait(FromTemplate)).Entity;
			using (context.ContainerWriteLock(containerRef))
            {
					new GenericTransferEntity("transferData", tempContainer);
			}

			Task task = templateTaskEntity.CreateTaskInstanceFromTemplate<Task>(containerRef);

			DynamicDataObject ACTObject = null;
			var actObjectEntity = new DataEntitySpec("ACTObject");
            actObjectEntity.IsParameterizable = true;
            actObjectEntity.Exposure = ExposureLevel.Core;
			
			{
				foreach (SD.SimProperty property in task.Properties)
				{
					if (property is SD.SimPropertyGroup)
					{
						var group = property as SD.SimPropertyGroup;

						foreach (SD.SimProperty propertyInGroup in group.Properties)
						{
							DataSpec spec = CreatePropertySpec(propertyInGroup, String.IsNullOrEmpty(group.Caption) ? group.Name : group.Caption);

							if (spec == null)
							{
								Log.WriteError(String.Format("Could not add property {0} to task {1}.  Unrecognized control type.", propertyInGroup.Name, task.Name));
							}
							else
							{
                                actObjectEntity.AddMember(propertyInGroup.Name, spec);
							}
						}
					}
					else
					{
						DataSpec spec = CreatePropertySpec(property);

						if (spec == null)
						{
							Log.WriteError(String.Format("Could not add property {0} to task {1}.  Unrecognized control type.", property.Name, task.Name));
						}
						else
						{
							actObjectEntity.AddMember(property.Name, spec);
						}
					}
				}

				ACTObject = new DynamicDataObject(actObjectEntity, "ACTObject");
				ACTObject.DisplayText = "ACTObject";
			
				if (ACTObject != null)
				{
					using (context.ContainerWriteLock(tempContainer.ContainerReference))
					{
						tempContainer.AddDataObject(ACTObject);
					}
				}

				foreach (var parameter in task.Parameters)
				{
					var pType = typeof(double);

					switch (parameter.Control)
					{
						case ParameterDataType.Quantity:
							pType = typeof(Quantity);
							break;
						case ParameterDataType.Float:
							pType = typeof(float);
							break;
						case ParameterDataType.Long:
							pType = typeof(long);
							break;
					}

					bool isOutput = (parameter.Usage == ParameterUsage.Output);

					var paramSpec = new ParameterAdapterTypeSpec(pType, tempContainer);
					var nameSpec = new StringSpec();
					paramSpec.AddMember("ParameterName", nameSpec);

					DynamicDataObject paramObject = null;
					using (context.ContainerWriteLock(containerRef))
					{
						paramObject = new DynamicDataObject(paramSpec, tempContainer);
						paramObject.SetProperty("ParameterName", parameter.Name);
					}

					CreateParameterCommand.InvokeAndWait(paramObject.GetDataReference(), "Value",
						isOutput, isOutput, nameSpace: null /* use default */,
						displayText: String.IsNullOrEmpty(parameter.Caption) ? parameter.Name : parameter.Caption);
				}

				if (task.RsmJobs.Count > 0)
				{
					using (context.ContainerWriteLock(tempContainer.ContainerReference))
					{
						var bgTask = new BackgroundTaskEntity("ACTBackgroundTaskObject", tempContainer);
						var rsmEntity = new ComponentSolveSettingsForAddinEntity("ACTRSMObject", tempContainer, false);
					}
				}

				ACTObject.PropertiesModified += task.PropertiesModifiedFromSchematic;

                if (task.OnInitialize != null && task.OnInitialize.IsValid)
                {
					var useUIThread = ProjectApplicationAPI.UseUIThread;
                    ProjectApplicationAPI.UseUIThread = false;
					using (context.RootContext.DisableRecording())
                    {
                        task.OnInitialize.Invoke(task.UserEntity);
                    }
					ProjectApplicationAPI.UseUIThread = useUIThread;

                    if (task.OnInitialize.IsInvokeException)
                    {
                        Exception innerException = task.OnInitialize.InvokeException;
                        innerException = innerException.InnerException == null ? innerException : innerException.InnerException;
                        string msg = innerException.InnerException == null ? innerException.Message : innerException.InnerException.Message;

                        throw new UserReadableFailureException(String.Format("User OnInit Callback Error:{0}", msg), innerException);
                    }
                }

				task.OnInit();

				task.OnAdd();

				task.Extension.SetUsedFor(containerRef.Name, true);

				Melmedex.Core.Commands.Output.SetIfNotNull<DataContainerReference>(CreatedContainer, containerRef);
			}
		}

        DataSpec CreatePropertySpec(SD.SimProperty property)
        {
            return CreatePropertySpec(property, "");
        }

		DataSpec CreatePropertySpec(SD.SimProperty property, string groupName)
		{
			DataSpec spec = null;

			string control = property.Control.ToLower(CultureInfo.InvariantCulture);
			switch (control)
			{
				case "string":
				case "text":
					spec = new SC.CustomStringSpec();
					break;
				case "double":
					spec = new SC.CustomRealSpec<double>();
					break;
				case "float":
					if (property.HasUnit)
						spec = new SC.CustomQuantitySpec();
					else
						spec = new SC.CustomRealSpec<float>();
					break;
				case "integer":
					spec = new SC.CustomIntegerSpec<int>();
					break;
				case "datareference":
					spec = new SC.CustomDataReferenceSpec();
					break;
				case "boolean":
					spec = new SC.CustomBooleanSpec();
					break;
				case "object":
					spec = new SC.CustomAnySpec();
					break;
				case "quantity":
					spec = new SC.CustomQuantitySpec();
					break;
				case "option":
				case "select":
					{
						var tempSpec = new SC.CustomOptionSpec();
						tempSpec.OptionLabels = property.Options.ToArray();
						tempSpec.Options = property.Options.ToArray();
						spec = tempSpec;
					}
					break;
				case "fileopen":
					{
						var tempSpec = new SC.CustomFilePathSpec();
						tempSpec.ExtensionFilter = "";
						if (property.Attributes != null && property.Attributes.Contains("filters"))
						{
							string filter = (string)(property.Attributes["filters"]);
							tempSpec.ExtensionFilter = filter;
						}

						spec = tempSpec;
					}
					break;
				case "folderopen":
					spec =  new SC.CustomDirectoryPathSpec();
					break;
				case "list":
					{
						var elementType = property.ElementType.ToLower(CultureInfo.InvariantCulture);
						System.Type eType = SD.SimProperty.GetTypeForTypeString(elementType);

						var genericListType = typeof(SC.CustomListSpec<>);
						var listType = genericListType.MakeGenericType(new Type[] { eType });

						spec = (DataSpec)Activator.CreateInstance(listType);
					}
					break;
				case "dictionary":
					{
						var key = property.KeyType.ToLower(CultureInfo.InvariantCulture);
						var value = property.ValueType.ToLower(CultureInfo.InvariantCulture);

						System.Type keyType = SD.SimProperty.GetTypeForTypeString(key); 
						System.Type valType = SD.SimProperty.GetTypeForTypeString(value); 

						var genericDictType = typeof(SC.CustomDictionarySpec<,>);
						var dictType = genericDictType.MakeGenericType(new Type[] { keyType, valType });

						spec = (DataSpec)Activator.CreateInstance(dictType);
					}
					break;
				case "datacontainerreference":
					spec = new SC.CustomDataContainerReferenceSpec();
					break;
				case "enum":
					break;
				default:
					return null;
			}

			if (spec == null)
				return null;

			spec.Label = String.IsNullOrEmpty(property.Caption) ? property.Name : property.Caption;
			spec.Access = property.ReadOnly ? SpecAccess.ReadOnly : SpecAccess.Default;

			spec.Exposure = property.Visible ? ExposureLevel.Core : ExposureLevel.Internal;

			spec.Group = groupName;
			spec.IsParameterizable = property.Parameterizable || property.IsParameter;   
			spec.IsPersistent = property.Persistent;
			
			try  // Sets Default Value  
			{
				if (property.DefaultValue == null)
				{
					property.UpdateDefaultValue(spec.Default);

					var task = property.Entity as Task;
					if (task != null)
						task.SettingPropertyFromSchematic = true;

					property.Value = spec.Default;

					if (task != null)
						task.SettingPropertyFromSchematic = false;
				}

				if (property.DefaultValue is SD.SimQuantity)
				{
					var temp = (property.DefaultValue as SD.SimQuantity).Value;

					if (property.HasUnit && !temp.HasUnit) // If quantity has no unit, set it to default unit if present
					{
						temp = new Quantity(temp.Value, property.UnitString);

						var task = property.Entity as Task;
						if (task != null)
							task.SettingPropertyFromSchematic = true;

                        property.Value = new SD.SimQuantity(temp);
                        if (task != null)
							task.SettingPropertyFromSchematic = false;
					}

					spec.Default = temp;
				}
				else
				{
					spec.Default = property.DefaultValue;
					
				}
			}
			catch (Exception e)
			{
				Log.WriteMessage(String.Format("Could not set default value for property {0}.  Details:  {1}", property.Name, e.Message));
			}


			if (property.ReadOnly)
				spec.Usage = SpecUsage.None;
			else if (property.NeedUpdate)
			{
				spec.Usage = SpecUsage.Internal;

				if (property.Value is SD.SimQuantity) 
				{
					spec.Default = (property.Value as SD.SimQuantity).Value;
				}
				else if (property.HasUnit && property.Value is double) // Quantit has no unit; set it to unit from the property
				{
					spec.Default = new Quantity((double)property.Value, property.UnitString);
				}
				else
				{
					spec.Default = property.Value;
				}
			}
			else
			{
				spec.Usage = SpecUsage.Operand;
			}

			if (spec is SC.ICustomSpec)
				((SC.ICustomSpec)spec).BindToProperty(property); 

			return spec;
		}

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(command);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateComponentCommand Create()
        {
            return new CreateComponentCommand();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateComponentCommand Create(string Name, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetCreatedContainer(CreatedContainer);
            return command;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateComponentCommand Create(string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
        {
            var command = new CreateComponentCommand();
            command.SetName(Name);
            command.SetFromTemplate(FromTemplate);
            command.SetCreatedContainer(CreatedContainer);
            return command;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateComponentCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateComponentCommand SetFromTemplate(DataReference new_FromTemplate)
        {
            FromTemplate = new_FromTemplate;
            _arguments_.Add("FromTemplate");
            return this;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateComponentCommand SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        /// <summary>Melmedex.Core.CodeGeneration generated code (do not edit)</summary>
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

}

#pragma warning restore 1591
