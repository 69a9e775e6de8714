using System.Collections.Generic;
using System.Xml.XPath;
using SimCore = Melmedex.Simulation.Core;
using MelvirenCore=Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using System;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{ 
	/// <summary>
	/// Used for invoking Acquire Data.
	/// </summary>
	public class AcquireDataConnectionHelper : DataTransferBase
	{
        /// <summary>
        /// Entity, data type and prerequisites are fixed at construction and used on each Execute.
        /// </summary>
        private DataReference Entity;
        private string DataType;
        private List<string> AdditionalPrerequisites;
        
		/// <summary>
		/// Used for invoking Acquire Data.
		/// </summary>
		/// <param name="entity">Entity on which to acquire data.</param>
		/// <param name="dataType">Type of data to acquire.</param>
        public AcquireDataConnectionHelper(DataReference entity, string dataType)
        {
            Entity = entity;
            DataType = dataType;
            AdditionalPrerequisites = new List<string>();
        }
        
		/// <summary>
		/// Used for invoking Acquire Data.
		/// </summary>
		/// <param name="entity">Entity on which to acquire data.</param>
		/// <param name="dataType">Type of data to acquire.</param>
		/// <param name="additionalPrerequisites">List of systems whose connection to Acquire Data is a prerequisite for a data contribution connection from Acquire Data execution to occur</param>
        public AcquireDataConnectionHelper(DataReference entity, string dataType, List<string> additionalPrerequisites)
        {
            // A null prerequisite list is replaced by an empty one, so later code never sees null.
            Entity = entity;
            DataType = dataType;
            if (additionalPrerequisites != null)
            {
                AdditionalPrerequisites = additionalPrerequisites;
            }
            else
            {
                AdditionalPrerequisites = new List<string>();
            }
        }
        
		/// <summary>
		/// Executes Acquire Data operations.
		/// </summary>
		/// <param name="context">Command context.</param>
		/// <returns>A new Id for this connection, added to the transfer data of the entity.</returns>
        public Guid Execute(IFullContext context)
        {
            // The map key is the data type, so one TransferData per type is shared by all
            // connections of that type.
            TransferData data = FindTransferDataByName(context, Entity.Container, DataType);

            //Transfer data already exists, add a new guid for this new instance
            if (data != null)
            {
                // Reusing existing data avoids a duplicate-key failure from Dictionary.Add below;
                // only a new guid is recorded.
                Guid tempGuid = CreateAndSetGuid(data);
                return tempGuid;
            }
            else
            {
                data = new TransferData(DataType, AdditionalPrerequisites);
            }

            string type = context.Project.GetContainerType(Entity.Container);
            switch (type)
            {
                //Transfer the data to the model
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    {
                        GeneratedMeshDataObject meshData = DataTransferHelper.FindGeneratedMeshDataObject(context, Entity.Container);
                        meshData.transferDataMap.Add(DataType, data);

                        DataSourceHelper accessor = new DataSourceHelper(context);
                        // The model is flagged modified only once a "MechanicalModel" entity
                        // exists in it.
                        DataReference mechModelDataRef = accessor.GetEntity(Entity.Container, "MechanicalModel");
                        
                        if (mechModelDataRef != null)
                        {
                            StateSignaling.SignalModified(context, Entity.Container);
                        }
                    }
                    break;

                //Transfer the data to the setup
                case "Melmedex.Simulation.Core.Addin:SimulationSetup":
                    {
                        DynamicSetupData setupData = DataTransferHelper.FindSetupLevelDataObject(context, Entity.Container);
                        setupData.transferDataMap.Add(DataType, data);

                        StateSignaling.SignalModified(context, Entity.Container);
                    }
                    break;

                //Transfer the data to the result
                case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                    {
                        DynamicSolutionData solutionData = DataTransferHelper.FindSolutionLevelDataObject(context, Entity.Container);
                        solutionData.transferDataMap.Add(DataType, data);

                        //Do NOT modify solution when we acquire FS Solution
                        if (DataType != "MechanicalSolution")
                        {
                            //Signal modified of this activity
                            StateSignaling.SignalModified(context, Entity.Container);
                        }
                    }
                    break;

                //Transfer the data to the results
                case "Melmedex.Simulation.Core.Addin:SimulationResults":
                    {
                        DynamicResultData resultData = DataTransferHelper.FindResultsLevelDataObject(context, Entity.Container);
                        // Results receive the data without any modified signal.
                        resultData.transferDataMap.Add(DataType, data);
                    }
                    break;

                // For an unknown container type the new data is stored nowhere, yet a guid is
                // still returned.
                default:
                    break;
            }
			
			// The guid is added after the data is placed in its map, so the stored entry carries
			// it.
			return CreateAndSetGuid(data);
		}
		
		/// <summary>
		/// Creates a Guid for the connection and adds it to the TransferData guids.
		/// </summary>
		/// <param name="data">TransferData</param>
		/// <returns>Guid id of the connection that will be used to add data</returns>
		private Guid CreateAndSetGuid(TransferData data)
		{
			Guid newGuid = Guid.NewGuid();
			data.AddGuid(newGuid);
			return newGuid;
		}
	}
}
