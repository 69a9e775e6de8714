/*
 * Creates a new AQWA analysis system next to an existing one, found from the stable hash of its
 * model container. The owning system is resolved from that container. The analysis type chooses a
 * named schematic template, and the source system's model and geometry components are passed along
 * to be shared. For time-history analysis, its solution components are also queued as data
 * transfers into the new system. Creation goes through an asynchronous framework event, so Execute
 * returns before the new system exists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{

    /// <summary>
    /// New connected system creation (usually request from editor).  
    /// This will send back a Setup stable hash to the editor so it can use or add it.
    /// </summary>
    [Command("HashRequired", Exposure = ExposureLevel.MelmedexInternal, Namespace = "AQWA")]
    public partial class HashRequired : ICommand
    {
        /// <summary>Analysis type required.</summary>
        [Parameter]
        public string AnalysysType;

        /// <summary>Hash of Model component of system to be connected to.</summary>
        [Parameter]
        public string ModelHash;

        /// <summary>
        /// Nothing is created, and no error is raised, when no container matches the hash, the
        /// container has no owning system, or AnalysysType is neither of the two recognised
        /// strings.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var _commandContext = context;
            var modelContainerType = "Melmedex.AQWA.CoreAddin:AqwaModel";

            // The lookup is limited to the AQWA model container type, so a hash belonging to
            // another kind of container yields null and ends the command here.
            DataContainerReference aqwaModelContainerRef = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, ModelHash, modelContainerType);
            if (aqwaModelContainerRef != null)
            {
                DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(_commandContext, aqwaModelContainerRef);
                if (systemRef != null)
                {
                    DataReference Template = null;

                    // The comparison is exact and case-sensitive, so any other spelling of the
                    // analysis type falls through both branches.
                    if (AnalysysType == "HydroDiffractionRadiation")
                    {
                        var schematic = _commandContext.Project.GetStaticContainer("Schematic");
                        // The schematic read lock is held only while templates are scanned, and it
                        // is released before the system components are read.
                        using (var containerReadLock = _commandContext.ContainerReadLock(schematic))
                        {
                            foreach (var dr in _commandContext.Project.GetDataReferencesByType(schematic, "Template"))
                            {
                                // The first template whose display name matches exactly is taken.
                                // If none matches, Template stays null when it is passed on.
                                if (dr.Name == "Hydrodynamic Diffraction (AQWA)")
                                {
                                    Template = dr;
                                    break;
                                }
                            }
                        }
                        DataContainerReference AqwaSetup = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", _commandContext, systemRef);

                        List<DataReference> ShareList = new List<DataReference>();
                        ShareList.Clear();

                        DataSourceHelper dataSourceTool = new DataSourceHelper(_commandContext);
                        // Each component's DataContainer property gives the container whose type
                        // string decides whether that component is shared.
                        List<DataReference> SysCompt = DataModelHelper.GetProperty<List<DataReference>>(_commandContext, systemRef, "Components");
                        foreach (DataReference dr in SysCompt)
                        {
                            DataContainerReference drr = DataModelHelper.GetProperty<DataContainerReference>(_commandContext, dr, "DataContainer");
                            string drrType = _commandContext.Project.GetContainerType(drr);
                            // Only AQWA model and the two geometry container types are shared. For
                            // example, a system with geometry, model, setup and solution
                            // components contributes two entries to ShareList.
                            if (drrType == "Melmedex.AQWA.CoreAddin:AqwaModel" ||
                                drrType == "Melmedex.Simulation.DataModel.Addin:Geometry" ||
                                drrType == "Melmedex.DesignModeler.Core.Addin:Geometry")
                            {
                                ShareList.Add(dr);
                            }

                        }

                        //this project will be the subject of a Cut and Paste being performed by workbench, so we
                        //need to perform the activity @ the last action of the event/action pair.

                        DataReference relativeTo = systemRef;

                        // The lambda captures the context, template, system and share list, and
                        // runs when the framework raises the event. PositionType.AfterTarget with
                        // relativeTo places the new system after the source system. This branch
                        // passes the fixed name "AQW" and no data transfers.
                        RemotingEventHelper.FrameworkAsynchronousEvent(
                                                () => Melmedex.ProjectSchematic.Commands.CreateSystemCommand.InvokeAsync(_commandContext, Template, "AQW", systemRef, ShareList, null, null, ProjectSchematic.PositionType.AfterTarget, relativeTo)
                               );

                    }
                    else if (AnalysysType == "HydroTimeHistory")
                    {
                        var schematic = _commandContext.Project.GetStaticContainer("Schematic");
                        using (var containerReadLock = _commandContext.ContainerReadLock(schematic))
                        {
                            foreach (var dr in _commandContext.Project.GetDataReferencesByType(schematic, "Template"))
                            {
                                if (dr.Name == "Hydrodynamic Response (AQWA)")
                                {
                                    Template = dr;
                                    break;
                                }
                            }
                        }
                        DataContainerReference AqwaSetup = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", _commandContext, systemRef);

                        // Each transfer spec pairs a source solution component with the template
                        // component that receives its data.
                        var dataTransToList = new List<ProjectSchematic.Commands.TransferDataToNewComponentSpec>();
                        List<DataReference> ShareList = new List<DataReference>();
                        ShareList.Clear();

                        DataSourceHelper dataSourceTool = new DataSourceHelper(_commandContext);
                        List<DataReference> SysCompt = DataModelHelper.GetProperty<List<DataReference>>(_commandContext, systemRef, "Components");
                        // Template components come back as one list per cell. The indexing on the
                        // next line throws ArgumentOutOfRangeException if the template has fewer
                        // than three cells or its third cell is empty.
                        List<List<DataReference>> TemplateCompt = DataModelHelper.GetProperty<List<List<DataReference>>>(_commandContext, Template, "Components");
                        DataReference targetToShare = TemplateCompt[2][0]; // three cells array of list, solution at 2
                        foreach (DataReference dr in SysCompt)
                        {
                            DataContainerReference drr = DataModelHelper.GetProperty<DataContainerReference>(_commandContext, dr, "DataContainer");
                            string drrType = _commandContext.Project.GetContainerType(drr);
                            if (drrType == "Melmedex.AQWA.CoreAddin:AqwaModel" ||
                                drrType == "Melmedex.Simulation.DataModel.Addin:Geometry" ||
                                drrType == "Melmedex.DesignModeler.Core.Addin:Geometry")
                            {
                                ShareList.Add(dr);
                            }
                            // Solution components are not shared. Each one instead adds a transfer
                            // spec targeting the same template component, so two solutions would
                            // give two specs with one target.
                            if (drrType == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                            {
                                dataTransToList.Add(new ProjectSchematic.Commands.TransferDataToNewComponentSpec(dr, targetToShare));
                            }


                        }

                        //this project will be the subject of a Cut and Paste being performed by workbench, so we
                        //need to perform the activity @ the last action of the event/action pair.

                        DataReference relativeTo = systemRef;

                        // Unlike the diffraction branch, this call names the system from
                        // Template.BaseName and passes the transfer list along with the share
                        // list.
                        RemotingEventHelper.FrameworkAsynchronousEvent(
                                                () => Melmedex.ProjectSchematic.Commands.CreateSystemCommand.InvokeAsync(_commandContext, Template, Template.BaseName, systemRef, ShareList, dataTransToList, null, ProjectSchematic.PositionType.AfterTarget, relativeTo)
                               );

                    }

                }

            }


        }

    }
}
