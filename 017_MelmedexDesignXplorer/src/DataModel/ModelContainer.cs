namespace Melmedex.DesignXplorer.DataModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Text;

	using Melmedex.ParameterManager.Queries;
	using Melmedex.ProjectSchematic.Commands;
	using Melmedex.ProjectSchematic.Queries;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Events;
	using Melmedex.Core.Persistence;
	using Melmedex.DesignXplorer;
	using Melmedex.DesignXplorer.Commands;
	using Melmedex.DesignXplorer.OptimizationEngine;
	using Melmedex.DesignXplorer.Queries;
	using Melmedex.DesignXplorer.SessionManager;
	using Melmedex.ParameterManager;
	using Melmedex.Utilities;
	using Melmedex.Utilities.Collections;
	
	using DXAPIOptim = Melmedex.DesignXplorer.API.Optimization;

	/// <summary>
	/// Represents a container of entities
	/// </summary>
	public class ModelContainer : DataObjectContainer, IEventObserver, IEventFilter
	{
		private readonly List<DataReference> _chartFeatures = new List<DataReference>();
		private readonly Dictionary<string, Pair<string, string>> _infoSystems = new Dictionary<string, Pair<string, string>>(); // Key : ID of system, Value String Pair : First = DisplayName, Second = ImageName
		private List<DataReference> _inputParameters = null;
		private Dictionary<object, List<DataReference>> _inputSystems = new Dictionary<object, List<DataReference>>();
		private List<DataReference> _outputParameters = null;
		private Dictionary<object, List<DataReference>> _outputSystems = new Dictionary<object, List<DataReference>>();

		private ParameterEntityFromIDHelper _paramFromID = new ParameterEntityFromIDHelper();

		internal DataReference ModelToDuplicate;

		private DiscreteLevelSynchronizer _discreteLevelSynchronizer;

		private List<DataReference> _entitiesFailingToLoad;

		/// <summary>
		/// ModelContainer constructor is being called when a model is created.
		/// </summary>
		/// <param name="config">DataObjectContainerConfiguration</param>
		public ModelContainer(DataObjectContainerConfiguration config) : base(config)
		{
			// The container subscribes to itself as both observer and filter, so Receive only gets
			// events that IsMatch accepts.
			EventManager.FrameworkInstance.Subscribe(this, this);
			AllEntitiesDeleted += ModelContainer_AllEntitiesDeleted;
			EntitiesCreated += ModelContainer_EntitiesCreated;
			EntitiesDeleted += ModelContainer_EntitiesDeleted;
			IsParametric = true;
		}

		/// <summary>Gets the ChartFeatures property.</summary>
		/// <returns>The ChartFeatures property.</returns>
		public List<DataReference> ChartFeatures
		{
			get
			{
				return _chartFeatures;
			}
		}

		/// <summary>Gets a <c>bool</c> value indicating if the model contains legacy data.</summary>
		/// <returns><c>true</c> if the model contains legacy data, otherwise <c>false</c>.</returns>
		public bool FailedToLoad { get; private set; }

		/// <summary>
		/// Handles the AllEntitiesDeleted event of the ModelContainer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		private void ModelContainer_AllEntitiesDeleted(IDataContainer sender)
		{
			// After a full clear no cached parameters remain, and the synchronizer would only be
			// watching a container with nothing in it.
			ResetParameterInfo();
			StopDiscreteLevelSynchronizer();
		}

		/// <summary>
		/// Handles the EntitiesCreated event of the ModelContainer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="entities">The entities.</param>
		private void ModelContainer_EntitiesCreated(IDataContainer sender, IEnumerable<TypeNamePair> entities)
		{
			// Parameter creation or deletion makes the cached parameter lists and system groupings
			// stale, so they are rebuilt on next use.
			if (entities.Any(pair => (pair.Type == "InputParameter") || (pair.Type == "OutputParameter")))
			{
				ResetParameterInfo();
			}
		}

		/// <summary>
		/// Handles the EntitiesDeleted event of the ModelContainer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="entities">The entities.</param>
		/// <param name="states">The states.</param>
		private void ModelContainer_EntitiesDeleted(IDataContainer sender, IEnumerable<TypeNamePair> entities, Dictionary<TypeNamePair, Dictionary<string, object>> states)
		{
			// If the Parameters are modified, we need to update the corresponding DataModel
			if (entities.Any(pair => (pair.Type == "InputParameter") || (pair.Type == "OutputParameter")))
			{
				ResetParameterInfo();
			}
		}

		/// <summary>
		/// Performs shut down work.
		/// </summary>
		public override void ShutdownContainer()
		{
			// Cached state and the synchronizer are dropped before unsubscribing and disposing, so
			// no handler runs against disposed objects.
			ResetParameterInfo();
			StopDiscreteLevelSynchronizer();
			EventManager.FrameworkInstance.Unsubscribe(this);
			DXFrameworkExtensions.DisposeDataObjects(GetAllDataObjects());
			AllEntitiesDeleted -= ModelContainer_AllEntitiesDeleted;
			EntitiesCreated -= ModelContainer_EntitiesCreated;
			EntitiesDeleted -= ModelContainer_EntitiesDeleted;
			// The base shutdown runs last, after this container's handlers are detached.
			base.ShutdownContainer();
		}

		/// <summary>
		/// Loads the specific version of data container from data storage associated with project file. This method is called when the project file is being opened.
		/// </summary>
		/// <param name="projectStorage">Storage object corresponding to the persisted data container.</param>
		/// <param name="context">Persistence context containing storage objects.</param>
		public override void Load(IStorageObjectReader projectStorage, PersistenceContext context)
		{
			// The flag and the failure list are reset before base.Load, since entities report
			// failures through RecordEntityFailingToLoad while the base loads them.
			FailedToLoad = false;
			_entitiesFailingToLoad = new List<DataReference>();
			base.Load(projectStorage, context);

			// The ID helper is built again from the loaded container because ResetParameterInfo
			// may have replaced it while entities were created.
			_paramFromID.Initialize(context.CommandContext, ContainerReference);

			// Load chart features
			MethodResult<int> countResult = projectStorage.TryReadInt32("ChartFeaturesCount");
			if (countResult.Success && countResult.ResultObject > 0)
			{
				MethodResult<ReadOnlyCollection<string>> result = projectStorage.TryReadStringCollection("ChartFeatures");
				if (result.Success)
				{
					// The loop runs to the saved count, not the collection length, so a collection
					// shorter than the count would throw here.
					for (int i = 0; i < countResult.ResultObject; i++)
					{
						DataReference reference = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject[i]));
						if (reference != null)
							_chartFeatures.Add(reference);
					}
				}
			}

			// Load infoSystem
			MethodResult<int> countInfoSystResult = projectStorage.TryReadInt32("InfoSystemsCount");
			if (countInfoSystResult.Success && countInfoSystResult.ResultObject > 0)
			{
				MethodResult<ReadOnlyCollection<string>> result = projectStorage.TryReadStringCollection("InfoSystems");
				// Each system takes three strings in order: id, display name, image name. A count
				// of 2 must come with exactly 6 strings, or nothing is restored.
				if (result.Success && countInfoSystResult.ResultObject * 3 == result.ResultObject.Count)
				{
					for (int i = 0; i < countInfoSystResult.ResultObject; i++)
					{
						_infoSystems.Add(result.ResultObject[i * 3], new Pair<string, string>(result.ResultObject[i * 3 + 1], result.ResultObject[i * 3 + 2]));
					}
				}
			}

			// Load Input Systems
			MethodResult<int> countInSystemResult = projectStorage.TryReadInt32("InputSystemsCount");
			if (countInSystemResult.Success && countInSystemResult.ResultObject > 0)
			{
				for (int i = 0; i < countInSystemResult.ResultObject; i++)
				{
					MethodResult<int> countInParamResult = projectStorage.TryReadInt32("InputParameters_" + i.ToString() + "Count");
					if (countInParamResult.Success && countInParamResult.ResultObject > 0)
					{
						// A saved count of exactly 1 marks an entry keyed by a lone parameter
						// reference (a parameter with no system); larger counts mark a system id
						// followed by its parameters.
						if (countInParamResult.ResultObject == 1)
						{
							MethodResult<string> result = projectStorage.TryReadString("InputParameters_" + i.ToString());
							if (result.Success && !string.IsNullOrEmpty(result.ResultObject))
							{
								DataReference ip = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject));
								if (ip != null)
									_inputSystems.Add(ip, new List<DataReference>());
							}
						}
						else
						{
							MethodResult<ReadOnlyCollection<string>> result = projectStorage.TryReadStringCollection("InputParameters_" + i.ToString());
							// The collection is used only when its length matches the saved count;
							// a mismatched entry is dropped rather than partly restored.
							if (result.Success && result.ResultObject.Count == countInParamResult.ResultObject)
							{
								List<DataReference> list = new List<DataReference>();
								// Index 0 of the stored collection is the system id string used as
								// the key, so parameter references start at index 1; a saved count
								// of N means N-1 parameters.
								for (int j = 1; j < result.ResultObject.Count; j++)
								{
									DataReference ip = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject[j]));
									if (ip != null)
										list.Add(ip);
								}
								// A system whose parameters all failed to resolve is not restored,
								// so the cache never holds an empty system-keyed list from a load.
								if (list.Count > 0)
									_inputSystems.Add(result.ResultObject[0], list);
							}
						}
					}
				}
			}

			// Load Output Systems
			MethodResult<int> countOutSystemResult = projectStorage.TryReadInt32("OutputSystemsCount");
			if (countOutSystemResult.Success && countOutSystemResult.ResultObject > 0)
			{
				for (int i = 0; i < countOutSystemResult.ResultObject; i++)
				{
					MethodResult<int> countOutParamResult = projectStorage.TryReadInt32("OutputParameters_" + i.ToString() + "Count");
					if (countOutParamResult.Success && countOutParamResult.ResultObject > 0)
					{
						// A count of 1 means the key is a single output parameter reference with
						// no system.
						if (countOutParamResult.ResultObject == 1)
						{
							MethodResult<string> result = projectStorage.TryReadString("OutputParameters_" + i.ToString());
							if (result.Success && !string.IsNullOrEmpty(result.ResultObject))
							{
								DataReference op = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject));
								if (op != null)
									_outputSystems.Add(op, new List<DataReference>());
							}
						}
						else
						{
							MethodResult<ReadOnlyCollection<string>> result = projectStorage.TryReadStringCollection("OutputParameters_" + i.ToString());
							if (result.Success && result.ResultObject.Count == countOutParamResult.ResultObject)
							{
								List<DataReference> list = new List<DataReference>();
								// Same layout as the input systems: index 0 is the system id and
								// parameter ids follow.
								for (int j = 1; j < result.ResultObject.Count; j++)
								{
									DataReference op = context.Project.GetPersistedDataReference(new PersistentDataId(result.ResultObject[j]));
									if (op != null)
										list.Add(op);
								}
								if (list.Count > 0)
									_outputSystems.Add(result.ResultObject[0], list);
							}
						}
					}
				}
			}

			// Distribution charts are updated only after everything has loaded so they see the
			// final parameter settings.
			ResetDistributionCharts(context.CommandContext);

			// When neither resumed file is present, the container is flagged as failed even if
			// every entity loaded.
			if (!Addin.ResumedDxdbFile && !Addin.ResumedParamsFile)
				FailedToLoad = true;

			// If a major DX entity failed to load, mark the container as such
			if (_entitiesFailingToLoad.Count > 0)
			{
				StringBuilder failedEntitiesList = new StringBuilder();
				foreach (DataReference entity in _entitiesFailingToLoad)
				{
					// Only the core model and parameter types set the failure flag; other types
					// are only traced.
					switch (entity.Type)
					{
						case "ParametricContext":
						case "InputParameter":
						case "OutputParameter":
						case "DOEModel":
						case "ResponseSurfaceModel":
						case "OptimizationModel":
						case "CorrelationModel":
						case "SixSigmaModel":
						case "RomBuilder":
						{
							FailedToLoad = true;
							break;
						}
					}
						
					// Every failed entity is traced, whether or not it sets the flag.
					failedEntitiesList.AppendLine(entity.ToString());
				}

				TraceWriter.WriteLine("===== Container {0}, entities not loaded : {1}", this.Name, failedEntitiesList.ToString());
			}
		}

		/// <summary>
		/// Saves the data in the container to the specific version of data container. This method is called when the project file is being saved.
		/// </summary>
		/// <param name="projectStorage">Storage object corresponding to the persisted data container.</param>
		/// <param name="context">Current persistence context containing storage objects.</param>
		public override void Save(IStorageObjectWriter projectStorage, PersistenceContext context)
		{
			base.Save(projectStorage, context);
			projectStorage.WriteInt32("ChartFeaturesCount", _chartFeatures.Count);
			if (_chartFeatures.Count > 0)
			{
				string[] ids = new string[_chartFeatures.Count];

				int i = 0;
				foreach (DataReference reference in _chartFeatures)
				{
					ids[i++] = context.Project.GetPersistentId(reference).ToString();
				}
				projectStorage.WriteStringCollection("ChartFeatures", ids);
			}

			projectStorage.WriteInt32("InfoSystemsCount", _infoSystems.Count);
			if (_infoSystems.Count > 0)
			{
				// Three strings per system, matching the layout Load checks for.
				string[] infoSyst = new string[_infoSystems.Count * 3];
				int i = 0;
				foreach (KeyValuePair<string, Pair<string, string>> kVp in _infoSystems)
				{
					infoSyst[i++] = kVp.Key;
					infoSyst[i++] = kVp.Value.First;
					infoSyst[i++] = kVp.Value.Second;
				}
				projectStorage.WriteStringCollection("InfoSystems", infoSyst);
			}

			projectStorage.WriteInt32("InputSystemsCount", _inputSystems.Count);
			if (_inputSystems.Count > 0)
			{
				int i = 0;
				foreach (KeyValuePair<object, List<DataReference>> kVp in _inputSystems)
				{
					// Parameters with no system are keyed by their own reference and written with
					// a count of 1, which is the form Load tells apart from system entries.
					if (kVp.Key is DataReference)
					{
						DataReference ip = kVp.Key as DataReference;
						string idip = context.Project.GetPersistentId(ip).ToString();
						projectStorage.WriteInt32("InputParameters_" + i.ToString() + "Count", 1);
						projectStorage.WriteString("InputParameters_" + i.ToString(), idip);
					}
					else if (kVp.Key is string)
					{
						string name = kVp.Key as string;
						// The array holds one extra slot for the system id, which goes first; the
						// count written below matches, so Load reads it back as id plus
						// parameters.
						string[] ids = new string[kVp.Value.Count + 1];
						int j = 0;
						ids[j++] = name;
						foreach (DataReference ip in kVp.Value)
						{
							ids[j++] = context.Project.GetPersistentId(ip).ToString();
						}
						projectStorage.WriteInt32("InputParameters_" + i.ToString() + "Count", kVp.Value.Count + 1);
						projectStorage.WriteStringCollection("InputParameters_" + i.ToString(), ids);
					}
					// The index goes up even for keys that are neither a reference nor a string,
					// which leaves a gap with no "Count" entry; Load skips it because the read
					// fails.
					i++;
				}
			}

			projectStorage.WriteInt32("OutputSystemsCount", _outputSystems.Count);
			if (_outputSystems.Count > 0)
			{
				int i = 0;
				foreach (KeyValuePair<object, List<DataReference>> kVp in _outputSystems)
				{
					if (kVp.Key is DataReference)
					{
						DataReference op = kVp.Key as DataReference;
						string idop = context.Project.GetPersistentId(op).ToString();
						projectStorage.WriteInt32("OutputParameters_" + i.ToString() + "Count", 1);
						projectStorage.WriteString("OutputParameters_" + i.ToString(), idop);
					}
					else if (kVp.Key is string)
					{
						string name = kVp.Key as string;
						string[] ids = new string[kVp.Value.Count + 1];
						int j = 0;
						ids[j++] = name;
						foreach (DataReference op in kVp.Value)
						{
							ids[j++] = context.Project.GetPersistentId(op).ToString();
						}
						projectStorage.WriteInt32("OutputParameters_" + i.ToString() + "Count", kVp.Value.Count + 1);
						projectStorage.WriteStringCollection("OutputParameters_" + i.ToString(), ids);
					}
					i++;
				}
			}
		}

		/// <summary>
		/// Starts the discrete level synchronizer.
		/// </summary>
		/// <param name="rootContainer">The root container.</param>
		public void StartDiscreteLevelSynchronizer(DataContainerReference rootContainer)
		{
			// If we're using the default design point, no need to synchronize 
			if (rootContainer == this.ContainerReference)
				return;

			// Any earlier synchronizer is stopped first so only one stays subscribed.
			StopDiscreteLevelSynchronizer();

			_discreteLevelSynchronizer = new DiscreteLevelSynchronizer(this);
			// The synchronizer listens for "DiscreteLevel" data from the root container by name.
			EventManager.FrameworkInstance.SubscribeData(_discreteLevelSynchronizer, "DiscreteLevel", rootContainer.Name);
		}

		/// <summary>
		/// Stops the discrete level synchronizer.
		/// </summary>
		public void StopDiscreteLevelSynchronizer()
		{
			if (_discreteLevelSynchronizer != null)
			{
				// The subscription is checked first because Start may have returned early or the
				// observer may already be gone.
				if (EventManager.FrameworkInstance.IsObserverSubscribed(_discreteLevelSynchronizer))
					EventManager.FrameworkInstance.Unsubscribe(_discreteLevelSynchronizer);

				_discreteLevelSynchronizer = null;
			}
		}

		/// <summary>
		/// Resets the DistributionCharts for parameters settings changes.
		/// </summary>
		/// <param name="context">The context.</param>
		private void ResetDistributionCharts(IFullContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "ResetDistributionCharts"))
			{
				ReadOnlyCollection<DistributionChartDataObject> dataObjects;
				// The read lock covers only the collection of chart objects; each chart updates
				// outside it.
				using (context.ContainerReadLock(this.ContainerReference))
				{
					dataObjects = GetDataObjectsByType<DistributionChartDataObject>();
				}

				// An empty unit list is passed to every chart.
				List<string> units = new List<string>(0);
				foreach (DistributionChartDataObject dataObject in dataObjects)
					dataObject.Update(context, units);
			}
		}

		/// <summary>Gets a reference to the parameter entity data using the parameter ID.</summary>
		/// <param name="context">The IQueryContext object to use while querying.</param>
		/// <param name="parameterID">The parameter id used for getting the reference.</param>
		/// <returns>A DataReference to the parameter entity.</returns>
		public DataReference GetParameterDataReference(IQueryContext context, string parameterID)
		{
			DataReference result = null;
			using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataReference"))
			{
				// The helper starts uninitialized after ResetParameterInfo, so it is set up lazily
				// on first lookup.
				if (!_paramFromID.IsInitialized)
				{
					_paramFromID.Initialize(context, ContainerReference);
				}
				
				result = _paramFromID.GetDataReference(parameterID);
			}

			return result;
		}

		/// <summary>Gets a parameter entity's data object using the parameter ID.</summary>
		/// <param name="context">The IQueryContext object to use while querying.</param>
		/// <param name="parameterID">The parameter id used for getting the object.</param>
		/// <returns>The DXParameterDataObject associated with the parameter entity.</returns>
		public DXParameterDataObject GetParameterDataObject(IQueryContext context, string parameterID)
		{
			DXParameterDataObject result = null;
			using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataObject"))
			{
				if (!_paramFromID.IsInitialized)
				{
					_paramFromID.Initialize(context, ContainerReference);
				}

				result = _paramFromID.GetDataObject(context, parameterID);
			}
			return result;
		}

		/// <summary>Gets a parameter entity's data object using the parameter ID.</summary>
		/// <param name="context">The IQueryContext object to use while querying.</param>
		/// <param name="parameterID">The parameter id used for getting the object.</param>
		/// <returns>The DXParameterDataObject associated with the parameter entity.</returns>
		public DXParameterDataObject GetParameterDataObjectNoLock(IQueryContext context, string parameterID)
		{
			DXParameterDataObject result = null;
			using (new HierarchicalProfileEntry(context.ProfileId, "GetParameterDataObject"))
			{
				// Initialized with the last argument false, which unlike GetParameterDataObject
				// passes a no-lock flag to the helper.
				if (!_paramFromID.IsInitialized)
					_paramFromID.Initialize(context, ContainerReference, false);

				result = _paramFromID.GetDataObject(context, parameterID);
			}
			return result;
		}

		/// <summary>
		/// Gets the input filtered systems.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>List of Systems</returns>
		public Dictionary<object, List<DataReference>> GetInputFilteredSystems(IQueryContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "GetInputFilteredSystems"))
			{
				// A non-empty cache is returned as is; the same dictionary object goes to callers,
				// so changes they make affect the cache.
				if (_inputSystems.Count > 0)
					return _inputSystems;

				List<DataReference> parameters;

				using (context.ContainerReadLock(this.ContainerReference))
				{
					parameters = Addin.GetInputsFromContainerNoLock(context, this.ContainerReference);
				}

				// The cache is replaced, not filled in, so an earlier returned dictionary is no
				// longer the live cache.
				_inputSystems = GetFilteredSystems(context, parameters);

				// Labels for systems are gathered right after grouping so GetSystemInfo can answer
				// for each system key.
				UpdateSystemInfo(context, _inputSystems);

				return _inputSystems;
			}
		}

		/// <summary>
		/// Gets the enabled input filtered systems.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>List of Systems</returns>
		public Dictionary<object, List<DataReference>> GetEnabledInputFilteredSystems(IQueryContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "GetEnabledInputFilteredSystems"))
			{
				Dictionary<object, List<DataReference>> filteredSystems = GetInputFilteredSystems(context);

				// The result above only fills the _inputSystems cache; filtering reads that field
				// directly.
				return GetFilteredSystemsWithEnabled(context, _inputSystems);
			}
		}

		/// <summary>
		/// Gets the output filtered systems.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>List of Systems</returns>
		public Dictionary<object, List<DataReference>> GetOutputFilteredSystems(IQueryContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "GetOutputFilteredSystems"))
			{
				if (_outputSystems.Count > 0)
					return _outputSystems;

				List<DataReference> parameters;

				using (context.ContainerReadLock(this.ContainerReference))
				{
					parameters = Addin.GetOutputsFromContainerNoLock(context, this.ContainerReference);
				}
				
				_outputSystems = GetFilteredSystems(context, parameters);

				UpdateSystemInfo(context, _outputSystems);

				return _outputSystems;
			}
		}

		/// <summary>
		/// Gets a System's Info for a text and image representation in UI.
		/// </summary>
		/// <param name="systemId">System ID.</param>
		/// <returns>Pair of string : First = Text, Second = Image.</returns>
		public Pair<string, string> GetSystemInfo(string systemId)
		{
			// Returns null both when no labels are cached and when the id is unknown, so callers
			// cannot tell the two apart.
			if (_infoSystems == null || _infoSystems.Count == 0)
				return null;

			Pair<string, string> resultPair;
			if (!_infoSystems.TryGetValue(systemId, out resultPair))
			{
				return null;
			}
			return resultPair;
		}

		/// <summary>
		/// If the model has already been retrieved once, and the metamodel couln't find its needed vtable.parent.ctb file, we force the vtable to be retrieved.
		/// Normally that file should have been copied by the metamodel, and deleted a while ago...
		/// Anyway hopefully this edge case fixes it.
		/// </summary>
		/// <param name="context">The context.</param>
		public void ModelRetrieveParent(IFullContext context)
		{
			DataReference modelReference = Addin.GetMetaModelFromContainer(context, ContainerReference);
			ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(modelReference);
			if (modelDataObject != null)
				modelDataObject.RetrieveParent(context);
		}

		/// <summary>
		/// Refreshes the data cache for parameter relationships within a parametric study.
		/// </summary>
		/// <param name="context">The context.</param>
		public void RefreshParameterRelationshipDataCache(IFullContext context)
		{
			DataReference modelReference = Addin.GetMetaModelFromContainer(context, ContainerReference);
			ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(modelReference);
			if (modelDataObject != null)
				modelDataObject.ParametricContext.ParameterRelationshipDataCache.RefreshCache(context, this, "Refresh");
		}

		/// <summary>
		/// Refreshes the data cache for parameter refinement information within a response surface.
		/// </summary>
		/// <param name="context">The context.</param>
		public void RefreshParameterRefinementDataCache(IFullContext context)
		{
			DataReference modelReference = Addin.GetMetaModelFromContainer(context, ContainerReference);
			ResponseSurfaceModelDataObject modelDataObject = context.Project.TryBind<ResponseSurfaceModelDataObject>(modelReference);
			if (modelDataObject != null)
				modelDataObject.ParametricContext.ParameterRefinementDataCache.RefreshCache(context, this, "Refresh");
		}

		/// <summary>
		/// Performs all migrations needed to move from the current version to the target version.
		/// The target version must not be greater than the assembly version corresponding to the current framework version. 
		/// </summary>
		/// <param name="context">The context.</param>
		/// ///<param name="addinPersistedVersion">The version of the persisted data which is currently loaded.</param>
		public void Migrate(IFullContext context, Version addinPersistedVersion)
		{
			DataReference metaModelReference;
			ModelDataObject modelDataObject;

			// To guarantee safety of update, so let's lock the model container so 
			// no one will modified data which DXAddin structure doesn't really present.
			using (LockForWrites(context))
			{
				foreach (InputParameterDataObject parameter in GetDataObjectsByType<InputParameterDataObject>())
					parameter.ConvertDiscreteIntegerLevelValuesOnResume(context);

				metaModelReference = Addin.GetMetaModelFromContainerNoLock(context, ContainerReference);
				modelDataObject = GetDataObject(metaModelReference) as ModelDataObject;
			}

			// Migrations specific to Pre-15 data
			if (addinPersistedVersion < new Version(16, 2))
			{
				if (addinPersistedVersion < new Version(15, 5))
				{
					var version15p2 = new Version(15, 2);
					if (addinPersistedVersion < version15p2)
					{
						var version15 = new Version(15, 0);
						// Version thresholds nest: data older than 15.0 also runs the 15.1 and
						// 15.2 steps below.
						if (addinPersistedVersion < version15)
						{
							// Fix a Workbench loading issue introduced by having set the model state computation on resume to happen
							// asynchronously. Because of this, the model state will be stuck in the "Loading" state. If the model
							// we're loading was computed, we use the legacy upToDate/outOfDate flags to try guessing its state
							// and avoid a faulty "Refresh required" state
							if ((modelDataObject != null) && (modelDataObject.State != null) && modelDataObject.State.ResumedFromLegacy)
								modelDataObject.State.DetermineStateFromLegacy(context);

							// Fix legacy min-max state caching; versions < 15 used to have IsUpToDate = false
							ResponseSurfaceModelDataObject resModel = modelDataObject as ResponseSurfaceModelDataObject;
							// The min-max flag is copied only for response surfaces saved at
							// internal version below 3 whose search data was marked up to date.
							if ((resModel != null) && (resModel.PersistedVersion < 3) && resModel.MinMaxSearchDataAreUpToDate)
							{
								// The query runs before the write lock is taken.
								DataReference minMaxRef = (DataReference) GetMinMaxSearchQuery.InvokeAndWait(context, metaModelReference);
								if (minMaxRef != null)
								{
									using (LockForWrites(context))
									{
										MinMaxSearchDataObject minMaxSearchDataObject = context.Project.TryBind<MinMaxSearchDataObject>(minMaxRef);
										if (minMaxSearchDataObject != null)
											minMaxSearchDataObject.IsUpToDate = true;
									}
								}
							}
						}
						var version15p1 = new Version(15, 1);
						// Design points move to their dedicated data only for data saved before
						// 15.1.
						if (addinPersistedVersion < version15p1)
						{
							// Transfer the design points (if any) to the new dedicated data
							DesignPointsDataTransferDataObject.CreateIfApplicable(context, modelDataObject, this);
						}

						// While we're there, refresh the DOE Model's state information. Previously, the model would
						// initialize its state only after having loaded for the first time. This is now happening earlier
						// for lighter loading, which means the model's state is not up to date when it's initialized.						
						if (modelDataObject.TypeString == DOEModelDataObject.DataModelObjectCategory)
							modelDataObject.RefreshState_OnInsert();
					}

					using (LockForWrites(context))
					{
						// Apply timestamps where needed
						long nextTimeStamp = 1;
						foreach (OptimizationCriterionDataObject criterionDataObject in GetDataObjectsByType<OptimizationCriterionDataObject>())
						{
							// Fix old files where the creation timestamp would be wrong:
							// Criteria of type RangeMinimize(The criterion in DS) and SeekTarget(The constraint in DS)
							// were not given their creation timestamp up until a bugfix in 14.5
							if ((criterionDataObject.CreationTimeStamp == 0) && (criterionDataObject.ObjectiveType != DXAPIOptim.enumGoalType.RangeMinimize)
								&& (criterionDataObject.ConstraintType != DXAPIOptim.enumConstraintType.SeekTarget))
							{
								criterionDataObject.CreationTimeStamp = nextTimeStamp++;
							}

							// Key properties Name & Description for Criteria DataObjects are initialized at Constructor
							// but re-initialized at persisted data upgrade method for backward migration.
							criterionDataObject.GenerateNameAndDescription();
						}
					}

					using (LockForWrites(context))
					{
						// parameter base properties ActiveLevel 
						if (!modelDataObject.HasParent)
						{
							foreach (InputParameterDataObject ip in GetDataObjectsByType<InputParameterDataObject>())
							{
								ip.MigrateConstantValueForDisabledDiscreteOrManufacturableParameter(context);
							}
						}
					}
				}
				
			}

				// Migrate parameters that has incorrect member BaseLineValue
				// (this migration is applied for the projects which were created with DXS version earlier than 18.1 
				//  or with DXS 17.2 because BaselineValue in DXS 17.2 is calculated by an incorrect algorithm 
				// at MultiValueParameterItem for nondiscrete parameters). 
				// ps: starting at 18.1, DXS doesn't set value on DXParameter / DXMultiZonalParameters createion any more.
				if (addinPersistedVersion < new Version(18, 1))
				{
					using (LockForWrites(context))
					{
						if (!modelDataObject.HasParent)
						{
							foreach (InputParameterDataObject ip in GetDataObjectsByType<InputParameterDataObject>())
							{
								ip.MigrateConstantValueForDisabledDiscreteOrManufacturableParameter(context);
							}
						}
					}
				}

			if (addinPersistedVersion < new Version(16, 2))
			{
				OptimizationModelDataObject optimizationModelDataObject = modelDataObject as OptimizationModelDataObject;
				if (optimizationModelDataObject != null)
				{
					// Reset optimization tasks to ensure that we are not in a refresh required state
					// for 14.5 archives
					// For more details refer to Bug#168672
					optimizationModelDataObject.RefreshState_OnInsert();

					// Fix legacy num permutations computation
					if (optimizationModelDataObject.Method != null)
					{
						IOptimizationMethodFeature optimizationMethod = context.Project.TryBind<IOptimizationMethodFeature>(optimizationModelDataObject.Method);

						if (optimizationMethod != null)
						{
							using (LockForWrites(context))
							{
								optimizationMethod.RefreshNumberOfPermutations(context);
								optimizationMethod.Refresh(false);
							}
						}
					}
				}

				DOEModelDataObject doeModelDataObject = modelDataObject as DOEModelDataObject;
				// Internal version below 6 gets its cannot-run reason taken from the stored
				// inconsistency setting.
				if ((doeModelDataObject != null) && (doeModelDataObject.PersistedVersion < 6))
				{
					bool inconsistentAttributes;
					// The setting read takes Addin.Locker.
					lock (Addin.Locker)
					{
						inconsistentAttributes = (bool) doeModelDataObject.AdaptedObject.get_Setting("ID_InconsistentDistributionAttributes");
					}

					doeModelDataObject.State.CheckCannotRunReasons(
						CannotRunReasons.DOE_InconsistentDistributionAttributes, inconsistentAttributes);
				}

				ResponseSurfaceModelDataObject responseSurfaceDataObject = modelDataObject as ResponseSurfaceModelDataObject;
				// Response surfaces saved below internal version 5 get their log file set up
				// again.
				if ((responseSurfaceDataObject != null) && (responseSurfaceDataObject.PersistedVersion < 5))
				{
					responseSurfaceDataObject.InitLogFile(context, true);
				}

				// PostMigrate runs last, after all per-type fixes.
				modelDataObject.AdaptedObject.PostMigrate();
			}
		}

		/// <summary>Finds and returns all optimization criteria.</summary>
		/// <param name="aliveOnly">If <c>true</c> only alive optimization criteria are returned; otherwise, all optimization criteria are returned.</param>
		/// <returns>The list of references of optimization criteria.</returns>
		public DataReferenceSet GetAliveOptimizationCriteria(bool aliveOnly)
		{
			DataReferenceSet references;
			using (this.LockForReads())
			{
				ReadOnlyCollection<OptimizationCriterionDataObject> dataObjects = GetDataObjectsByType<OptimizationCriterionDataObject>();
				if (aliveOnly)
				{
					// Only defined criteria are kept, sorted by creation timestamp so the oldest
					// comes first; untimestamped (0) criteria come first.
					List<OptimizationCriterionDataObject> aliveDataObjects = new List<OptimizationCriterionDataObject>(dataObjects.Where(goal => goal.IsDefined));
					aliveDataObjects.Sort((g1, g2) => g1.CreationTimeStamp.CompareTo(g2.CreationTimeStamp));
					references = new DataReferenceSet(aliveDataObjects.Select(obj => obj.GetDataReference()));
				}
				else
				{
					references = new DataReferenceSet(dataObjects.Select(obj => obj.GetDataReference()));
				}
			}
			return references;
		}

		/// <summary>Records an entity that could not be loaded.</summary>
		/// <param name="entity">The reference that failed to load</param>
		public void RecordEntityFailingToLoad(DataReference entity)
		{
			// Fills the list Load created; an entity recorded outside Load either throws if Load
			// never ran or goes to the list of the last load.
			_entitiesFailingToLoad.Add(entity);
		}

		internal void ResetParameterInfo()
		{
			if (_inputParameters != null)
			{
				_inputParameters.Clear();
				_inputParameters = null;
			}

			if (_outputParameters != null)
			{
				_outputParameters.Clear();
				_outputParameters = null;
			}

			// Clearing the system caches makes the next Get...FilteredSystems call rebuild
			// groupings and labels.
			_infoSystems.Clear();
			_inputSystems.Clear();
			_outputSystems.Clear();
			// A fresh helper starts uninitialized, so the next lookup rebuilds it.
			_paramFromID = new ParameterEntityFromIDHelper();
		}

		internal List<DataReference> InputsFromContainerNoLock(IQueryContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "InputsFromContainerNoLock"))
			{
				// A cached list, even empty, is reused; only null triggers a lookup.
				if (_inputParameters != null)
					return _inputParameters;

				DataReference mmReference = Addin.GetMetaModelFromContainerNoLock(context, this.ContainerReference);
				// With no metamodel, null is returned and nothing is cached, so the next call
				// tries again.
				if (mmReference == null)
					return null;
				_inputParameters = Addin.ParametersFromContainerNoLock(context, mmReference, "InputParameter");
				return _inputParameters;
			}
		}

		internal List<DataReference> OutputsFromContainerNoLock(IQueryContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "OutputsFromContainerNoLock"))
			{
				if (_outputParameters != null)
					return _outputParameters;

				DataReference mmReference = Addin.GetMetaModelFromContainerNoLock(context, this.ContainerReference);
				if (mmReference == null)
					return null;
				_outputParameters = Addin.ParametersFromContainerNoLock(context, mmReference, "OutputParameter");
				return _outputParameters;
			}
		}

		/// <summary>
		/// Updates the units.
		/// </summary>
		/// <param name="context">The context.</param>
		internal void UpdateUnits(IFullContext context)
		{
			using (context.ContainerReadLock(this.ContainerReference))
			{
				// Cycle Inputs
				foreach (DataReference dataReference in context.Project.GetDataReferencesByType(ContainerReference, "InputParameter"))
				{
					String curUnit = (String)context.Project.GetProperty(dataReference, "Units");
					InputParameterDataObject input = context.Project.Bind<InputParameterDataObject>(dataReference);
					// Only inputs have their values updated; the unit reads for all three types
					// are not used further.
					input.UpdateValues(); 
				}

				// Cycle Outputs
				foreach (DataReference dataReference in context.Project.GetDataReferencesByType(ContainerReference, "OutputParameter"))
				{
					String curUnit = (String)context.Project.GetProperty(dataReference, "Units");
				}

				// Cycle Optimization criteria
				foreach (DataReference dataReference in context.Project.GetDataReferencesByType(ContainerReference, "OptimizationCriterion"))
				{
					String curUnit = (String)context.Project.GetProperty(dataReference, "Units");
				}

			}

			// See if we have a DOE or ResponseSurface etc associated with this container and call UpdateUnits for these as well (these contain sample data)
			DataReference mmReference = Addin.GetMetaModelFromContainer(context, ContainerReference);
			if (mmReference == null)
				return;

			// Gain access to the Model Data Object
			ModelDataObject modelData = context.Project.TryBind<ModelDataObject>(mmReference);
			if (modelData == null)
				return;

			// Call model data object
			modelData.UpdateUnits(context);
		}

		/// <summary>
		/// Refresh the properties such as Lower bound, Upper bound...
		/// </summary>
		/// <param name="context">The context.</param>
		internal void RefreshParametersPropertyValues(IFullContext context)
		{
			using (new HierarchicalProfileEntry(context.ProfileId, "RefreshParametersPropertyValues"))
			using (LockForReads(context))
			{
				// The NoLock helpers run inside the read lock taken just above.
				foreach (DataReference paramRef in InputsFromContainerNoLock(context))
				{
					DXParameterDataObject paramDataObject = context.Project.Bind<DXParameterDataObject>(paramRef);
					paramDataObject.TriggerRefreshPropertyValues();
				}

				foreach (DataReference paramRef in OutputsFromContainerNoLock(context))
				{
					DXParameterDataObject paramDataObject = context.Project.Bind<DXParameterDataObject>(paramRef);
					paramDataObject.TriggerRefreshPropertyValues();
				}
			}
		}

		internal static Dictionary<object, List<DataReference>> GetFilteredSystems(IQueryContext context, List<DataReference> parameters)
		{
			var result = new Dictionary<object, List<DataReference>>();

			if (parameters == null || parameters.Count == 0)
				return result;

			foreach (DataReference input in parameters)
			{
				// Each parameter lands in exactly one place: under every system id its components
				// belong to, or keyed by its own reference when no system is found.
				var param = context.Project.Bind<ParameterManager.IParameterItf>(input);
				try
				{
					DataReference paramRef = Addin.GetProjectParameterFromIParameterItf(context, param);

					if (paramRef != null)
					{
						ParameterizedEntityPropertiesCollection collection = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, paramRef);

						if (collection.Count > 0)
						{
							foreach (DataReference componentRef in collection.Keys)
							{
								// One parameter can map to components in several containers, so it
								// can appear under several system ids but only once per system.
								DataContainerReference containerRef = componentRef.Container;

								DataReference properties = GetMasterComponentForContainerQuery.InvokeAndWait(context, containerRef);
								if (properties != null)
								{
									DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(context, properties);

                                    // System keys are persistent ids as strings, which makes them
                                    // comparable to what Save writes and Load restores.
                                    string id = context.Project.GetPersistentId(systemRef).ToString();
									if (!result.ContainsKey(id))
									{
                                        result.Add(id, new List<DataReference>());
									}
										
                                    if (!result[id].Contains(input))
                                    {
                                        result[id].Add(input);
                                    }
										
								}
							}
						}
						else
						{
                            if (!result.ContainsKey(input))
                                result.Add(input, new List<DataReference>());
						}
					}
					else
					{
                        if (!result.ContainsKey(input))
                            result.Add(input, new List<DataReference>());
					}
				}
				catch
				{
                    if (!result.ContainsKey(input))
                        result.Add(input, new List<DataReference>());
				}
			}
			return result;
		}

		internal Dictionary<object, List<DataReference>> GetFilteredSystemsWithEnabled(IQueryContext context, Dictionary<object, List<DataReference>> systems)
		{
			var result = new Dictionary<object, List<DataReference>>();

			if (systems == null || systems.Count == 0)
				return result;
            using (context.ContainerReadLock(this.ContainerReference))
            {
			foreach (KeyValuePair<object, List<DataReference>> conn in systems)
			{
                // A system is kept whole, with a copy of its full list, as soon as one of its
                // parameters is enabled; disabled members stay in the copy.
                if (conn.Key is string)
                {
				foreach (DataReference input in conn.Value)
				{
					bool enabled = (bool) context.Project.GetProperty(input, "Enabled");
					if (enabled)
					{
							result.Add(conn.Key, new List<DataReference>(conn.Value));
						break;
					}
				}
			}
                else if (conn.Key is DataReference)
                {
                    DataReference input = conn.Key as DataReference;
                    // Ungrouped keys are kept only for enabled input parameters; output references
                    // are always dropped here.
                    if (input.Type == "InputParameter")
                    {
                        bool enabled = (bool)context.Project.GetProperty(input, "Enabled");
                        if (enabled)
                        {
                            result.Add(input, new List<DataReference>());
                        }
                    }
                }
			}
            }
			return result;
		}

        private void UpdateSystemInfo(IQueryContext context, Dictionary<object, List<DataReference>> systems)
        {
            DataContainerReference schematicContainerRef = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            foreach (KeyValuePair<object, List<DataReference>> conn in systems)
            {
                // Only system-keyed entries get labels; ungrouped parameters have none.
                if (conn.Key is string)
                {
                    string systemId = conn.Key as string;
                    if (!_infoSystems.ContainsKey(systemId))
                    {
                        DataReference systemRef = context.Project.GetPersistedDataReference(new PersistentDataId(systemId));

                        if (systemRef != null)
                        {
                            string image = null;
                            try
                            {
                                using (context.ContainerReadLock(schematicContainerRef))
                                {
                                    // A system that is not visible gets no template image and ends
                                    // up as "Unknown".
                                    if ((bool)context.Project.GetProperty(systemRef, "SystemVisible"))
                                    {
                                        DataReference template = context.Project.GetProperty(systemRef, "CreatedFromTemplate") as DataReference;

                                        image = context.Project.GetProperty(template, "ImageName") as string;

										// A visible system whose template has no image name uses
										// "customSystem".
										if (image == null)
											image = "customSystem";
									}
                                }
                            }
                            catch
                            {
                                //silence any exceptions
                            }

                            string text;
                            using (context.ContainerReadLock(systemRef.Container))
                            {
                                text = (string) context.Project.GetProperty(systemRef, "DisplayText");
                            }

							if (image == null)
								image = "Unknown";

                            Pair<string, string> infoPair = new Pair<string, string>(text, image);
                            _infoSystems.Add(systemId, infoPair);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Called when an event is received
		/// </summary>
		/// <param name="eventInfo">The event.</param>
		public void Receive(IEvent eventInfo)
		{
			StandardDataEvent dataEvent = eventInfo as StandardDataEvent;
			if (dataEvent == null)
				return;

			IFullContext context = (IFullContext)dataEvent.GetData("CommandContext");
			if (context == null)
				return;

			if (dataEvent.Name == "EntityModified")
			{
				DataReference entity = (DataReference)dataEvent.GetData("Entity");

				if (entity == null)
					return;
								
				if (entity.Type == "InputParameter")
				{
					// A change was made to an input parameter (such as a namechange), issue update of model that owns this input parameter
					DataReference model = Addin.GetMetaModelFromContainer(context, entity.Container);
					ModelDataObject modelDataObj = context.Project.TryBind<ModelDataObject>(model);
					// Any input parameter change without a model behind it is treated as an error.
					if (modelDataObj == null)
						throw new InvalidOperationException("Model entity not found");

					InputParameterDataObject paramObj = context.Project.TryBind<InputParameterDataObject>(entity);
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

					modelDataObj.Refresh(context, new InputParameterPropertiesDataChange(paramObj, properties));
					context.EventManager.PublishAndWait(new DXModelUpdatedEvent(model, "ModelContainer.Receive(InputParam change)"));

					return;
				}

				if (entity.Type == "DOEModel")
				{
					// Changes were made to a DOE Model
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

					DOEModelDataObject modelDataObj;
					using (context.ContainerReadLock(entity.Container))
					{
						modelDataObj = context.Project.TryBind<DOEModelDataObject>(entity);
					}
					if (modelDataObj != null)
					{
						// Only a change to DOE type or method name changes the DOE; other property
						// changes stop here.
						if (properties.Contains("DOEType") || properties.Contains("MethodName"))
						{
							modelDataObj.ChangeDOEType(context);
						}

						return;
					}
				}

				if (entity.Type == "ResponseSurfaceModel")
				{
					// Changes were made to a Response Surface Model
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

					ResponseSurfaceModelDataObject modelDataObj;
					using (context.ContainerReadLock(entity.Container))
					{
						modelDataObj = context.Project.TryBind<ResponseSurfaceModelDataObject>(entity);
					}
					if (modelDataObj != null)
					{
						if (properties.Contains("FittingType") || properties.Contains("RefinementType"))
						{
							using (context.ContainerWriteLock(entity.Container))
							{
								// Refinement should always be automatic if fitting type is kriging.
								// This may have been unset by the user at some point, so we're taking care of it here.
								Utils.enumFittingType selectedFittingType = (Utils.enumFittingType)context.Project.GetProperty(entity, "FittingType");
								ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType currentRefinementType =
									(ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)context.Project.GetProperty(entity, "RefinementType");
								// Kriging forces automatic refinement; every other fitting type
								// except polyhedral forces manual refinement; polyhedral keeps
								// whatever is set.
								if (selectedFittingType == Utils.enumFittingType.cKrigingAccuracyOnly)
								{
									if (currentRefinementType != ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
										context.Project.SetProperty(entity, "RefinementType",
											ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_AUTO);
								}
								else if ((selectedFittingType != Utils.enumFittingType.cPolyhedralProfileOnly)
									&& (currentRefinementType != ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL))
								{
									context.Project.SetProperty(entity, "RefinementType",
										ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL);
								}
							}

							// Changing fitting or refinement marks the design point table out of
							// date before the tables are set up again.
							EvaluationContainer evaluationContainer = Addin.GetEvaluationContainerObject(context, entity);
							TypeNamePair typeNamePair = new TypeNamePair("ParametricTable", "DesignPoints");
							DataObject dataObject;
							if (evaluationContainer.TryGetDataObject(typeNamePair, out dataObject))
							{
								using (evaluationContainer.LockForWrites(context))
								{
									dataObject.SetProperty("IsUpToDate", false);
								}
							}

							modelDataObj.SetupTables(context);

							context.EventManager.PublishAndWait(new DXModelUpdatedEvent(entity, "ResponseSurfaceModelChanged"));
						}

						return;
					}
				}

				if (entity.Type == "OptimizationModel")
				{
					// Changes were made to a Optimization Model
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

					OptimizationModelDataObject modelDataObj;
					using (context.ContainerReadLock(entity.Container))
					{
						modelDataObj = context.Project.TryBind<OptimizationModelDataObject>(entity);
					}
					if (modelDataObj != null)
					{
						if (properties.Contains("ConstrHandlingType"))
						{
							modelDataObj.UpdateConstraintHandlingGoals(context);
						}

						if (properties.Contains("MethodName") || properties.Contains("OptimizationMethod"))
						{
							context.EventManager.PublishAndWait(new DXModelUpdatedEvent(entity, "OptimizationModelChanged"));
						}
					}
				}

				if (entity.Type == "OptimizationCriterion")
				{
					// Changes were made to an optimization goal
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;

					DataReference metaModel = Addin.GetMetaModelFromContainer(context, entity.Container);
					ModelDataObject modelDataObj = context.Project.TryBind<ModelDataObject>(metaModel);

					OptimizationCriterionDataObject oGoalObj = context.Project.TryBind<OptimizationCriterionDataObject>(entity);
					IDXGoal goal = context.Project.Bind<IDXGoal>(entity);

					if (properties.Contains("UpperBound") || properties.Contains("LowerBound")
						|| properties.Contains("AllowedValues"))
					{
						// Bounds sync to the input parameter only when the model has no parent; a
						// child model only fills in the grid interval.
						if (modelDataObj.Parent == null)
						{
							// If the current model does not have a parent, we (potentially) need to keep the input parameter in synch with this criterion
							DataReference paramReference = GetParameterDataReference(context, goal.Parameter.ID);

							InputParameterDataObject paramDataObject = context.Project.TryBind<InputParameterDataObject>(paramReference);

							if (paramDataObject != null && paramDataObject.IsEditable)
							{
								if (properties.Contains("UpperBound"))
								{
									object upperValue;
									using (context.ContainerReadLock(entity.Container))
									{
										upperValue = context.Project.GetProperty(entity, "UpperBound"); 
									}
									// Discrete parameters keep their own bounds; only continuous
									// ones take bounds from the criterion.
									if (paramDataObject.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
									{
										using (context.ContainerWriteLock(entity.Container))
										{
											context.Project.SetProperty(paramReference, "UpperBound", upperValue);
										}
									}
								}
								else if (properties.Contains("LowerBound"))
								{
									object lowerValue;
									using (context.ContainerReadLock(entity.Container))
									{
										lowerValue = context.Project.GetProperty(entity, "LowerBound");
									}
									if (paramDataObject.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
									{
										using (context.ContainerWriteLock(entity.Container))
										{
											context.Project.SetProperty(paramReference, "LowerBound", lowerValue);
										}
									}
								}
								else if (paramDataObject.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
								{
									bool lastUseManufacturableValues;
									DXAPIOptim.enumAllowedContinuousValues currentAllowedValues;
									using (context.ContainerReadLock(entity.Container))
									{
										lastUseManufacturableValues = (bool)context.Project.GetProperty(paramReference, "UseManufacturableValues");
										currentAllowedValues = (DXAPIOptim.enumAllowedContinuousValues)context.Project.GetProperty(entity, "AllowedValues");
									}

									// The parameter's manufacturable flag is written only when it
									// differs from what AllowedValues implies, which avoids a
									// redundant change event.
									if (lastUseManufacturableValues != (currentAllowedValues == DXAPIOptim.enumAllowedContinuousValues.ManufacturableContinuousValues))
									{
										using (context.ContainerWriteLock(entity.Container))
										{
											if (currentAllowedValues == DXAPIOptim.enumAllowedContinuousValues.ManufacturableContinuousValues)
											{
												context.Project.SetProperty(paramReference, "UseManufacturableValues", true);
											}
											else
											{
												context.Project.SetProperty(paramReference, "UseManufacturableValues", false);
											}
										}
									}

									// Choosing grid values makes sure a grid interval exists.
									if (currentAllowedValues == DXAPIOptim.enumAllowedContinuousValues.ValuesOnGrid)
										InitGridInterval(context, entity);
								}
							}
						}
						else
						{
							if (properties.Contains("AllowedValues"))
							{
								DXAPIOptim.enumAllowedContinuousValues currentAllowedValues;
								using (context.ContainerReadLock(entity.Container))
								{
									currentAllowedValues = (DXAPIOptim.enumAllowedContinuousValues)context.Project.GetProperty(entity, "AllowedValues");
								}

								if (currentAllowedValues == DXAPIOptim.enumAllowedContinuousValues.ValuesOnGrid)
									InitGridInterval(context, entity);
							}
						}
					}

					if (properties.Contains("Objective") || properties.Contains("ObjectiveType") || properties.Contains("ConstraintType"))
					{
						oGoalObj.TriggerRefreshPropertyValues();
						// This test holds for every criterion except one that is both
						// RangeMinimize and SeekTarget.
						if ((oGoalObj.ObjectiveType != DXAPIOptim.enumGoalType.RangeMinimize)
							|| (oGoalObj.ConstraintType != DXAPIOptim.enumConstraintType.SeekTarget))
						{
							if (oGoalObj.CreationTimeStamp == 0) // Criterion is new, give it a timestamp
							{
								DataReference pContext = Addin.GetSourceEntity(context, entity.Container, "ParametricContext");
								IDXContext dxContext = context.Project.TryBind<IDXContext>(pContext);
								if (dxContext != null)
								{
									long newTimeStamp = dxContext.NextTimeStamp();
									oGoalObj.CreationTimeStamp = newTimeStamp;
								}
							}
						}
					}

					if (properties.Contains("ConstraintType") || properties.Contains("ConstraintFirstValue") || properties.Contains("ConstraintSecondValue"))
					{
						// Update number of permutation in Optimization Method when a goal change
						DataReference metaModelRef = Addin.GetMetaModelFromContainer(context, entity.Container);
						OptimizationModelDataObject oModelObj;
						using (context.ContainerReadLock(entity.Container))
						{
							oModelObj = context.Project.TryBind<OptimizationModelDataObject>(metaModelRef);
						}
						// Assumes the metamodel of a criterion's container is an optimization
						// model; any other type gives null here.
						if (oModelObj.Method != null)
						{
							IOptimizationMethodFeature optimizationMethod = context.Project.TryBind<IOptimizationMethodFeature>(oModelObj.Method);
							if (optimizationMethod != null)
							{
								using (context.ContainerWriteLock(entity.Container))
								{
									optimizationMethod.RefreshNumberOfPermutations(context);
								}
							}
						}
					}
				}			
				else if((entity.Type == "System") && entity.IsAlive)
				{
					ReadOnlyCollection<string> properties = dataEvent.GetData("Properties") as ReadOnlyCollection<string>;
					// Only the cached label for a known system is changed, and only to non-empty
					// text.
					if (properties.Contains("DisplayText"))
					{
                        try
                        {
							using (context.ContainerReadLock(entity.Container))
							{
							string entityID = context.Project.GetPersistentId(entity).ToString();

							// Check if input has a system
							if (_infoSystems.ContainsKey(entityID))
							{
								string text = (string) context.Project.GetProperty(entity, "DisplayText");
								if (!string.IsNullOrEmpty(text))
									_infoSystems[entityID].First = text;
							}
						}
						}
						catch (Exception)
                        {
                            //no-op
                        }
					}
				}
			}
		}

		private static void InitGridInterval(IFullContext context, DataReference entity)
		{
			// This value has to be set
			double lower;
			double upper;
			double? gridInterval;
			using (context.ContainerReadLock(entity.Container))
			{
				lower = (double)context.Project.GetProperty(entity, "LowerBound");
				upper = (double)context.Project.GetProperty(entity, "UpperBound");
				gridInterval = (double?)context.Project.GetProperty(entity, "GridInterval");
			}
			// An existing interval is never overwritten.
			if (!gridInterval.HasValue)
			{
				// The interval is one thousandth of the range rounded to a power of ten: range
				// 0..250 gives 0.25, log10 is about -0.6, which rounds to -1, so the interval is
				// 0.1.
				double gi = (upper - lower) / 1000.0;
				int igi = (int)Math.Round(Math.Log10(gi), 0);
				gi = Math.Pow(10, igi);
				using (context.ContainerWriteLock(entity.Container))
				{
					context.Project.SetProperty(entity, "GridInterval", gi);
				}
			}

		}

    
		/// <summary>
		/// Makes a distinction between extemely relevant events and PSE-related events that have been filtered for undesirable results.
		/// </summary>
		/// <param name="eventInfo">The event.</param>
		/// <returns></returns>
		public bool IsMatch(IEvent eventInfo)
		{
			bool result = false;

			StandardDataEvent dataEvent = eventInfo as StandardDataEvent;

			if (dataEvent != null && dataEvent.Name == "EntityModified")
			{
				DataReference entity = dataEvent.GetData("Entity") as DataReference;

				if (entity != null)
				{
					// Model, parameter and criterion events count only for this container;
					// "System" events count from any container since system labels are shared.
					result = (((entity.Container == this.ContainerReference) && (
							(entity.Type == "InputParameter")
							|| (entity.Type == "DOEModel")
							|| (entity.Type == "ResponseSurfaceModel")
							|| (entity.Type == "OptimizationModel")
                            || (entity.Type == "OptimizationCriterion")))
                            || (entity.Type == "System"));
				}
			}

			return result;
		}
	}
}
