/*
 * Clones an AQWA results cell by creating a new results container and replicating all data objects
 * from the source container into it. It then gives the copied "AqwaResults" entity fresh hashes
 * and state values taken from the source and the copy. A second method recreates a source
 * container's parameters on a new container: it matches "APDLParameterData" entities by base name
 * and invokes an input or output parameter command for each parameterized property. In Execute,
 * every step after cell creation reads the new container reference from the output filled by that
 * first call.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// Registers this as the public command "CloneResults" in the AQWA namespace, with its public
	/// fields supplied as command parameters.
	/// </summary>
	[CommandAttribute("CloneResults", Namespace="AQWA", Exposure=ExposureLevel.Public)]
	public class CloneResults : ICommand
	{
		[Melmedex.Core.Commands.Parameter]
		public string Name;

		[Melmedex.Core.Commands.Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Handed to the replicator, and its entry count also decides whether state values are
		/// read.
		/// </summary>
		[Melmedex.Core.Commands.Parameter]
		public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

		[Melmedex.Core.Commands.Parameter(IsOptional = true)]
		public Output<DataContainerReference> CreatedContainer;

		public void Execute(IFullContext context)
		{
			Output<DataContainerReference> output = new Output<DataContainerReference>();
			// Blocks until the new results cell exists, after which output holds its container
			// reference.
			CreateResultsCellInvoker.InvokeAndWait(context, Name, output);
			if (CreatedContainer != null)
			{
				CreatedContainer.Set(output.Get());
			}
			DataSourceHelper dataHelper = new DataSourceHelper(context);
			// dataObjectContainer is the new target container, and dataObjectContainer2 is the
			// source named by Container.
			DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(output.Get(), AQWACommandsStringConstants.MagicKey);
			DataObjectContainer dataObjectContainer2 = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
			StandardDataObjectReplicator standardDataObjectReplicator = new StandardDataObjectReplicator(dataObjectContainer2, dataObjectContainer, context.Project);
			// Copies the source's data objects into the target under lock, passing the map through
			// to the replicator.
			standardDataObjectReplicator.LockAndReplicateAll(context, UpstreamContainerMap);
			DataContainerReference createdContainer = output.Get();
			if (output != null)
			{
				DataReference resultDataRef = dataHelper.GetEntity(dataObjectContainer2.ContainerReference, "AqwaResults");
				DataReference resultDataRef2 = dataHelper.GetEntity(dataObjectContainer.ContainerReference, "AqwaResults");
				State savedState = State.Unfulfilled;
				State state = State.Unfulfilled;
				// With two or fewer map entries both values stay Unfulfilled; with more, the
				// source's SavedState and the copy's State are read.
				if (UpstreamContainerMap.Count > 2)
				{
					savedState = DataModelHelper.GetProperty<State>(context, resultDataRef, "SavedState");
					state = DataModelHelper.GetProperty<State>(context, resultDataRef2, "State");
				}
				// Uses the source's OldStableHash when set, otherwise its current StableHash, and
				// this becomes the copy's OldStableHash.
				string stableHash = DataModelHelper.GetProperty<string>(context, resultDataRef, "OldStableHash");
				if (string.IsNullOrEmpty(stableHash))
				{
					stableHash = DataModelHelper.GetProperty<string>(context, resultDataRef, "StableHash");
				}
				string newStableHash = "";
				string newModelHash = "";
				// For example, a GUID beginning "3f2a9c1e-" gives "3f2a9c1eResults": its first
				// eight characters plus a fixed suffix.
				newStableHash = Guid.NewGuid().ToString().Substring(0, 8) + "Results";
				newModelHash = Guid.NewGuid().ToString();
				if (resultDataRef2 != null)
				{
					DataModelHelper.SetProperty(context, resultDataRef2, "ModelHash", newModelHash);
					DataModelHelper.SetProperty(context, resultDataRef2, "OldStableHash", stableHash);
					DataModelHelper.SetProperty(context, resultDataRef2, "StableHash", newStableHash);
					// The two values read earlier are written crosswise, so State gets the
					// source's SavedState and SavedState gets the copy's earlier State.
					DataModelHelper.SetProperty(context, resultDataRef2, "State", savedState);
					DataModelHelper.SetProperty(context, resultDataRef2, "SavedState", state);
					CoreAddin.AdjustDuplicateCellState(context, Container, createdContainer);
					StateHelper.SetResultState(context, savedState, dataObjectContainer.ContainerReference);
				}
			}
		}

		public void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer, DataContainerReference newContainer)
		{
			DataReferenceSet parametersForContainer = GetParametersForContainerQuery.InvokeAndWait(context, sourceContainer);
			foreach (DataReference parameter in parametersForContainer)
			{
				// Maps each entity driven by this parameter to its property names, of which only
				// the first is used.
				ParameterizedEntityPropertiesCollection parameterizedEntityPropertiesCollection = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameter, sourceContainer);
				bool isOutput = DataModelHelper.GetProperty<bool>(context, parameter, "IsOutput");
				foreach (KeyValuePair<DataReference, List<string>> parameterizedEntity in parameterizedEntityPropertiesCollection)
				{
					string propertyName = parameterizedEntity.Value[0];
					DataReference newProperty = null;
					// The read lock keeps the target container stable while its entities are
					// scanned.
					using (((IReadLockContainer)context).ContainerReadLock(newContainer))
					{
						foreach (DataReference candidate in context.Project.GetDataReferencesByType(newContainer, "APDLParameterData"))
						{
							// Entities are matched across containers by BaseName, and the first
							// match wins.
							if (candidate.BaseName == parameterizedEntity.Key.BaseName)
							{
								newProperty = candidate;
								break;
							}
						}
					}
					string parameterName = parameter.Name;
					// IsOutput chooses which creation command binds the parameter name to the
					// matched entity's property.
					if (isOutput)
					{
						CreateOutputParameterCommand.InvokeAndWait(context, parameterName, newProperty, propertyName);
					}
					else
					{
						CreateInputParameterCommand.InvokeAndWait(context, parameterName, newProperty, propertyName);
					}
				}
			}
		}
	}
}
