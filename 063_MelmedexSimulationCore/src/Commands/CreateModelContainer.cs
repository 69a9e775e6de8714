using System;
using System.Collections.Generic;
using System.Reflection;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic;

using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataSpecs;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;


namespace Melmedex.Simulation.Core.Commands
{
  [CommandAttribute("CreateModelContainer", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Global)]
  public partial class CreateModelContainer : CommandHelper
  {
    /// <summary>
    /// 
    ///  Name - the name of the container to create for this system.
    ///  System - the system that this container will wrap.
    ///  
    ///  Returns:
    ///  CreatedContainer - the created container.
    ///  AllSystemProperties - List of all system properties of the selected template
    /// </summary>
    [Melmedex.Core.Commands.Parameter]
    public String Name;

    [Melmedex.Core.Commands.Parameter]
    public Melmedex.Core.DataModel.DataReference System;

    [Melmedex.Core.Commands.Parameter]
    public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;

    [Melmedex.Core.Commands.Parameter]
    public SystemPropertyDictionary AllSystemProperties;

    public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
    {
      // This is the command name to run out of the shell
      // example command calls:
      // CreateModelContainer
       
      // create the new mechanical data library
      DataObjectContainer newContainer = this.Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationModel");

      // The container is registered with the project under the given Name before any data objects
      // are created in it; the same key constant is used later to read the container object back.
      DataContainerReference dcref = context.Project.AddContainer(newContainer, Name, SimulationStringConstants.szMagicKey);

      SimulationConnection connection = SimDataModelHelper.CreateDataObject<SimulationConnection>(context,"SimulationConnection" , newContainer);
      
      // Get the SystemTypeObject that needs to get written. This object has the three different string types - analysis, physics
      // and solver types.
      List<string> keys;
      // TryGetValue leaves keys null when "SystemName" is missing; the check below handles both
      // null and an empty list.
      this.AllSystemProperties.TryGetValue("SystemName", out keys);
      TemplatesLoader.SystemClass system = null;
      if ((keys != null) && (keys.Count != 0))
      {
        system = Addin.SystemHandler.GetSystem(keys[0]);
      }
      // Falls back to deriving the system class from the full property set when "SystemName" is
      // absent, has an empty list, or names a system the handler does not know; only the first
      // entry of the "SystemName" list is ever used.
      if (system == null)
      {
        // This will only happen if for some reason the UI passes incorrect 
        // arguments in the command or nobody uses the GUI to create a BlankSim system
        system = TemplatePropertyRetriever.GetSystemType(this.AllSystemProperties);
      }

      // The return value is discarded here; the delimited combination on the next line is what
      // names the SystemTypeObject, so the object's name depends on the analysis, physics and
      // solver types of the resolved system.
      TemplatePropertyRetriever.GetSystemTypeCombination(system);
      string systemTypeCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(system);
      
      var systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(context, ("SystemClass for " + systemTypeCombination), newContainer);

      systemTypeObject.AnalysisType = system.Property("AnalysisType");
      systemTypeObject.PhysicsType = system.Property("PhysicsType");
      systemTypeObject.SolverType = system.Property("SolverType");

      Addin.UpdateDisplayStrings(system, systemTypeObject);
      // The Id is copied after the display strings are updated, so it reflects the resolved system
      // regardless of which path found it.
      systemTypeObject.Id = system.Id;

      systemTypeObject.SetupEntityType = "SimulationSetup";
      systemTypeObject.SolutionEntityType = "SimulationSolution";
      systemTypeObject.ResultsEntityType = "SimulationResults";

      // The entity types name the Simulation containers, while the data entity types name the
      // Mechanical objects stored in them; both sets are fixed for every system this command
      // creates.
      systemTypeObject.SetupDataEntityType = "MechanicalSetup";
      systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
      systemTypeObject.ResultsDataEntityType = "MechanicalResults";

      systemTypeObject.SystemName = System.Name;
      // SystemID comes from the wrapped system's "UniqueSystemDirectoryName" property, not from
      // the template system resolved above.
      systemTypeObject.SystemID = DataModelHelper.GetProperty<string>(context, System, "UniqueSystemDirectoryName");

      // These objects are always created fresh here; the Create... helpers below create the same
      // types only when missing.
      SimDataModelHelper.CreateDataObject<SimulationMeshDataObject>(context, "SimulationMeshDataObject", newContainer);

      SimDataModelHelper.CreateDataObject<SimulationEngineeringDataObject>(context,"SimulationEngineeringDataObject",  newContainer);

      SimDataModelHelper.CreateDataObject<SimulationModelGeneratedMeshDataObject>(context,"SimulationModelGeneratedMesh",  newContainer);

      SimDataModelHelper.CreateDataObject<SimulationModelGeneratedPMDBDataObject>(context,"SimulationModelGeneratedPMDB",  newContainer);

      SimDataModelHelper.CreateDataObject<ModelOutputSettingsForACP>(context, "ModelOutputSettingsForACP", newContainer);

      SimDataModelHelper.CreateDataObject<OutputsGeneratedManager>(context, "OutputsGeneratedManagerObject", newContainer);

      SimDataModelHelper.CreateDataObject<SimulationMeshProperties>(context, "SimulationMeshProperties", newContainer);

      // This is passed out - if we are being called by the parameter behavior, we will need this
      // to set the proper parameter
      if( CreatedContainer != null )
        CreatedContainer.Set(dcref);

      // The application manager is initialized only after every data object exists in the
      // container.
      if (Addin.ShouldUseApplicationManager(context))
      {
        Addin.InitializeApplicationManager(context);        
      }
    }

