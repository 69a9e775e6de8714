/*
 * Holds the persisted setup inputs for a setup container and hands data to downstream consumers
 * through a key handshake. A consumer first calls AcquireSolutionConnection, which registers a new
 * Guid under a data type in DataConnections. It then calls RetrieveData with that key, which
 * checks the key and uses PopulateProviders to look for or create a ForteAddinResultsProvider. For
 * that provider type, RetrieveData also registers the Nominal.ftind setup file and stores it as
 * the provider's DataFile. ReleaseSolutionConnection removes the key, so later retrievals with it
 * fail, and GetCurrentMSHFileName separately finds the mesh transfer file path.
 */
namespace Melmedex.ForteAddin.Data
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.FileManagement;
	using Melmedex.Core.FileManagement.Commands;
	using Melmedex.ForteAddin.Commands;
	using Melmedex.ProjectSchematic.Queries;

	/// <summary>
	/// Entity for Forte input data
	/// </summary>
	[DataEntity(EntityName, Exposure = ExposureLevel.Simple)]
	public class ForteSetupData : DataObject
	{
		#region Constructors and methods

		/// <summary>
		/// ProjectReplaceEventObserver looks up this entity name in each setup container to decide
		/// whether to call Addin.exitForte.
		/// </summary>
		public const string EntityName = "ForteSetupData";
		[Spec(Label = "Process id", Group = "Inputs", Usage = SpecUsage.Input, Default = 0, IsPersistent = true, Exposure = ExposureLevel.Advanced)]
		public int ProcessId;
		[Spec(Label = "Port id", Group = "Inputs", Usage = SpecUsage.Input, Default = 0, IsPersistent = true, Exposure = ExposureLevel.Advanced)]
		public int Portid;
		[Spec(Label = "Is Saved", Group = "Inputs", Usage = SpecUsage.Input, Default = 0, IsPersistent = true, Exposure = ExposureLevel.Advanced)]
		public bool IsSavedProject;
		[Spec(Label = "Run Simulation MPI args", Group = "Forte Update", Usage = SpecUsage.Input, Default = "4", IsPersistent = true, Exposure = ExposureLevel.Simple)]
		public string ForteMPIargs;
		[Spec(Label = "Mesh Last Modified Time", Group = "Inputs", Usage = SpecUsage.Input, Default = "", IsPersistent = true, Exposure = ExposureLevel.Advanced)]
		public string MeshLastModifiedTime;
		[Spec(Label = "Forte version", Group = "Inputs", Usage = SpecUsage.Input, Default = "40141", IsPersistent = true, Exposure = ExposureLevel.Advanced)]
		public string ForteVersionNumber;
		private DataReference _dataFile;
		#region spec properties
		
		[Spec(Usage = SpecUsage.Input, Exposure = ExposureLevel.Advanced)]
		public DataReference DataFile
		{
			get
			{
				return this._dataFile;
			}

			set
			{
				this._dataFile = value;
			}
		}

		/// <summary>
		/// Maps a data type name to the keys issued for it. A key works in RetrieveData only while
		/// it is in the list for the type it was acquired with.
		/// </summary>
		private Dictionary<string, List<Guid>> _dataConnections;
		[Spec(Usage = SpecUsage.Input, Exposure = ExposureLevel.Advanced)]
		public Dictionary<string, List<Guid>> DataConnections
		{
			get
			{
				return this._dataConnections;
			}

			set
			{
				this._dataConnections = value;
			}
		}
		#endregion

		/// <summary>
		/// DataFile starts null, and DataConnections starts empty so that a key can be acquired
		/// right away.
		/// </summary>
		public ForteSetupData(string name, DataObjectContainer Container) : base(name, Container)
		{
			this._dataConnections = new Dictionary<string, List<Guid>>();
			
		}
		// Get current mesh source file name
		internal static void GetCurrentMSHFileName(DataContainerReference ICESetupDataContainer, ref string oCurrentMSHFileName, Melmedex.Core.Commands.IProtectedContext context = null)
		{
			// With no context passed, the current command context is used. On this and every other
			// early return the ref argument keeps its incoming value.
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}
			DataReference systemReferenceFromContainerReference = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainer);
			GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "ICE");
			DataContainerReference containerReference = null;
			if (systemReferenceFromContainerReference == null)
			{
				return;
			}
			// Looks up the Mesh component container of the same system. If it is null, the meshing
			// command is skipped, output stays empty and the method returns below.
			containerReference = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "Mesh");
			Output<DataReference> output = new Output<DataReference>();
			ArgumentDictionary argumentDictionary = new ArgumentDictionary();
			argumentDictionary.Add("Container", containerReference);
			argumentDictionary.Add("DataEntity", output);
			if (containerReference != null)
			{
				// The meshing command fills output with the mesh data entity; Wait blocks until it
				// has finished.
				context.InvokeAsync("Meshing.GetMechanicalMeshFile", argumentDictionary).Wait();
			}
			DataReference dataReference = output.Get();
			if (dataReference == null)
			{
				return;
			}
			// The mesh entity's TransferFile property references a file entity, and that entity's
			// Location becomes the returned path.
			DataReference dataReference2 = (DataReference)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, dataReference, "TransferFile");
			if (dataReference2 == null)
			{
				return;
			}
			oCurrentMSHFileName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, dataReference2, "Location");
		}
		/// <summary>
		/// Makes sure a results provider exists in this container.
		/// </summary>
		/// <param name="context"></param>
		public void PopulateProviders(IProtectedContext context)
		{
			ForteAddinResultsProvider sd = null;
			// Only the first results provider in the container is taken, if there is one.
			foreach (DataObject dataObject in this.Container.GetDataObjectsByType(ForteAddinResultsProvider.EntityName))
			{
				sd = (ForteAddinResultsProvider)dataObject;
				break;
			}
			{

				IFullContext fullContext = null;

				// Write access is checked even when a provider already exists, so any call with a
				// context lacking write permission throws.
				if (context.AllowDataWrite)
				{
					fullContext = (IProtectedContext)context as IFullContext;
				}
				else
				{
					throw new InvalidOperationException("PopulateProviders passed a context without write permissions.");
				}
				// A provider is built only when none was found and the context is a full context.
				// It is constructed under the container write lock with the name "SetupData",
				// which ProviderDataObject.adjustName turns into "SetupDataProvider" because the
				// name contains no "Source".
				if (sd == null && fullContext != null)
				{
					using (fullContext.ContainerWriteLock(Container.ContainerReference))
					{
						sd = new ForteAddinResultsProvider("SetupData", this.Container);
					}
				}



			}
		}
		#region Transfer data to Consumer
		/// <summary>
		/// Each call issues a fresh Guid and creates the type's list on first use. Several
		/// consumers can therefore hold keys for the same type at once.
		/// </summary>
		public Guid AcquireSolutionConnection(IWriteLockContainer context, string dataType)
		{
			Guid newKey = Guid.NewGuid();

			using (context.ContainerWriteLock(this.Container.ContainerReference))
			{
				if (!DataConnections.ContainsKey(dataType))
				{
					DataConnections[dataType] = new List<Guid>();
				}
				DataConnections[dataType].Add(newKey);
			}

			return newKey;
		}

		/// <summary>
		/// Release a connection to our database: remove key from master list, will not
		/// be able to retrieve data after this is called
		/// </summary>
		/// <param name="connectionKey">Key associated with the connection</param>
		/// <param name="dataType">String identifier for data type to check</param>
		public void ReleaseSolutionConnection(IWriteLockContainer context, Guid connectionKey, string dataType)
		{
			// An unknown type or key is ignored, so releasing the same key twice has no further
			// effect.
			using (context.ContainerWriteLock(this.Container.ContainerReference))
			{
				if (DataConnections.ContainsKey(dataType) && DataConnections[dataType].Contains(connectionKey))
				{
					DataConnections[dataType].Remove(connectionKey);
				}
			}
		}

		public DataReference RetrieveData(IFullContext context, Guid connectionKey, string dataType)
		{
			Dictionary<string, List<Guid>> connections = null;
			using (context.ContainerReadLock(this.Container.ContainerReference))
			{
				connections = this.DataConnections;
			}
			// An unknown type, or a key that was never acquired or was already released for this
			// type, throws before any provider is created or any file is registered.
			if (!connections.ContainsKey(dataType))
			{
				throw new InvalidOperationException("Data Transfer: Attempt to retrieve data failed, data type not supported" + dataType);
			}
			if (!connections[dataType].Contains(connectionKey))
			{
				throw new InvalidOperationException("Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey.ToString());
			}

			PopulateProviders(context);

			DataObject dataObject = null;
			// Takes the first data object of the requested type in this container. For the results
			// provider type, this is the one PopulateProviders looks for or creates.
			foreach (DataObject dataObject2 in this.Container.GetDataObjectsByType(dataType))
			{
				dataObject = dataObject2;
				break;
			}
			using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
				// Only the results provider type gets a file. The Nominal.ftind path under the
				// setup directory is registered as a project file and set as the provider's
				// DataFile; objects of other types are returned as found.
				if (dataType == ForteAddinResultsProvider.EntityName)
                    {
					#region set data file path to pass to the downstream module
					string dataFilePath;
					dataFilePath = Addin.GetForteSetupDirPath("ForteProject.analysis\\Nominal\\Nominal.ftind", context, dataObject.Container.ContainerReference);
					DataReference newDataFile = RegisterFileCommand.InvokeAndWait(context, dataFilePath);
					context.Project.SetProperty(dataObject.GetDataReference(), "DataFile", newDataFile);
                    #endregion
				
                        }
                    }

			return dataObject.GetDataReference();
			}
		#endregion
	}
	#endregion
}
