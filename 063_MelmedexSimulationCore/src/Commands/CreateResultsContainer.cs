/*
 * Creates a simulation results container, adds it to the project under the given name, and fills
 * it with a system-type object plus results-data, STL zip and external-model-output objects. The
 * system class comes from the addin's system handler, looked up by the first "SystemName" entry,
 * or else from all the system properties. Its analysis, physics and solver types, with fixed
 * entity-type names, are stored on the system-type object. The static helpers later rebind that
 * object from an existing container to add a results object of its recorded results entity type.
 */
using System.Collections.Generic;

using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.DataModel.StringConstants;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

using Melmedex.Utilities;

using Melmedex.Simulation.Core.Queries;
using Melmedex.Simulation.Core.DataModel;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    [Command( "CreateResultsContainer", Namespace = "Mechanical", Exposure = ExposureLevel.Internal )]
  public class CreateResultsContainer : CommandHelper
  {
    [Parameter]
    public string Name;

    [Parameter]
    public DataReference System;

    [Parameter]
    public Output<DataContainerReference> CreatedContainer;

    [Parameter]
    public SystemPropertyDictionary AllSystemProperties;

    public override void ExecuteCommand( IFullContext context )
    {
      // The same container instance that is added below is passed to every CreateDataObject call,
      // so the objects land in the registered container.
      var resultsContainer = Addin.CreateDataContainer( "Melmedex.Simulation.Core.Addin:SimulationResults" );
      var addedContainer = context.Project.AddContainer( resultsContainer, Name, SimulationStringConstants.szMagicKey );

      //Handle depending on whether the target system is available in the ComponentSystemHandler collection
      List<string> targetSystems;
      // When the key is absent, targetSystems stays null, which the check below handles; only the
      // first listed name is used.
      AllSystemProperties.TryGetValue( "SystemName", out targetSystems );
      TemplatesLoader.SystemClass systemClass = null;
      if ( targetSystems != null && targetSystems.Count != 0 )
      {
        systemClass = Addin.SystemHandler.GetSystem( targetSystems[0] );
      }

      //Get the template locally if it could not be retrieved
      if ( systemClass == null )
      {
        // Reached when no system name was given or the handler had no system of that name.
        systemClass = TemplatePropertyRetriever.GetSystemType( AllSystemProperties );
      }

      var combination = TemplatePropertyRetriever.GetSystemTypeCombination(systemClass);
      var delimitedCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(systemClass);
      // The object's name embeds the delimited combination, for example "SystemClass for "
      // followed by that string.
      var systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(context, "SystemClass for " + delimitedCombination, resultsContainer);

      //Includes AnalysisType + PhysicsType + SolverType
      var analysisType = systemClass.Property( "AnalysisType" );
      var physicsType = systemClass.Property( "PhysicsType" );
      var solverType = systemClass.Property( "SolverType" );

      systemTypeObject.AnalysisType = analysisType;
      systemTypeObject.PhysicsType = physicsType;
      systemTypeObject.SolverType = solverType;

      //Updates the display strings using the AnalysisType+PhysicsType+SolverType names
      Addin.UpdateDisplayStrings( systemClass, systemTypeObject );

      systemTypeObject.Id = systemClass.Id;

      systemTypeObject.SystemTypeCombination = combination;
      systemTypeObject.DelimitedSystemTypeCominbation = delimitedCombination;

      // These fixed names are read back later: ResultsDataEntityType names the data type created
      // below, and ResultsEntityType is used by the static CreateDataObjects.
      systemTypeObject.SetupEntityType = "SimulationSetup";
      systemTypeObject.SolutionEntityType = "SimulationSolution";
      systemTypeObject.ResultsEntityType = "SimulationResults";
      systemTypeObject.SetupDataEntityType = "MechanicalSetup";
      systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
      systemTypeObject.ResultsDataEntityType = "MechanicalResults";

      // System here is the command parameter field, not the .NET namespace.
      systemTypeObject.SystemName = System.Name;
      systemTypeObject.SystemID = DataModelHelper.GetProperty<string>( context, System, "UniqueSystemDirectoryName" );

      // Depends on ResultsDataEntityType being assigned above, since it supplies the data type to
      // create.
      SimDataModelHelper.CreateDataObject<DynamicResultData>(context, systemTypeObject.ResultsDataEntityType, "ResultsData for " + systemTypeObject.DelimitedSystemTypeCominbation, resultsContainer);
      SimDataModelHelper.CreateDataObject<SimulationResultsStlZip>(context, "SimulationResultsStlZip", resultsContainer);

      ExternalModelOutputProviderHelper.CreateDataObjectsForExternalModelOutputProvider(context, resultsContainer, analysisType, physicsType, solverType);

      //Update output
      if ( CreatedContainer != null )
      {
        CreatedContainer.Set( addedContainer );
      }
    }

    /// <summary>
    /// No argument checks are made before ExecuteCommand runs.
    /// </summary>
    public override void ValidateArguments( IFullContext context )
    {
    }

    /// <summary>
    /// The container object is read under a read lock that ends before the system-type query, so
    /// the later object creation runs outside that lock.
    /// </summary>
    public static void CreateDataObjects( IFullContext context, DataContainerReference dcref )
    {
      DataObjectContainer resultsContainer = null;
      using ( context.ContainerReadLock( dcref ) )
      {
        resultsContainer = ( DataObjectContainer ) context.Project.GetContainerObject( dcref, SimulationStringConstants.szMagicKey );
      }

      var systemTypeReference = GetSystemType.InvokeAndWait(context, dcref).TryFirst();

      SystemTypeObject systemTypeObject = DataModelHelper.TryBind<SystemTypeObject>(context, systemTypeReference);

      CreateDataObjects(context, resultsContainer, systemTypeObject);
    }

    /// <summary>
    /// Creates a results object whose type is the system type's ResultsEntityType,
    /// "SimulationResults" when ExecuteCommand made the object.
    /// </summary>
    internal static void CreateDataObjects( IFullContext context, DataObjectContainer container, SystemTypeObject systemTypeObject )
    {
      SimDataModelHelper.CreateDataObject<DynamicResultsObject>( context, systemTypeObject.ResultsEntityType, "ResultsObject for " + systemTypeObject.DelimitedSystemTypeCominbation, container );
    }
  }
}
