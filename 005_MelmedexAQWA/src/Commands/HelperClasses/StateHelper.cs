/*
 * Reads, sets and saves the project-schematic state of the AQWA model, setup, solution and results
 * containers, and spreads state changes down the chain model, setup, solution, results. Readers
 * get a container's state from its first schematic component, or from the "State" and
 * "ParameterValueModified" properties of its data entity. Writers set "State" on the entity and
 * then, depending on the new state, signal the container itself and walk recursively through the
 * AQWA containers downstream of it. StateSignaling wraps every project signal in a write lock on
 * the container being signalled. The save methods copy "State" into "SavedState" only when the two
 * differ.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;

namespace Melmedex.AQWA.Commands.HelperClasses
{
	/// <summary>
	/// Static helpers grouped by purpose: querying state, deciding whether a refresh is required,
	/// signalling, and setting or saving the state of each of the four container kinds.
	/// </summary>
	public class StateHelper
	{
		#region Container State

		/// <summary>
		/// Gets the state of the container
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public static Melmedex.ProjectSchematic.State GetComponentState(IProtectedContext context, DataContainerReference container)
		{
			// get the component that references this container
			var components = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, container, false);
			// A null component list, an empty list, or a missing state result each fall through to
			// State.Unknown rather than throwing.
			if (components != null)
			{
				// get the first component for this container
				var firstComponent = ListOperations.TryFirst(components);
				// Only the first component is used, even when several components reference the
				// same container.
				if (firstComponent != null)
				{
					// get the state of this component
					// it is this state that is visible in the ProjectView
					var state = GetComponentStateQuery.InvokeAndWait(context, firstComponent);
					// The query result wraps the state, so the state itself is read from its State
					// member.
					if (state != null)
					{
						return state.State;
					}
				}
			}

			// if anything fails, return unknown
			return Melmedex.ProjectSchematic.State.Unknown;
		}

		/// <summary>
		/// Resolves the entity of the given type inside the container through DataSourceHelper,
		/// then reads its "State" property through the private overload.
		/// </summary>
		internal static State GetState(IQueryContext context, DataContainerReference dcref, string type)
		{
			DataSourceHelper helper = new DataSourceHelper(context);
			DataReference dataRef = null;
			dataRef = helper.GetEntity(dcref, type);
			return GetState(context, dataRef);
		}

		/// <summary>
		/// Reads the stored "State" property of an entity directly, without querying the schematic
		/// component.
		/// </summary>
		private static State GetState(IQueryContext context, DataReference dataRef)
		{
			if (dataRef == null)
			{
				// A missing entity counts as Refreshed, so a container with no entity of the
				// requested type does not block callers that wait for that state.
				return State.Refreshed;
			}

			State currState = DataModelHelper.GetProperty<State>(context, dataRef, "State");
			return currState;
		}

		/// <summary>
		/// Merges the entity's own stored state with the state the framework computed. The stored
		/// state wins only when it is Refreshed or UpstreamPending. For example, a stored Refreshed
		/// with a framework UpToDate yields Refreshed, while a stored Failed with a framework
		/// UpToDate yields UpToDate. A null entity always yields the framework state.
		/// </summary>
		internal static State ComputeComponentState(IQueryContext context, DataReference componentEntity,
													State frameworkComputedAddinState)
		{
			if (componentEntity != null)
			{
				State thisContainerState = GetState(context, componentEntity);
				if (thisContainerState == State.Refreshed || thisContainerState == State.UpstreamPending)
				{
					return thisContainerState;
				}
			}

			return frameworkComputedAddinState;
		}

		/// <summary>
		/// Gets all the containers within a system
		/// </summary>
		/// <param name="context"></param>
		/// <param name="system"></param>
		/// <returns></returns>
		public static List<DataContainerReference> GetAllAqwaContainersInSystem(IProtectedContext context, DataReference system)
		{
			// Entries are added in upstream-to-downstream order: model, setup, solution, results.
			// Any container that cannot be found is left out, and a null system gives an empty
			// list.
			List<DataContainerReference> containerList = new List<DataContainerReference>();
			if (system != null)
			{
				// get the AQWA model DCR
				DataContainerReference aqwaModelDCR = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, system);
				if (aqwaModelDCR != null)
				{
					containerList.Add(aqwaModelDCR);
				}

				// get the AQWASetup DCR
				DataContainerReference setupDCR = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, system);
				if (setupDCR != null)
				{
					containerList.Add(setupDCR);
				}

				// get the AQWASolution DCR
				DataContainerReference solutionDCR = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, system);
				if (solutionDCR != null)
				{
					containerList.Add(solutionDCR);
				}

				// get the AQWAResults DCR
				DataContainerReference resultsDCR = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, system);
				if (resultsDCR != null)
				{
					containerList.Add(resultsDCR);
				}
			}

			return containerList;
		}

		#endregion

		#region Any Container IsRefreshRequired?
		/// <summary>
		/// Checks if any container in the list requires refresh
		/// </summary>
		/// <param name="context"></param>
		/// <param name="containers"></param>
		/// <returns></returns>
		public static bool IsAnyContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers)
		{
			// b and entityRef are declared outside the loop, so their values carry over between
			// iterations.
			bool b = false;
			DataReference entityRef = null;
            string containerType;
			// An empty list returns false. The first container that is UpstreamPending, or whose
			// flag is set, stops the loop with true.
			foreach (DataContainerReference aModelDCR in containers)
			{
				// The component state shown in the project view is checked first, because it is
				// the cheaper test and it decides the result on its own.
				if (GetComponentState(context, aModelDCR) == State.UpstreamPending)
				{
					return true;
				}

                containerType = context.Project.GetContainerType(aModelDCR);
				// Only the model, setup and results types have their cell entity looked up here. A
				// solution container does not get a new lookup.
				if (containerType == "Melmedex.AQWA.CoreAddin:AqwaModel" || containerType == "Melmedex.AQWA.CoreAddin:AqwaSetup" || containerType == "Melmedex.AQWA.CoreAddin:AqwaResults")
				{
					entityRef = ContainerHelper.GetCellReference(context, aModelDCR, null);
				}

				if (entityRef != null)
				{
					// "ParameterValueModified" on the cell entity marks edited parameters that
					// have not yet been pushed through a refresh.
					b = DataModelHelper.GetProperty<bool>(context, entityRef, "ParameterValueModified");
				}
				if (b)
				{
					return b;
				}
			}
			return false;
		}
		/// <summary>
		/// Checks if any container in the request list requires refresh. Does not check the container which is passed as the
		/// input ("this" container).
		/// </summary>
		/// <param name="context"></param>
		/// <param name="containers"></param>
		/// <param name="thisContainer"></param>
		/// <returns></returns>
		public static bool IsAnyOtherContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers, DataContainerReference thisContainer)
		{
			bool b = false;
			DataReference entityRef = null;
			string containerType;
			// Applies the same two tests as IsAnyContainerRefreshRequired, but to every container
			// except thisContainer. A caller can therefore ask whether something else still needs
			// refreshing without its own pending state counting.
			foreach (DataContainerReference aModelDCR in containers)
			{
				// The container equal to thisContainer is skipped entirely, including its
				// component-state test.
				if (aModelDCR != thisContainer)
				{
					if (GetComponentState(context, aModelDCR) == State.UpstreamPending)
					{
						return true;
					}

					containerType = context.Project.GetContainerType(aModelDCR);
					if (containerType == "Melmedex.AQWA.CoreAddin:AqwaModel" || containerType == "Melmedex.AQWA.CoreAddin:AqwaSetup" || containerType == "Melmedex.AQWA.CoreAddin:AqwaResults")
					{
						entityRef = ContainerHelper.GetCellReference(context, aModelDCR, null);
					}

					if (entityRef != null)
					{
						b = DataModelHelper.GetProperty<bool>(context, entityRef, "ParameterValueModified");
					}
					if (b)
					{
						return b;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if this particular container requires a refresh
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public static bool IsThisContainerRefreshRequired(IProtectedContext context, DataContainerReference container)
		{
			// Applies the same two tests to a single container: an UpstreamPending component
			// state, or a set "ParameterValueModified" flag on the cell entity of a model, setup
			// or results container.
			bool entityRqGeomRefresh = false;
			DataReference entityRef = null;

			if (GetComponentState(context, container) == State.UpstreamPending)
			{
				return true;
			}

			// For a solution container, or any other type, entityRef stays null, so only the
			// UpstreamPending test can return true.
			string containerType = context.Project.GetContainerType(container);
			if (containerType == "Melmedex.AQWA.CoreAddin:AqwaModel" ||
				containerType == "Melmedex.AQWA.CoreAddin:AqwaSetup" ||
				containerType == "Melmedex.AQWA.CoreAddin:AqwaResults")
			{
				entityRef = ContainerHelper.GetCellReference(context, container, null);
			}

			if (entityRef != null)
			{
				entityRqGeomRefresh = DataModelHelper.GetProperty<bool>(context, entityRef, "ParameterValueModified");
			}

			if (entityRqGeomRefresh)
			{
				return entityRqGeomRefresh;
			}
			return false;
		}
		#endregion

		#region Signalling
		/// <summary>
		/// Signal outputs generated for the downstream container type
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		internal static void SignalOutputsGeneratedOnInternalTypes(IFullContext context, DataContainerReference container)
		{
			// Each branch first marks only the outputs of the named data transfer type as
			// generated. It then signals Refreshed on the AQWA containers downstream of this one.
			// A results container, or any other type, matches no branch and gets no signal.
			if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
			{
				StateSignaling.SignalOutputsGenerated(context, container, "AqwaModel");
				SignalRefreshedOnImmediateDownstreamContainers(context, container, GetImmediateDownstreamContainerType(context, container));
			}
			else if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
			{
				StateSignaling.SignalOutputsGenerated(context, container, "AqwaSetup");
				SignalRefreshedOnImmediateDownstreamContainers(context, container, GetImmediateDownstreamContainerType(context, container));
			}
			else if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
			{
				StateSignaling.SignalOutputsGenerated(context, container, "AqwaSolution");
				SignalRefreshedOnImmediateDownstreamContainers(context, container, GetImmediateDownstreamContainerType(context, container));
			}
		}
		#endregion

		#region Set andd Save State

		#region AqwaModel

		/// <summary>
		/// Resolves the model entity of the container and delegates to SetContainerState, which
		/// also performs the signalling. Nothing happens when the entity is missing.
		/// </summary>
		public static void SetModelState(IFullContext context, State st, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetModelObjectDataReference(context, Container);
			if (entity != null)
			{
				SetContainerState(context, entity, st);
			}
		}

		/// <summary>
		/// Copies the current "State" into "SavedState". The write is skipped when the two are
		/// already equal, so an unchanged state causes no property write.
		/// </summary>
		public static void SaveModelState(IFullContext context, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetModelObjectDataReference(context, Container);
			if (entity != null)
			{
				State savedState = DataModelHelper.GetProperty<State>(context, entity, "SavedState");
				State currentState = DataModelHelper.GetProperty<State>(context, entity, "State");
				if (currentState != savedState)
				{
					DataModelHelper.SetProperty<State>(context, entity, "SavedState", currentState);
				}
			}
		}

		#endregion

		#region AqwaSetup

		/// <summary>
		/// Same pattern as SetModelState, but resolves the setup entity instead of the model
		/// entity.
		/// </summary>
		public static void SetSetupState(IFullContext context, State st, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetSetupObjectDataReference(context, Container);
			if (entity != null)
			{
				SetContainerState(context, entity, st);
			}
		}

		/// <summary>
		/// Same copy-if-different rule as SaveModelState, applied to the setup entity.
		/// </summary>
		public static void SaveSetupState(IFullContext context, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetSetupObjectDataReference(context, Container);
			if (entity != null)
			{
				State savedState = DataModelHelper.GetProperty<State>(context, entity, "SavedState");
				State currentState = DataModelHelper.GetProperty<State>(context, entity, "State");
				if (currentState != savedState)
				{
					DataModelHelper.SetProperty<State>(context, entity, "SavedState", currentState);
				}
			}
		}
		#endregion

		#region AqwaSolution
		/// <summary>
		/// The solution container's entity is resolved as its analysis object.
		/// </summary>
		public static void SetSolutionState(IFullContext context, State st, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetAnalysisObjectDataReference(context, Container);
			if (entity != null)
			{
				SetContainerState(context, entity, st);
			}
		}

		/// <summary>
		/// Same copy-if-different rule, applied to the analysis entity of the solution container.
		/// </summary>
		public static void SaveSolutionState(IFullContext context, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetAnalysisObjectDataReference(context, Container);
			if (entity != null)
			{
				State savedState = DataModelHelper.GetProperty<State>(context, entity, "SavedState");
				State currentState = DataModelHelper.GetProperty<State>(context, entity, "State");
				if (currentState != savedState)
				{
					DataModelHelper.SetProperty<State>(context, entity, "SavedState", currentState);
				}
			}
		}
		#endregion

		#region AqwaResults
		/// <summary>
		/// Same pattern as the other setters, but resolves the result entity of the container.
		/// </summary>
		public static void SetResultState(IFullContext context, State st, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetResultObjectDataReference(context, Container);
			if (entity != null)
			{
				SetContainerState(context, entity, st);
			}
		}

		/// <summary>
		/// Same copy-if-different rule, applied to the result entity.
		/// </summary>
		public static void SaveResultsState(IFullContext context, DataContainerReference Container)
		{
			DataReference entity = ContainerHelper.GetResultObjectDataReference(context, Container);
			if (entity != null)
			{
				State savedState = DataModelHelper.GetProperty<State>(context, entity, "SavedState");
				State currentState = DataModelHelper.GetProperty<State>(context, entity, "State");
				if (currentState != savedState)
				{
					DataModelHelper.SetProperty<State>(context, entity, "SavedState", currentState);
				}
			}
		}
		#endregion

		/// <summary>
		/// Sets the state of the given container 
		/// </summary>
		/// <param name="context"></param>
		/// <param name="entity"></param>
		/// <param name="state"></param>
		private static void SetContainerState(IFullContext context, DataReference entity, State state)
		{
			// Writes the container and the new state to the console as a trace. The state read on
			// the next line is not used afterwards.
			Console.WriteLine(string.Format("Setting container {0} state to {1}", entity.Container, state));
			/// get the state
			State currState = DataModelHelper.GetProperty<State>(context, entity, "State");
			/// set the properties
			DataModelHelper.SetProperty<State>(context, entity, "State", state);
			/// depending on what state was set, signal other containers
			if (state == State.Failed || state == State.NeedsVerify || state == State.Refreshed)
			{
				StateSignaling.SignalRefreshed(context, entity.Container);
				StateSignaling.SignalModified(context, entity.Container);
				SignalRefreshedOnImmediateDownstreamContainers(context, entity.Container, GetImmediateDownstreamContainerType(context, entity.Container));

			}
			else if (state == State.UpToDate)
			{
				StateSignaling.SignalRefreshed(context, entity.Container);
				StateSignaling.SignalOutputsGenerated(context, entity.Container);
				SignalRefreshedOnImmediateDownstreamContainers(context, entity.Container, GetImmediateDownstreamContainerType(context, entity.Container));
			}
		}

		/// <summary>
		/// Depth-first walk: each container found downstream of the given one is signalled
		/// Refreshed, and then its own downstream containers are visited. For a model container
		/// this covers setup containers, then their solution containers, then their result
		/// containers.
		/// </summary>
		private static void SignalRefreshedOnImmediateDownstreamContainers(IFullContext context, DataContainerReference container, string containerType)
		{
			// find the containers referencing this container, and signal refreshed on them
			List<DataContainerReference> containersDeclaringThisContainerAsInput = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, container, containerType);
			foreach (DataContainerReference aDCREntity in containersDeclaringThisContainerAsInput)
			{
				StateSignaling.SignalRefreshed(context, aDCREntity);
				SignalRefreshedOnImmediateDownstreamContainers(context, aDCREntity, GetImmediateDownstreamContainerType(context, aDCREntity));
			}
		}

		/// <summary>
		/// Depending on which container is passed in, this function returns the container type of its immediate downstream
		/// container.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="upstreamContainer"></param>
		/// <returns></returns>
		private static string GetImmediateDownstreamContainerType(IFullContext context, DataContainerReference upstreamContainer)
		{
			// Fixed chain order: model feeds setup, setup feeds solution, and solution feeds
			// results. Results, like any other type, has no downstream type and gets an empty
			// string.
			if (context.Project.GetContainerType(upstreamContainer) == "Melmedex.AQWA.CoreAddin:AqwaModel")
			{
				return "Melmedex.AQWA.CoreAddin:AqwaSetup";
			}
			else if (context.Project.GetContainerType(upstreamContainer) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
			{
				return "Melmedex.AQWA.CoreAddin:AqwaSolution";
			}
			else if (context.Project.GetContainerType(upstreamContainer) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
			{
				return "Melmedex.AQWA.CoreAddin:AqwaResults";
			}

			return string.Empty;
		}

		#endregion
	}


	#region StateSignaling
	/// <summary>
	/// Thin wrappers around the project's signal calls. Each one holds a write lock on the
	/// container for the duration of the signal, and the using block releases it afterwards.
	/// </summary>
	internal static class StateSignaling
	{
		public static void SignalModified(IFullContext context, DataContainerReference Container)
		{
			// The context is cast to IWriteLockContainer, so the context passed in must implement
			// that interface.
			using (((IWriteLockContainer)context).ContainerWriteLock(Container))
			{
				context.Project.SignalModified(Container);
			}
		}
		public static void SignalRefreshed(IFullContext context, DataContainerReference Container)
		{
			using (((IWriteLockContainer)context).ContainerWriteLock(Container))
			{
				context.Project.SignalRefreshed(Container);
			}
		}
		public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container)
		{
			using (((IWriteLockContainer)context).ContainerWriteLock(Container))
			{
				context.Project.SignalOutputsGenerated(Container);
			}
		}
		public static void SignalOutputsGenerated(IFullContext context, DataContainerReference Container, string DataTransferType)
		{
			// The single transfer type is wrapped in a list, so that only that kind of output is
			// reported as generated rather than all of the container's outputs.
			List<string> dataTransferTypes = new List<string>(1);
			dataTransferTypes.Add(DataTransferType);
			using (((IWriteLockContainer)context).ContainerWriteLock(Container))
			{
				context.Project.SignalOutputsPartiallyGenerated(Container, dataTransferTypes);
			}
		}
	}
	#endregion
}
