namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.ExternalConnectionAddin.CustomSystems.Queries;
	using Melmedex.ProjectSchematic;
	using Melmedex.Utilities;
	using System.Collections.Generic;

	/// <summary>
	/// This command handles the situations where upstream connections (producers of data that you eventually consume)
	/// have been created or modified.
	/// </summary>
	[Command("GenericTransferSourcesChanged")]
	public class GenericTransferSourcesChangedCommand : ICommand
	{
		/// <summary>
		/// component's container reference.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// A list of sources from which the component will consume.
		/// </summary>
		[Parameter]
		public SourceContainerDictionary SourceContainers;

		/// <summary>
		/// Executes this Command.
		/// </summary>
		/// <param name="context">Context for the Command's execution.</param>
		public void Execute(IFullContext context)
		{
			DataReference upstreamTracker = GetGenericTransferComponentUpstreamTrackerQuery.InvokeAndWait(Container);
			Dictionary<string, List<DataReference>> currentConnections = null;

			using (context.ContainerReadLock(upstreamTracker.Container))
				currentConnections = (Dictionary<string, List<DataReference>>)context.Project.GetProperty(upstreamTracker, "UpstreamTypes");

			// Only containers that differ from the tracker's "UpstreamTypes" are acquired or
			// released, so containers already connected for a type are left untouched.
			SourceDifferences sourceDifferences = DataTransferHelper.DetermineSourceChanges(SourceContainers, currentConnections);
			// Acquire runs before release, and each call reads the tracker properties afresh and
			// writes them back. Release therefore sees the entries that acquire just stored rather
			// than an earlier snapshot.
			DataTransferHelper.AcquireDataConnections(context, upstreamTracker, sourceDifferences.connectionsToAdd);
			DataTransferHelper.ReleaseDataConnections(context, upstreamTracker, sourceDifferences.connectionsToRemove);
		}
	}

	/// <summary>
	/// This class will help manage redundancy in the \ref GenericTransferSourcesChangedCommand and the \ref GenericTransferComponent
	/// for acquiring and releasing data.
	/// </summary>
	class DataTransferHelper
	{
		private const string ConnectionsPropertyName = "Connections";
		private const string UpstreamTypesPropertyName = "UpstreamTypes";

		/// <summary>
		/// Method to help GenericTransferComponent release data.
		/// </summary>
		/// <param name="context">Protected context.</param>
		/// <param name="upstreamTracker">The data reference tracker.</param>
		/// <param name="sources">The sources to release data from.</param>
		public static void ReleaseDataConnections(IFullContext context, DataReference upstreamTracker, Dictionary<string,List<DataContainerReference>> sources)
		{
			Dictionary<string, List<DataReference>> upstreamTypes = null;
			Dictionary<DataReference, System.Guid> connections = null;

			using (context.ContainerReadLock(upstreamTracker.Container))
			{
				// Both properties are read under one lock so that the connection keys and the
				// per-type lists come from the same state of the tracker.
				connections = (Dictionary<DataReference, System.Guid>)context.Project.GetProperty(upstreamTracker, ConnectionsPropertyName);
				upstreamTypes = (Dictionary<string, List<DataReference>>)context.Project.GetProperty(upstreamTracker, UpstreamTypesPropertyName);
			}

			// Release needs a connection key stored by an earlier acquire; without any stored
			// connections there is nothing valid to hand to "ReleaseDataConnection".
			if (connections == null)
			{
				throw new UserReadableFailureException("Trying to release connections but no connections have been made!");
			}

			foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
			{
				string dataType = kvp.Key;
				foreach (DataContainerReference container in kvp.Value)
				{
					DataReference dataRef = null;
					using (context.ContainerReadLock(container))
						dataRef = context.Project.GetDataReferencesByType(container, dataType)[0];

					if (dataRef == null)
						throw new UserReadableFailureException("Container supposedly exposes type but does not contain a corresponding data entity.");

					if (!connections.ContainsKey(dataRef))
					{
						throw new UserReadableFailureException("Trying to release connections but connection key not present");
					}

					ArgumentDictionary releaseConnectionArgs = new ArgumentDictionary {
						{ "ConnectionKey", connections[dataRef] }
					};

					// issue the release connection to the data entity.
					context.InvokeMethodWithValidArgsAndWait(dataRef, "ReleaseDataConnection", releaseConnectionArgs);

					// remove the data reference for bookkeeping.
					connections.Remove(dataRef);
					upstreamTypes[dataType].Remove(dataRef);
				}
			}

			// Changes are written back once, after the loop, under a write lock. No partial state
			// is stored midway through.
			using (context.ContainerWriteLock(upstreamTracker.Container))
			{
				context.Project.SetProperty(upstreamTracker, ConnectionsPropertyName, connections);
				context.Project.SetProperty(upstreamTracker, UpstreamTypesPropertyName, upstreamTypes);
			}
		}

		/// <summary>
		/// Method to help GenericTransferComponent acquire data.
		/// </summary>
		/// <param name="context">Protected context.</param>
		/// <param name="sources">The sources to acquire data from.</param>
		public static void AcquireDataConnections(IFullContext context, DataReference upstreamTracker, Dictionary<string, List<DataContainerReference>> sources)
		{
			Dictionary<string, List<DataReference>> upstreamTypes = null;
			Dictionary<DataReference, System.Guid> connections = null;

			using (context.ContainerReadLock(upstreamTracker.Container))
			{
				connections = (Dictionary<DataReference, System.Guid>)context.Project.GetProperty(upstreamTracker, ConnectionsPropertyName);
				upstreamTypes = (Dictionary<string, List<DataReference>>)context.Project.GetProperty(upstreamTracker, UpstreamTypesPropertyName);
			}

			// A missing "Connections" property means no connection has been acquired yet, so
			// acquiring starts from an empty map.
			if (connections == null)
			{
				connections = new Dictionary<DataReference, System.Guid>();
			}

			foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
			{
				string dataType = kvp.Key;
				foreach (DataContainerReference container in kvp.Value)
				{
					DataReference dataRef = null;
					using (context.ContainerReadLock(container))
						dataRef = context.Project.GetDataReferencesByType(container, dataType)[0];

					ArgumentDictionary aquireConnectionArgs = new ArgumentDictionary { };

					// The requested data type being streamed from something MUST be of the same type our consumer portion is.
					// The portion of the template that designates '-Consumer', '-Producer', '-Actor' must then be removed.
					// Example: ComponentType-Consumer -> ComponentType
					string dataTypeFromBase = GetInputDataTypeFromTemplateQuery.InvokeAndWait(upstreamTracker.Container, dataType);
					aquireConnectionArgs.Add("DataType", dataTypeFromBase);

					var newOutput = new Output<System.Guid>();
					// The connection key is an output parameter, filled in by the invoked method.
					aquireConnectionArgs.Add("ConnectionKey", newOutput);

					// issue the acquire connection to the data entity.
					context.InvokeMethodWithValidArgsAndWait(dataRef, "AcquireDataConnection", aquireConnectionArgs);

					// The key is read only after the synchronous call has returned. Assigning
					// through the indexer overwrites any older key for the same data reference
					// instead of throwing on a duplicate.
					connections[dataRef] = newOutput.Get();

					// Each data type keeps a list of every data reference connected for it, which
					// lets one type have several upstream containers.
					if (!upstreamTypes.ContainsKey(dataType))
					{
						upstreamTypes[dataType] = new List<DataReference>(new DataReference[] { dataRef });
					}
					else
					{
						upstreamTypes[dataType].Add(dataRef);
					}
				}
			}

			using (context.ContainerWriteLock(upstreamTracker.Container))
			{
				context.Project.SetProperty(upstreamTracker, ConnectionsPropertyName, connections);
				context.Project.SetProperty(upstreamTracker, UpstreamTypesPropertyName, upstreamTypes);
			}
		}

		/// <summary>
		/// Determines changes between current connections (assumed to be data references) and new sources (assumed to be containers).
		/// Account for one to many upstream components.
		/// </summary>
		/// <param name="sourceContainers"></param>
		/// <param name="currentConnections"></param>
		/// <returns></returns>
		public static SourceDifferences DetermineSourceChanges(SourceContainerDictionary sourceContainers, Dictionary<string, List<DataReference>> currentConnections)
		{
			SourceDifferences differences = new SourceDifferences();

			foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sourceContainers)
			{
				string dataType = kvp.Key;

				if (!currentConnections.ContainsKey(dataType))
				{
					// A missing type gets an empty list, so every source container for it lands in
					// connectionsToAdd. This adds the entry to the dictionary that was passed in.
					currentConnections[dataType] = new List<DataReference>();
				}

				List<DataReference> currentDataType = currentConnections[dataType];
				// Because currentDataType will be modified, we need another list which we will then remove elements from to determine which
				// references to remove, if any.
				List<DataContainerReference> currentDataTypeContainer = new List<DataContainerReference>();
				// Comparison happens at container level. Several data references from one
				// container count as a single container here.
				foreach (DataReference d in currentDataType)
				{
					if (!currentDataTypeContainer.Contains(d.Container)) currentDataTypeContainer.Add(d.Container);
				}

				foreach (DataContainerReference sourceContainer in kvp.Value)
				{
					// Each source container goes to exactly one of keep or add. Duplicates in the
					// input are collapsed by the Contains checks.
					if (currentDataTypeContainer.Contains(sourceContainer))
					{
						// The current connection and the source connection are the same, do not remove this connection.
						if (!differences.connectionsToKeep.ContainsKey(dataType))
						{
							differences.connectionsToKeep[dataType] = new List<DataContainerReference>(new DataContainerReference[] { sourceContainer });
						}
						else if (!differences.connectionsToKeep[dataType].Contains(sourceContainer))
						{
							differences.connectionsToKeep[dataType].Add(sourceContainer);
						}
					}
					else
					{
						// The new source connection is not found among the existing current connections, add it.
						if (!differences.connectionsToAdd.ContainsKey(dataType))
						{
							differences.connectionsToAdd[dataType] = new List<DataContainerReference>(new DataContainerReference[] { sourceContainer });
						}
						else if (!differences.connectionsToAdd[dataType].Contains(sourceContainer))
						{
							differences.connectionsToAdd[dataType].Add(sourceContainer);
						}
					}
				}

				// The leftover containers, those recorded but no longer listed as sources, are
				// marked for removal. For example, recorded {A, B} with sources {B, C} keeps B,
				// adds C and removes A. Removal for a type is computed whether or not any of its
				// containers is kept.
				if (differences.connectionsToKeep.ContainsKey(dataType))
				{
					// For each of those connections to keep, remove them from the list of current connections, those remaining are those which will be removed. 
					List<DataContainerReference> containers = differences.connectionsToKeep[dataType];
					foreach (DataContainerReference c in containers)
					{
						currentDataTypeContainer.Remove(c);
					}
				}
				// Any remaining in here are ones which should be removed.
				if (currentDataTypeContainer.Count > 0)
				{
					// A copy is stored, so the removal list does not share the working list.
					differences.connectionsToRemove[dataType] = new List<DataContainerReference>(currentDataTypeContainer);
				}
			}

			// Recorded data types that no longer appear among the sources are removed entirely;
			// with no sources at all, that is every reference.
			foreach (KeyValuePair<string, List<DataReference>> kvp in currentConnections)
			{
				if (sourceContainers.ContainsKey(kvp.Key))
					continue;
				if (!differences.connectionsToRemove.ContainsKey(kvp.Key))
				{
					differences.connectionsToRemove[kvp.Key] = new List<DataContainerReference>();
				}
				foreach (DataReference dataRef in kvp.Value)
				{
					if (!differences.connectionsToRemove[kvp.Key].Contains(dataRef.Container))
					{
						differences.connectionsToRemove[kvp.Key].Add(dataRef.Container);
					}
				}
			}

			return differences;
		}
	}

	/// <summary>
	/// This class determines the changes to be made when a new source is added on one of the non-generic transfer components.
	/// </summary>
	class SourceDifferences
	{
		/// <summary>
		/// All three maps are keyed by data type. Each value lists distinct containers.
		/// </summary>
		public Dictionary<string, List<DataContainerReference>> connectionsToKeep;
		public Dictionary<string, List<DataContainerReference>> connectionsToRemove;
		public Dictionary<string, List<DataContainerReference>> connectionsToAdd;

		public SourceDifferences()
		{
			// Every map is created up front, so callers can iterate any of them without null
			// checks. They are empty when nothing changed.
			this.connectionsToKeep = new Dictionary<string, List<DataContainerReference>>();
			this.connectionsToRemove = new Dictionary<string, List<DataContainerReference>>();
			this.connectionsToAdd = new Dictionary<string, List<DataContainerReference>>();
		}
	}

}
