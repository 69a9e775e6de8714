/*
 * Creates a simulation setup data container, registers it in the project and fills it with the
 * data objects a setup needs. ExecuteCommand resolves a SystemClass, copies its analysis, physics
 * and solver settings into a SystemTypeObject, and then adds setup data, coupling and design
 * assessment objects to the same container. Unless the call comes from duplication, it then strips
 * volatile keys from the Attributes of the system and of the template it was created from. The
 * static CreateDataObjects overloads later add a DynamicSetupObject to an existing setup container
 * and flag it as SetupOnly when the setup ends its system.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Utilities;
using System;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using System.Collections.Generic;
using SystemCouplingDataTransferProvider = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using System.Linq;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("CreateSetupContainer", Namespace = "Mechanical", Exposure = ExposureLevel.Protected)]
    public class CreateSetupContainer : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary> Name of the setup. </summary>
        [Parameter]
        public string Name;

        /// <summary> DataReference of the system in the "Overview", if any. </summary>
        [Parameter(IsOptional = true)]
        public DataReference System;

        /// <summary> Output of the Setup container reference </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>A dictionary of all system properties</summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>A flag indicating whether this command invocation is from the Duplicate command used to duplicate the setup</summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool FromDuplicate;

        public override void ExecuteCommand(IFullContext context)
        {
            // create datacontainer
            DataObjectContainer datacontainer = Addin.CreateDataContainer("Melmedex.Simulation.Core.Addin:SimulationSetup");

            // The returned reference is what CreatedContainer publishes, and szMagicKey is the
            // same key CreateDataObjects uses to fetch the container object back.
            DataContainerReference cref = context.Project.AddContainer(datacontainer, Name, SimulationStringConstants.szMagicKey);

            List<string> l;
            // If the key is absent, TryGetValue leaves l null, which the check below handles.
            AllSystemProperties.TryGetValue("SystemName", out l);

            SystemClass system = null;


            if (l != null && l.Count > 0)
            {
                // Only the first name in the list is looked up; any further entries are ignored.
                system = Addin.SystemHandler.GetSystem(l[0]);
            }

            // Fall back to the system type derived from the properties when the lookup by name yields nothing
            if (system == null)
                system = TemplatePropertyRetriever.GetSystemType(AllSystemProperties);

            String systemTypeCombination = TemplatePropertyRetriever.GetSystemTypeCombination(system);
            // The delimited form is used in object names such as "SystemClass for " plus this
            // string and "SetupData for " plus this string.
            String delimitedSystemTypeCombination = TemplatePropertyRetriever.GetDelimitedSystemTypeCombination(system);

            SystemTypeObject systemTypeObject = SimDataModelHelper.CreateDataObject<SystemTypeObject>(context, "SystemClass for " + delimitedSystemTypeCombination, datacontainer);

            systemTypeObject.AnalysisType = system.Property("AnalysisType");
            systemTypeObject.PhysicsType = system.Property("PhysicsType");
            systemTypeObject.SolverType = system.Property("SolverType");

            Addin.UpdateDisplayStrings(system, systemTypeObject);

            systemTypeObject.Id = system.Id;
            systemTypeObject.SystemTypeCombination = systemTypeCombination;
            systemTypeObject.DelimitedSystemTypeCominbation = delimitedSystemTypeCombination;
            systemTypeObject.SetupEntityType = "SimulationSetup";
            systemTypeObject.SolutionEntityType = "SimulationSolution";
            systemTypeObject.ResultsEntityType = "SimulationResults";
            systemTypeObject.SetupDataEntityType = "MechanicalSetup";
            systemTypeObject.SolutionDataEntityType = "MechanicalSolution";
            systemTypeObject.ResultsDataEntityType = "MechanicalResults";
            // System is optional, so without it the name is stored as an empty string.
            systemTypeObject.SystemName = System != null ? System.Name : "";
            // Precondition: AllSystemProperties must hold "UniqueSystemDirectoryName" with at
            // least one value, since the indexer throws on a missing key and First throws on an
            // empty list.
            systemTypeObject.SystemID = AllSystemProperties["UniqueSystemDirectoryName"].First();

            // Only MechanicalMultiphysics systems get a dynamic physics type object, seeded with
            // the system's default physics type.
            if (system.PhysicsType == "MechanicalMultiphysics")
            {
                // Add the physics type to the datacontainer.  Note: the parent
                // class SystemType must also have the Physics type -- can't do that here because we don't know
                // it until after the user has chosen.  (chicken-or-egg problem).
                using (context.ContainerWriteLock(datacontainer.ContainerReference))
                {
                    // The object is built with datacontainer as its container while the
                    // container's write lock is held.
                    DynamicPhysicsTypeObject dynamicPhysicsType = new DynamicPhysicsTypeObject(system.DefaultPhysicsType, "PhysicsType", datacontainer);
                }
            }

            // The entity type comes from SetupDataEntityType, which was set to "MechanicalSetup"
            // above.
            SimDataModelHelper.CreateDataObject<DynamicSetupData>(context, systemTypeObject.SetupDataEntityType, "SetupData for " + systemTypeObject.DelimitedSystemTypeCominbation, datacontainer);

            // Add SystemCouplingDataTransferAttributes
            SimDataModelHelper.CreateDataObject<SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider>(context, "Setup Coupling Data", datacontainer);

            //Creating default property for DesignAssessmentSetupSettings
            DesignAssessmentSetupSettingsEntity designAssessmentSetupSettingObject = SimDataModelHelper.CreateDataObject<DesignAssessmentSetupSettingsEntity>(context, "DesignAssessmentSetupSettingsType", datacontainer);
            // Both settings start as empty strings rather than unset values.
            designAssessmentSetupSettingObject.SolverTarget = "";
            designAssessmentSetupSettingObject.UserAttributeFile = "";

            // Output is filled only after every data object exists in the container.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(cref);
            }

            // A setup created by duplication keeps the volatile attributes; all other creations
            // consume them here.
            if (!FromDuplicate)
            {
                DestroyVolatileSystemProperties(context);
            }
        }


        /// <summary>
        /// Reads the Attributes dictionary of System, removes the volatile keys and writes it back
        /// with SetProperty. It then does the same for the reference in its CreatedFromTemplate
        /// property, if present.
        /// </summary>
        private void DestroyVolatileSystemProperties(IFullContext context)
        {
            // With no System argument there is nothing to clean, and the template is not consulted
            // either.
            if (System == null)
                return;

            Dictionary<string, string> sysAtts = DataModelHelper.GetProperty<Dictionary<string, string>>(context, System, "Attributes");
            if (sysAtts != null)
            {
                RemoveAtts(sysAtts);
                DataModelHelper.SetProperty(context, System, "Attributes", sysAtts);
            }

            DataReference sysTemplate = DataModelHelper.GetProperty<DataReference>(context, System, "CreatedFromTemplate");

            if (sysTemplate != null)
            {
                Dictionary<string, string> template = DataModelHelper.GetProperty<Dictionary<string, string>>(context, sysTemplate, "Attributes");
                if (template != null)
                {
                    RemoveAtts(template);
                    DataModelHelper.SetProperty(context, sysTemplate, "Attributes", template);
                }
            }
        }

        private void RemoveAtts(Dictionary<string, string> atts)
        {
            // The formatted key is "VOLATILE:NumUpstreamSteadyStateThermal", and it is built the
            // same way for both the check and the removal.
            if (atts.ContainsKey(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:")))
            {
                atts.Remove(string.Format("{0}NumUpstreamSteadyStateThermal", "VOLATILE:"));
            }
            
            if (atts.ContainsKey(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:")))
            {
                atts.Remove(string.Format("{0}NumUpstreamTransientThermal", "VOLATILE:"));
            }

            // These two keys carry no "VOLATILE:" prefix and are matched exactly.
            if (atts.ContainsKey("DeleteImportedLoad"))
            {
                atts.Remove("DeleteImportedLoad");
            }

            if (atts.ContainsKey("AlreadyInSystem"))
            {
                atts.Remove("AlreadyInSystem");
            }
        }

        /// <summary>
        /// No argument checks are made, so missing required inputs surface as exceptions during
        /// execution.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>
        /// Fetches the container object under a read lock, finds the SystemTypeObject through the
        /// GetSystemType query and delegates to the overload below.
        /// </summary>
        public static void CreateDataObjects(IFullContext context, DataContainerReference dcref)
        {
            DataObjectContainer datacontainer = null;
            using (context.ContainerReadLock(dcref))
            {
                datacontainer = (DataObjectContainer)context.Project.GetContainerObject(dcref, SimulationStringConstants.szMagicKey);
            }

            // Only the first reference returned by the query is used.
            DataReference systemRef = GetSystemType.InvokeAndWait(context, dcref).TryFirst<DataReference>();

            SystemTypeObject systemTypeObject = systemRef.TryBind<SystemTypeObject>(context);

            CreateDataObjects(context, datacontainer, systemTypeObject);
        }

        /// <summary>
        /// Creates the DynamicSetupObject named from the system type combination, then looks up the
        /// SystemClass by the stored Id to decide whether to set SetupOnly.
        /// </summary>
        public static void CreateDataObjects(IFullContext context, DataObjectContainer container, SystemTypeObject systemTypeObject)
        {
            DynamicSetupObject setupObject = SimDataModelHelper.CreateDataObject<DynamicSetupObject>(context, systemTypeObject.SetupEntityType, "SetupObject for " + systemTypeObject.DelimitedSystemTypeCominbation, container);
            SystemClass systemClass = null;
            systemClass = Addin.SystemHandler.GetSystem(systemTypeObject.Id);
            // Because && binds tighter than ||, this reads as (LastCell is set and starts with
            // "SimulationSetupCellTemplate_") or the setup is the last component. For example, a
            // null LastCell still sets SetupOnly if SetupIsLastCellInSystem returns true.
            if (systemClass.LastCell != null && systemClass.LastCell.StartsWith("SimulationSetupCellTemplate_")  ||  SetupIsLastCellInSystem(context, container.ContainerReference))
            {
                DataModelHelper.SetProperty(context, setupObject.GetDataReference(), "SetupOnly", true);
            }
        }

        //The only time this code has an effect is when a system without a setup is imported.
        private static bool SetupIsLastCellInSystem(Melmedex.Core.Commands.IFullContext context, DataContainerReference setupContainer)
        {
            // Finds the system owning the setup container, takes the last entry of its Components
            // list and compares that component's DataContainer to the setup container. If the
            // system, the list or its last entry is missing, the method returns false.
            DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, setupContainer);
            if (systemRef != null)
            {
                List<DataReference> mps = systemRef.GetProperty<List<DataReference>>(context, "Components");
                if (mps != null)
                {
                    DataReference mp = mps.TryLast();
                    if (mp != null)
                    {
                        DataContainerReference dcRef = mp.GetProperty<DataContainerReference>(context, "DataContainer");
                        // True only when the final component's container is this setup container,
                        // meaning no cell follows the setup.
                        return dcRef == setupContainer;
                    }
                }
            }
            return false;
        }
    }
}
