/*
 * Keeps one data connection per entity type and upstream container for a FE system. It gets each
 * connection key from the upstream entity and releases the key again on removal. Connections sit
 * in a two-level dictionary, entity type then container, and m_ConnectionsCount holds their
 * running total. ConnectionsChanged is raised after every add and after any removal that changes
 * that total. A refresh takes three steps: StartProcessingSources clears every Processed flag,
 * AddConnection or MarkConnectionAsProcessed re-marks each source still present, and
 * RemoveObsoleteConnections releases the rest. The map is saved as nested string dictionaries and
 * rebuilt on load, with renames applied to data written by older versions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Utilities.Collections;

namespace Melmedex.FEModeler.Core.DataModel
{
	[DataEntity(DataEntityInternal.UpstreamConnectionsObject,
	            Usage = SpecUsage.Configurational,
	            Exposure = ExposureLevel.Deep)]
	public class UpstreamConnectionsObject : DataObject, IFEMDataObject
	{
		/// <summary>
		/// Subscribers receive the new total number of connections through the event arguments.
		/// </summary>
		public delegate void ConnectionsChangedEventHandler(object sender, ConnectionsChangedEventArgs args);

		/// <summary>
		/// Total number of connections over all entity types, not the number of entity types.
		/// </summary>
		public int ConnectionsCount
		{
			get
			{
				return m_ConnectionsCount;
			}
		}

		// Top key stands for the entity type, bottom is a DataContainerReference
		private Dictionary<string, Dictionary<DataContainerReference, DataConnection>> m_TypeToConnections;

		/// <summary>
		/// Counts entries across every inner dictionary. AddConnection raises it only for a
		/// container new to that type, each released entry lowers it by one, and loading recounts
		/// it from zero.
		/// </summary>
		private int m_ConnectionsCount;

		public event ConnectionsChangedEventHandler ConnectionsChanged;

		public UpstreamConnectionsObject(string name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
			m_TypeToConnections = new Dictionary<string, Dictionary<DataContainerReference, DataConnection>>();
			m_ConnectionsCount = 0;
		}

		/// <summary>
		/// Asks the upstream entity for a connection key through its AcquireDataConnection method,
		/// stores the connection under entityType and container, and returns that key. A second
		/// call for the same type and container overwrites the stored connection and leaves the
		/// count unchanged. The new connection is marked Processed, so the next
		/// RemoveObsoleteConnections pass keeps it.
		/// </summary>
		public Guid AddConnection(IProtectedContext context, DataContainerReference container, DataReference entity, string entityType, string dataType)
		{
			ArgumentDictionary arguments = new ArgumentDictionary();
			// Output holder that the invoked method fills in; its value is read only after the
			// call has returned.
			var connectionKeyOut = new Melmedex.Core.Commands.Output<Guid>();

			// DataType is passed only when given, so a null or empty dataType sends no DataType
			// argument at all.
			if (string.IsNullOrEmpty(dataType) == false)
			{
				arguments.Add("DataType", dataType);
			}

			arguments.Add("ConnectionKey", connectionKeyOut);

			// Waits for the upstream method to finish, so connectionKeyOut already holds the key
			// when it is read below.
			context.InvokeMethodAndWait(entity, "AcquireDataConnection", arguments);
			DataConnection connection = new DataConnection(entity, dataType, connectionKeyOut.Get());

			// Creates the inner dictionary the first time an entity type is used.
			if (m_TypeToConnections.ContainsKey(entityType) == false)
				m_TypeToConnections.Add(entityType, new Dictionary<DataContainerReference, DataConnection>());
			Dictionary<DataContainerReference, DataConnection> dataConnectionForEntityType = m_TypeToConnections[entityType];
			if (dataConnectionForEntityType.ContainsKey(container) == false)
			{
				dataConnectionForEntityType.Add(container, connection);
				m_ConnectionsCount++;
			}
			else
			{
				dataConnectionForEntityType[container] = connection;
			}

			// Raised even when an existing entry was only replaced, in which case the reported
			// total is unchanged.
			if (ConnectionsChanged != null)
				ConnectionsChanged(this, new ConnectionsChangedEventArgs(m_ConnectionsCount));

			connection.Processed = true;
			return connectionKeyOut.Get();
		}

		/// <summary>
		/// True only when both the entity type and the container have an entry.
		/// </summary>
		public bool ConnectionExists(string type, DataContainerReference container)
		{
			DataConnection foundConnection = FindInternalConnection(type, container);
			if (foundConnection == null)
				return false;
			return true;
		}

		/// <summary>
		/// Keeps an existing connection alive through the next RemoveObsoleteConnections pass.
		/// Throws when the type and container have no entry.
		/// </summary>
		public void MarkConnectionAsProcessed(string type, DataContainerReference container)
		{
			DataConnection foundConnection = FindInternalConnection(type, container);
			if (foundConnection == null)
				throw new Exception("We should have a valid connection for the type (" + type + ") and this container (" + container + ")");
			foundConnection.Processed = true;
		}

		/// <summary>
		/// Releases every stored connection whatever its Processed flag, and discards the list of
		/// released keys.
		/// </summary>
		public void RemoveAllConnections(Melmedex.Core.Commands.IFullContext context)
		{
			RemoveInternalConnections(context, false);
		}

		/// <summary>
		/// With bUseProcessedFlag true, only connections whose Processed flag is false are removed;
		/// otherwise all of them are. Each removed connection is released upstream through
		/// TransferDataHelper, dropped from its inner dictionary and subtracted from the count.
		/// Example: three connections, one unprocessed, flag on: one key is released and returned,
		/// the count goes from 3 to 2, and the event fires once.
		/// </summary>
		IEnumerable<Guid> RemoveInternalConnections(Melmedex.Core.Commands.IFullContext context, bool bUseProcessedFlag)
		{
			List<Guid> removedConnections = new List<Guid>();
			int previousConnectionsCount = m_ConnectionsCount;
			List<string> typesToRemove = new List<string>();
			foreach (var connectionsForEntityType in m_TypeToConnections)
			{
				// Containers are gathered first and removed after the inner loop, because removing
				// from a Dictionary while enumerating it throws.
				List<DataContainerReference> containersToRemove = new List<DataContainerReference>();
				foreach (var connectionForContainer in connectionsForEntityType.Value)
				{
					if (bUseProcessedFlag)
					{
						if (!connectionForContainer.Value.Processed)
							containersToRemove.Add(connectionForContainer.Key);
					}
					else
						containersToRemove.Add(connectionForContainer.Key);
				}
				foreach (var container in containersToRemove)
				{
					DataReference entity = connectionsForEntityType.Value[container].Entity;
					Guid key = connectionsForEntityType.Value[container].Connection;
					removedConnections.Add(key);
					TransferDataHelper.ReleaseDataConnection(context, entity, key);
					connectionsForEntityType.Value.Remove(container);
					m_ConnectionsCount--;
				}

				// Entity types left empty are dropped after the outer loop for the same reason, so
				// no empty inner map is kept.
				if (connectionsForEntityType.Value.Count == 0)
					typesToRemove.Add(connectionsForEntityType.Key);
			}

			foreach (string type in typesToRemove)
				m_TypeToConnections.Remove(type);

			// The event fires only when at least one connection was actually removed.
			if (previousConnectionsCount != m_ConnectionsCount)
				if (ConnectionsChanged != null)
					ConnectionsChanged(this, new ConnectionsChangedEventArgs(m_ConnectionsCount));

			return removedConnections;
		}

		/// <summary>
		/// Releases every connection not marked since the last StartProcessingSources, and returns
		/// the released keys.
		/// </summary>
		public IEnumerable<Guid> RemoveObsoleteConnections(Melmedex.Core.Commands.IFullContext context)
		{
			return RemoveInternalConnections(context, true);
		}

		/// <summary>
		/// Collects the key of every stored connection across all entity types and containers.
		/// </summary>
		public ICollection<Guid> RetrieveAllConnectionKeys(DataContainerReference container)
		{
			List<Guid> connectionKeys = new List<Guid>();
			foreach (Dictionary<DataContainerReference, DataConnection> dataConnectionForEntityType in m_TypeToConnections.Values)
			{
				foreach (DataConnection dataConnectionForContainer in dataConnectionForEntityType.Values)
				{
					connectionKeys.Add(dataConnectionForContainer.Connection);
				}
			}
			return connectionKeys;
		}

		/// <summary>
		/// Looks the connection up by entity type and container, and throws when there is no entry.
		/// Key, entity and data type are copied out of the stored DataConnection.
		/// </summary>
		public void RetrieveConnection(string type, DataContainerReference container, out Guid key, out DataReference dataEntity, out string dataType)
		{
			DataConnection foundConnection = FindInternalConnection(type, container);
			if (foundConnection == null)
				throw new Exception("We should have a valid connection for the type (" + type + ") and this container (" + container + ")");
			key = foundConnection.Connection;
			dataEntity = foundConnection.Entity;
			dataType = foundConnection.Type;
		}

		/// <summary>
		/// Finds the connection by scanning all entries for the key. Throws
		/// InvalidOperationException when no entry carries that key.
		/// </summary>
		public void RetrieveConnectionFromKey(Guid key, out string type, out DataContainerReference container, out DataReference dataEntity, out string dataType)
		{
			DataConnection foundConnection = FindInternalConnectionFromKey(key, out type, out container);
			if (foundConnection == null)
				throw new System.InvalidOperationException("We should have a valid connection for the key (" + key + ")");
			dataEntity = foundConnection.Entity;
			dataType = foundConnection.Type;
		}

		/// <summary>
		/// Clears every Processed flag to start a refresh. Any connection not re-marked before
		/// RemoveObsoleteConnections runs is then released.
		/// </summary>
		public void StartProcessingSources()
		{
			foreach (Dictionary<DataContainerReference, DataConnection> dataConnectionForEntityType in m_TypeToConnections.Values)
			{
				foreach (DataConnection dataConnectionForContainer in dataConnectionForEntityType.Values)
				{
					dataConnectionForContainer.Processed = false;
				}
			}
		}

		#region Data Persistence

		/// <summary>
		/// Writes Version and an m_TypeToConnections map from entity type to entries keyed No0, No1
		/// and so on. Each entry holds, as strings: the container type and name, the entity's
		/// container type and name, the entity string, the data type, the key and the Processed
		/// flag. Connections whose Entity is null are skipped without using an index, so the keys
		/// stay consecutive, which ProcessAugmentedPersistedData relies on.
		/// </summary>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			// Always call the parent first
			base.AugmentPersistedData(dataPairs, context);

			// Add the version.
			dataPairs.Add("Version", CurrentVersion);

			// Save the mapping from entity types to upstream connections.
			Dictionary<string, object> dictTypeToConnections = new Dictionary<string, object>();
			// Added before it is filled; the nested dictionaries are filled through the same
			// reference below.
			dataPairs.Add("m_TypeToConnections", dictTypeToConnections);

			foreach (KeyValuePair<string, Dictionary<DataContainerReference, DataConnection>> entityTypeData in m_TypeToConnections)
			{
				Dictionary<string, object> dictSources = new Dictionary<string, object>();
				dictTypeToConnections[entityTypeData.Key] = dictSources;

				int iIndex = 0;
				foreach (KeyValuePair<DataContainerReference, DataConnection> dataForAContainer in entityTypeData.Value)
				{
					if (dataForAContainer.Value.Entity == null)
						continue;
					Dictionary<string, object> dictConnection = new Dictionary<string, object>();
					dictSources["No" + iIndex.ToString()] = dictConnection;

					// Containers are stored as type and name rather than as references, and are
					// found again by lookup on load.
					string containerType = context.Project.GetContainerType(dataForAContainer.Key);
					dictConnection.Add("KeyDataContainerType", containerType);
					dictConnection.Add("KeyDataContainerName", dataForAContainer.Key.Name);

					containerType = context.Project.GetContainerType(dataForAContainer.Value.Entity.Container);
					dictConnection.Add("ValueEntityContainerType", containerType);
					dictConnection.Add("ValueEntityContainerName", dataForAContainer.Value.Entity.Container.Name);
					dictConnection.Add("ValueEntity", dataForAContainer.Value.Entity.ToString());
					dictConnection.Add("ValueType", dataForAContainer.Value.Type);
					dictConnection.Add("ValueGuid", dataForAContainer.Value.Connection.ToString());
					dictConnection.Add("ValueProcessed", dataForAContainer.Value.Processed.ToString());

					iIndex++;
				}
			}
		}

		/// <summary>
		/// Rebuilds the map from the dictionaries written by AugmentPersistedData and recounts the
		/// connections. Each entry is resolved back to live containers by type and name; if either
		/// container cannot be found, an error message is published and the entry is skipped. An
		/// entry whose entity string matches no data reference is still added, with a null Entity.
		/// </summary>
		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			// Always call the parent first
			base.ProcessAugmentedPersistedData(dataPairs, context);

			// The version for old file.
			int iVersion;
			// Data with no Version key is read as FIRST_VERSION, which is 1.
			if (dataPairs.ContainsKey("Version") == false)
				iVersion = FIRST_VERSION;
			else
				iVersion = (int)dataPairs["Version"];

			// Holds for every stored version from 1 upward.
			if (iVersion >= FIRST_VERSION)
			{
				// Reinit the ConnectionsCount.
				m_ConnectionsCount = 0;

				// Restore the dictionary mapping between entity types and upstream connections.
				Dictionary<string, object> dictTypeToConnections = (Dictionary<string, object>)dataPairs["m_TypeToConnections"];

				foreach (KeyValuePair<string, object> dataForAnEntityType in dictTypeToConnections)
				{
					Dictionary<string, object> dictConnections = (Dictionary<string, object>)dataForAnEntityType.Value;
					var connections = new Dictionary<DataContainerReference, DataConnection>();
					string sKeyType = dataForAnEntityType.Key;
					// Renames entity types saved under older names. At stored version 4,
					// ANSYSCDBData becomes MAPDLCdb and SimulationSetupData becomes
					// MechanicalSetup; at version 5 only the second rename applies.
					if ((iVersion < VERSION_1_3_0_1) && (sKeyType == "ANSYSCDBData"))
						sKeyType = "MAPDLCdb";
					if ((iVersion < VERSION_1_3_0_2) && (sKeyType == "SimulationSetupData"))
						sKeyType = "MechanicalSetup";

					// Dictionary.Add throws if the renamed type already has an entry in
					// m_TypeToConnections.
					m_TypeToConnections.Add(sKeyType, connections);

					int iIndex = 0;
					// connectionData serves only as a counter, because entries are read by their
					// No-index key. The saved keys must therefore run from No0 with no gap, and
					// iIndex advances on every path, including skipped entries.
					foreach (KeyValuePair<string, object> connectionData in dictConnections)
					{
						Dictionary<string, object> dictConnection = (Dictionary<string, object>)dictConnections["No" + iIndex.ToString()];

						string containerType = (string)dictConnection["KeyDataContainerType"];
						List<DataContainerReference> contTypes = new List<DataContainerReference>(context.Project.GetContainersByType(containerType));

						// These file types must be equivalent.
						if (iVersion <= VERSION_1_2_0_1_2)
						{
							if (containerType == "Melviren.Simulation.Core.Addin:SimulationModel" || containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
							{
								containerType = "Melmedex.Meshing.Core.Addin:SimulationModel";
								contTypes.AddRange(context.Project.GetContainersByType(containerType));
							}
						}

						string containerName = (string)dictConnection["KeyDataContainerName"];

						DataContainerReference containerToAddInMap = null;
						foreach (DataContainerReference containerReference in contTypes)
						{
							// Version 1 data is matched on base names, later versions on full
							// names; the first container with a matching name wins.
							if (iVersion == 1)
							{
								if (containerReference.BaseName == containerName)
								{
									containerToAddInMap = containerReference;
									break;
								}
							}
							else
							{
								if (containerReference.Name == containerName)
								{
									containerToAddInMap = containerReference;
									break;
								}
							}
						}

						// A container that can no longer be found drops only this entry, and
						// loading continues with the next one.
						if (containerToAddInMap == default(DataContainerReference))
						{
							Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("Some errors were detected when processing the connections of the FE System. Please unlink and re-link all connections from and to a FE System."));
							iIndex++;
							continue;
						}

						containerType = (string)dictConnection["ValueEntityContainerType"];
						contTypes.Clear();
						contTypes.AddRange(context.Project.GetContainersByType(containerType));

						// These file types must be equivalent.
						if (iVersion <= VERSION_1_2_0_1_2)
						{
							if (containerType == "Melviren.Simulation.Core.Addin:SimulationModel" || containerType == "Melmedex.Simulation.Core.Addin:SimulationModel")
							{
								containerType = "Melmedex.Meshing.Core.Addin:SimulationModel";
								contTypes.AddRange(context.Project.GetContainersByType(containerType));
							}
						}

						containerName = (string)dictConnection["ValueEntityContainerName"];

						DataContainerReference containerForEntityToAddInMap = null;
						foreach (DataContainerReference containerReference in contTypes)
						{
							if (iVersion == 1)
							{
								if (containerReference.BaseName == containerName)
								{
									containerForEntityToAddInMap = containerReference;
									break;
								}
							}
							else
							{
								if (containerReference.Name == containerName)
								{
									containerForEntityToAddInMap = containerReference;
									break;
								}
							}
						}

						if (containerForEntityToAddInMap == default(DataContainerReference))
						{
							Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("Some errors were detected when processing the connections of the FE System. Please unlink and re-link all connections from and to a FE System."));
							iIndex++;
							continue;
						}

						IEnumerable<DataReference> dataReferences = null;
						// The read lock is held only while the container's data references are
						// listed.
						using (context.ContainerReadLock(containerForEntityToAddInMap))
						{
							dataReferences = context.Project.GetAllDataReferences(containerForEntityToAddInMap);
						}

						string sEntity = (string)dictConnection["ValueEntity"];

						// Migration at opening :
						// We must modify the inside the entity references
						// For instance 1.3->1.4, we must replace the inside the "ANSYSCDBData" by "MAPDLCdb".
						// "ANSYSCDBData" was the previous data type for CDB data
						// "MAPDLCdb" is the current data type for CDB data
						if (iVersion < VERSION_1_3_0_1)
							if (sEntity.Contains("ANSYSCDBData"))
								sEntity = sEntity.Replace("ANSYSCDBData", "MAPDLCdb");

						if (iVersion < VERSION_1_3_0_2)
							if (sEntity.Contains("SimulationSetupData"))
								sEntity = sEntity.Replace("SimulationSetupData", "MechanicalSetup");

						// Picks the live data reference whose string form equals the saved entity
						// string. For data up to version 3 it also matches after mapping
						// MechanicalModel or MechanicalMesh in the live string to SimulationModel
						// or SimulationMesh. If nothing matches, connectedEntity stays null.
						DataReference connectedEntity = null;
						foreach (DataReference dataForEntityType in dataReferences)
						{
							if (sEntity == dataForEntityType.ToString())
							{
								connectedEntity = dataForEntityType;
								break;
							}

							// See comment above. We are supposed to cope with an exception here because Migration should have taken
							// over cases where we could encouter "SimulationModel"
							if (iVersion <= VERSION_1_2_1_1)
							{
								// These file types must be equivalent (case sensitive)
								string sTemp = dataForEntityType.ToString().Replace("MechanicalModel", "SimulationModel");
								if (sEntity == sTemp)
								{
									connectedEntity = dataForEntityType;
									break;
								}

								// See comment above. We are supposed to cope with an exception here because Migration should have taken
								// over cases where we could encouter "SimulationMesh"
								// These file types must be equivalent (case sensitive)
								sTemp = dataForEntityType.ToString().Replace("MechanicalMesh", "SimulationMesh");
								if (sEntity == sTemp)
								{
									connectedEntity = dataForEntityType;
									break;
								}
							}
						}

						string dataType = (string)dictConnection["ValueType"];
						// Guid and bool are parsed from the strings AugmentPersistedData wrote; a
						// malformed value throws FormatException.
						Guid connectionKey = new Guid((string)dictConnection["ValueGuid"]);
						DataConnection connection = new DataConnection(connectedEntity, dataType, connectionKey);
						connection.Processed = bool.Parse((string)dictConnection["ValueProcessed"]);
						// Add throws if two saved entries for this type resolve to the same
						// container.
						connections.Add(containerToAddInMap, connection);

						// Update the ConnectionsCount.
						m_ConnectionsCount++;
						iIndex++;
					}
				}
			}
		}

		public void Clean(IProtectedContext context)
		{
		}

		/// <summary>
		/// Deleting releases every upstream connection this object holds.
		/// </summary>
		public void Delete(IFullContext context)
		{
			RemoveAllConnections(context);
		}

		public void PerformPostResumeStep(PersistenceContext context)
		{
		}

		public void Reset(IProtectedContext context)
		{
		}

		#endregion

		/// <summary>
		/// Returns null rather than throwing when either the entity type or the container is
		/// absent.
		/// </summary>
		DataConnection FindInternalConnection(string type, DataContainerReference container)
		{
			if (m_TypeToConnections.ContainsKey(type) && m_TypeToConnections[type].ContainsKey(container))
			{
				return m_TypeToConnections[type][container];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the first entry whose key matches. On a miss, type is set to an empty string and
		/// container to null.
		/// </summary>
		DataConnection FindInternalConnectionFromKey(Guid key, out string type, out DataContainerReference container)
		{
			foreach (var entityTypeData in m_TypeToConnections)
			{
				foreach (var dataForAContainer in entityTypeData.Value)
				{
					if (dataForAContainer.Value.Connection == key)
					{
						type = entityTypeData.Key;
						container = dataForAContainer.Key;
						return dataForAContainer.Value;
					}
				}
			}
			type = string.Empty;
			container = null;
			return null;
		}

		/// <summary>
		/// Stored versions, compared in order by the load code; CurrentVersion, which is 6, is the
		/// one written on save.
		/// </summary>
		private static int FIRST_VERSION = 1;
		private static int VERSION_1_2_0_1_2 = 2;
		private static int VERSION_1_2_1_1 = 3;
		private static int LAST_1_2_VERSION = 4;
		private static int VERSION_1_3_0_1 = 5;
		private static int VERSION_1_3_0_2 = 6;
		private static int CurrentVersion = VERSION_1_3_0_2;
	}
}
