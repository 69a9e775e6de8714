/*
 * Finds TransferData entries stored in the transferDataMap of a container's data object, choosing
 * that object by container type: generated mesh data for model containers and dynamic setup,
 * solution or result data for the other three. FindTransferDataByName looks an entry up by its
 * data type key, and FindTransferDataByGUID scans every entry for a connection id.
 * AdditionalPrerequisitesConnectionsExist decides whether some other connection on a solution
 * container declares one of the given prerequisites. A container of any other type yields no
 * match.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
	public class DataTransferBase
	{
		protected TransferData FindTransferDataByName(IFullContext context, DataContainerReference container, string name)
		{
			string containerType = context.Project.GetContainerType(container);
			
			// Only these four container types hold transfer data; any other type falls through to
			// the null result.
			switch(containerType)
			{
				case "Melmedex.Simulation.Core.Addin:SimulationModel":
				{
					GeneratedMeshDataObject meshData = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
					// Checking ContainsKey first avoids a KeyNotFoundException; a missing name
					// breaks out to return null.
					if(meshData.transferDataMap.ContainsKey(name))
					    return meshData.transferDataMap[name];
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationResults":
				{
					DynamicResultData resultData = DataTransferHelper.FindResultsLevelDataObject(context, container);
					if(resultData.transferDataMap.ContainsKey(name))
					    return resultData.transferDataMap[name];
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationSetup":
				{
					DynamicSetupData setupData = DataTransferHelper.FindSetupLevelDataObject(context, container);
					if(setupData.transferDataMap.ContainsKey(name))
					    return setupData.transferDataMap[name];
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationSolution":
				{
					DynamicSolutionData solutionData = DataTransferHelper.FindSolutionLevelDataObject(context, container);
					if(solutionData.transferDataMap.ContainsKey(name))
					    return solutionData.transferDataMap[name];
				}
				break;
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns the data type key together with its TransferData, for the first entry in
		/// enumeration order whose Guids contain the id.
		/// </summary>
		protected KeyValuePair<string, TransferData> FindTransferDataByGUID(IFullContext context, DataContainerReference container, Guid guid)
		{
			string containerType = context.Project.GetContainerType(container);
			
			switch(containerType)
			{
				case "Melmedex.Simulation.Core.Addin:SimulationModel":
				{
					GeneratedMeshDataObject meshData = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
					foreach(KeyValuePair<string, TransferData> kvp in meshData.transferDataMap)
					{
						if(kvp.Value.Guids.Contains(guid))
							return kvp;
					}
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationResults":
				{
					DynamicResultData resultData = DataTransferHelper.FindResultsLevelDataObject(context, container);
					foreach(KeyValuePair<string, TransferData> kvp in resultData.transferDataMap)
					{
						if(kvp.Value.Guids.Contains(guid))
							return kvp;
					}
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationSetup":
				{
					DynamicSetupData setupData = DataTransferHelper.FindSetupLevelDataObject(context, container);
					foreach(KeyValuePair<string, TransferData> kvp in setupData.transferDataMap)
					{
						if(kvp.Value.Guids.Contains(guid))
							return kvp;
					}
				}
				break;
				
				case "Melmedex.Simulation.Core.Addin:SimulationSolution":
				{
					DynamicSolutionData solutionData = DataTransferHelper.FindSolutionLevelDataObject(context, container);
					foreach(KeyValuePair<string, TransferData> kvp in solutionData.transferDataMap)
					{
						if(kvp.Value.Guids.Contains(guid))
							return kvp;
					}
				}
				break;
			}
			
			// The not-found result is the default pair, with both Key and Value null, so callers
			// must check Value.
			return new KeyValuePair<string, TransferData>();
		}
			
		/// <summary>
		/// A null list returns true, a non-solution container returns false, and an empty list
		/// skips the loop and returns false.
		/// </summary>
		public bool AdditionalPrerequisitesConnectionsExist(IFullContext context, DataContainerReference container, List<string> additionalPrerequisites, Guid thisConnection)
		{
			// If additionalPrerequisites is null, this property is not supported
			if (additionalPrerequisites == null)
				return true;
			
			string containerType = context.Project.GetContainerType(container);
			
			// Additional prerequisites are only valid for the solution container and its results
			if(!("Melmedex.Simulation.Core.Addin:SimulationSolution" == containerType))
				return false;
				
			DynamicSolutionData solutionData = DataTransferHelper.FindSolutionLevelDataObject(context, container);
			bool additonalPrerequisitesConnection = false;
			
			foreach(string ap in additionalPrerequisites)
			{
				//There are no transfers at all from the solution
				if(solutionData.transferDataMap.Count == 0)
				{
					additonalPrerequisitesConnection = false;
					break;
				}
				
				//Look for additional prerequisites from the solution
				foreach(KeyValuePair<string, TransferData> kvp in solutionData.transferDataMap)
				{				
					//Don't count this purposed connection
					if(kvp.Value.Guids.Count == 1 && kvp.Value.Guids.Contains(thisConnection))
						continue;
					
					if(!kvp.Value.AdditionalPrerequisites.Contains(ap))
						continue;
						
					// The first match ends both loops; for example, with prerequisites ["A","B"]
					// and one other entry listing only "B", "A" finds nothing, "B" matches and the
					// result is true.
					additonalPrerequisitesConnection = true;
					break;
				}
				
				//If we found an additional prerequisites connection break, otherwise keep searching
				if(additonalPrerequisitesConnection)
					break;
			}
			    
			return additonalPrerequisitesConnection;
		}
	}
}