    public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
    {
    }

    static public void CreateDataObjects(Melmedex.Core.Commands.IFullContext context, DataContainerReference dcref)
    {
      DataSourceHelper dsHelper = new DataSourceHelper(context);
      // Callers may pass a reference to a container of another type; in that case the Simulation
      // Model container that feeds it is looked up instead, so the entity search below always runs
      // against a SimulationModel container.
      if (context.Project.GetContainerType(dcref) != "Melmedex.Simulation.Core.Addin:SimulationModel")
        dcref = dsHelper.GetSourceContainer(dcref, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

      DataReference dataRef = dsHelper.GetEntity(dcref, "MechanicalModel", null);
      // The MechanicalModel object is created only when no entity of that name exists yet, so
      // calling this more than once does not add a second one.
      if (dataRef == null)
      {
        DataObjectContainer myContainer = null;
        // The container object is fetched under a read lock on the reference, but the lock is
        // released before the data object is created in it.
        using (context.ContainerReadLock(dcref))
        {
          myContainer = (DataObjectContainer)context.Project.GetContainerObject(dcref, SimulationStringConstants.szMagicKey);
        }
        CreateDataObjects(context, myContainer);
      }
    }
    /// <summary>
    /// Method to create all necessary DataObjects needed by a Simulation Model SDA 
    /// </summary>
    /// <param name="context">The context of the command being run.</param>
    /// <param name="container">The container within the project the data will be written to.</param>
    static public void CreateDataObjects(Melmedex.Core.Commands.IFullContext context, DataObjectContainer container)
    {
      // Create the Mechanical Model data object that currently is the core object that Mechanical needs
      // in order for the add in to be recognized as a Mechanical model.
      var modelLevelDataObject = SimDataModelHelper.CreateDataObject<ModelLevelDataObject>(context, "MechanicalModel", container);              
    }

    static public void CreateSimulationEngineeringData( Melmedex.Core.Commands.IFullContext context, DataContainerReference containerRef)
    {
      // Each of these helpers first looks for an existing object of the type and creates one only
      // if none is found, so they can be run on containers made before that type was part of the
      // set created in ExecuteCommand.
      DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);
      SimulationEngineeringDataObject engContextRoot = Addin.GetDataObject<SimulationEngineeringDataObject>(container);
      if (engContextRoot == null)
      {
        engContextRoot = SimDataModelHelper.CreateDataObject<SimulationEngineeringDataObject>(context,"SimulationEngineeringDataObject", container);
      }
    }

    static public void CreateSimulationModelGeneratedMeshData(Melmedex.Core.Commands.IFullContext context, DataContainerReference containerRef)
    {
      DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);
      SimulationModelGeneratedMeshDataObject meshContextRoot = Addin.GetDataObject<SimulationModelGeneratedMeshDataObject>(container);
      if (meshContextRoot == null)
      {
        meshContextRoot = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedMeshDataObject>(context,"SimulationModelGeneratedMesh", container);
      }
    }

    static public void CreateSimulationModelGeneratedPMDBData( Melmedex.Core.Commands.IFullContext context, DataContainerReference containerRef)
    {
      DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);
      SimulationModelGeneratedPMDBDataObject pmdbContextRoot = Addin.GetDataObject<SimulationModelGeneratedPMDBDataObject>(container);
      if (pmdbContextRoot == null)
      {
        pmdbContextRoot = SimDataModelHelper.CreateDataObject<SimulationModelGeneratedPMDBDataObject>(context,"SimulationModelGeneratedPMDB", container);
      }
    }

    static public void CreateSimulationMeshProperties(Melmedex.Core.Commands.IFullContext context, DataContainerReference containerRef) 
    {    
      DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);
      SimulationMeshProperties meshSetupProps = Addin.GetDataObject<SimulationMeshProperties>(container);

      //If mesh root object does not exist, create it.
      if (meshSetupProps == null)
      {
        meshSetupProps = SimDataModelHelper.CreateDataObject<SimulationMeshProperties>(context,"SimulationMeshProperties", container);
      }      
    }

  }
}
