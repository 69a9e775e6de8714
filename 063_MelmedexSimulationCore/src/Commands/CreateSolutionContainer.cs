/*
 * Creates a simulation solution container in the project and fills it with the data objects that
 * describe and hold one system's solution. ExecuteCommand adds the container and resolves a system
 * class, first from the first "SystemName" entry in AllSystemProperties and otherwise from all the
 * properties. It then builds a SystemTypeObject, whose entity-type strings and delimited type
 * combination name the solution data objects, solver output provider, settings and remote update
 * storage created after it. Expert and extended settings are created last, under a write lock. The
 * static CreateDataObjects overloads add a solution object to a container that already has its
 * SystemTypeObject.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Preference.Queries;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
#pragma warning disable // SuppressCompilerWarnings
	[Command("CreateSolutionContainer", Namespace = "Mechanical", Exposure = (ExposureLevel) 3)]
	public class CreateSolutionContainer : CommandHelper
	{
		[Parameter]
		public string Name;
		
		[Parameter]
		public DataReference System;
		
		[Parameter]
		public Output<DataContainerReference> CreatedContainer;
		
		[Parameter]
		public SystemPropertyDictionary AllSystemProperties;
		
		public override void ExecuteCommand(IFullContext context)
		{
			// 1. Create a new solution container
			DataObjectContainer solutionContainer = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationSolution");		
			
			DataContainerReference solutionContainerReference = context.Project.AddContainer(solutionContainer, Name, SimulationStringConstants.szMagicKey);
			
			List<string> systemName;
			// TryGetValue leaves systemName null when the key is missing, which the following
			// check treats the same as an empty list.
			AllSystemProperties.TryGetValue("SystemName", out systemName);
			
			Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.SystemClass systemClass = null;
			
			if(systemName != null && systemName.Count > 0)
			{
				systemClass = Addin.SystemHandler.GetSystem(systemName[0]);
			}
			
			// The fallback runs both when no system name was given and when the handler returns no
			// system for the given name.
			if(systemClass == null)
			{
			    systemClass = TemplatePropertyRetriever.GetSystemType(AllSystemProperties);
			}
			string systemTypeCombination = TemplatePropertyRetriever.GetSystemTypeCombination(systemClass);
			string delimitedSystemTypeCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemClass);
			
			// The system type object is built first because every later data object name uses its
			// delimited type combination.
			SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(context, "SystemClass for " + delimitedSystemTypeCombination, solutionContainer);
			systemTypeObject.AnalysisType = systemClass.Property("AnalysisType");
			systemTypeObject.PhysicsType = systemClass.Property("PhysicsType");
			systemTypeObject.SolverType = systemClass.Property("SolverType");
			Addin.UpdateDisplayStrings(systemClass, systemTypeObject);
			systemTypeObject.Id = systemClass.Id;
			systemTypeObject.SystemTypeCombination = systemTypeCombination;
			systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCombination;
			systemTypeObject.SetupEntityType = "SimulationSetup";
			systemTypeObject.SolutionEntityType = "SimulationSolution";
			systemTypeObject.ResultsEntityType = "SimulationResults";
			systemTypeObject.SetupDataEntityType = "MechanicalSetup";
			systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
			systemTypeObject.ResultsDataEntityType = "MechanicalResults";
			// SystemID comes from the system reference's "UniqueSystemDirectoryName" property, so
			// the System parameter must refer to an existing system.
			systemTypeObject.SystemName = this.System.Name;
			systemTypeObject.SystemID = DataModelHelper.GetProperty<string>(context, this.System, "UniqueSystemDirectoryName");
				
			// The entity type here is SolutionDataEntityType, set just above to
			// "MechanicalSolution"; this DynamicSolutionData holds the transferDataMap that the
			// data-transfer code searches for solution containers.
			SimDataModelHelper.CreateDataObject<DynamicSolutionData>(context, systemTypeObject.SolutionDataEntityType, "SolutionData for " + systemTypeObject.DelimitedSystemTypeCominbation, solutionContainer);
			
			SimDataModelHelper.CreateDataObject<DynamicSolutionDataInternal>(context, "SimulationSolutionDataInternal", "SolutionDataInternal for " + systemTypeObject.DelimitedSystemTypeCominbation, solutionContainer);
			
			// Create SimulationSolutionOutputProvider data object.
			SimulationSolutionOutputProviderHelper.CreateSimulationSolutionOutputProvider(context, solutionContainer);			
			
			SimulationSolutionSettingsEntity solutionSettings = SimDataModelHelper.CreateDataObject<SimulationSolutionSettingsEntity>(context, "SimulationSolutionSettingsEntity", solutionContainer);
			// Settings are filled from preferences right after creation, so each new solution
			// starts with the user's solve mode.
			InitializeSolutionSettingsFromPreferences(context, solutionSettings);
			
			SimDataModelHelper.CreateDataObject<RemoteUpdateInformationStorage>(context, "RemoteUpdateInformationStorage", solutionContainer);
			
			// Only these two settings objects are created while the new container is write-locked.
			using (context.ContainerWriteLock(solutionContainer.ContainerReference))
			{	
				//(1) Expert settings
				ExpertProperties.NewExpertProperties(solutionContainer, true);
				
				//(2) Extended settings for dp updates
				ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(solutionContainer);
			}
						
			// CreatedContainer is an optional output and is set only when the caller supplies it.
			if (CreatedContainer != null)
			{
				CreatedContainer.Set(solutionContainerReference);
			}
		}
		
		public override void ValidateArguments(IFullContext context)
		{}
		
		/// <summary>
		/// Reads the container object under a read lock, finds its system type with the
		/// GetSystemType query (taking the first result, if any) and binds it before creating the
		/// solution object.
		/// </summary>
		public static void CreateDataObjects(IFullContext context, DataContainerReference dcref)
		{
			DataObjectContainer container = null;
			using (context.ContainerReadLock(dcref))
			{
			    // The read lock covers only fetching the container object; data objects are
			    // created after it is released.
			    container = (DataObjectContainer)context.Project.GetContainerObject(dcref, SimulationStringConstants.szMagicKey);
			}
			DataReference systemTypeReference = GetSystemType.InvokeAndWait(context, dcref).TryFirst(); 
			SystemTypeObject systemTypeObject = DataModelHelper.TryBind<SystemTypeObject>(context,systemTypeReference);
			CreateDataObjects(context, container,systemTypeObject);
		}
		
		internal static void CreateDataObjects(IFullContext context, DataObjectContainer container,SystemTypeObject systemTypeObject)
		{
            // The entity type is SolutionEntityType, which ExecuteCommand sets to
            // "SimulationSolution" on the system type object.
            SimDataModelHelper.CreateDataObject<DynamicSolutionObject>(context, systemTypeObject.SolutionEntityType, "SolutionObject for " + systemTypeObject.DelimitedSystemTypeCominbation, container);
		}
		internal static void InitializeSolutionSettingsFromPreferences(IFullContext context, SimulationSolutionSettingsEntity solutionSettings)
		{
		    // The preference value is cast to a string array, and only its first element decides
		    // the mode.
		    string[] solutionProcessRunMode = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "SolutionProcessRunMode");
		    
		    // "Foreground" or "Background" selects the default local solve handler; any other
		    // value selects remote submission and leaves the solve manager and queue unset.
		    if (solutionProcessRunMode[0] == "Foreground" || solutionProcessRunMode[0] == "Background")
		    {
		        solutionSettings.UpdateOption = "Use application default";
		        solutionSettings.SolveProcessSetting = String.Empty;

		        // Holding SolveHandlersLock makes the manager and the queue come from the same
		        // handler state.
		        lock (Addin.StaticHelper.SolveHandlersLock)
		        {
		            solutionSettings.SolveManager = Addin.StaticHelper.SolveHandlers.GetSolveManager(Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName);
		            solutionSettings.Queue = Addin.StaticHelper.SolveHandlers.GetQueue(Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName);
		        }
		    }
		    else
		    {
		        solutionSettings.UpdateOption = "Submit to Remote Solve Manager";
		    }
		}
	}
}
