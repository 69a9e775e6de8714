/*
 * Clones an AQWA setup cell: it creates a new setup container, replicates the data objects of the
 * source container into it, and then rewrites the hash and state properties on the new AqwaSetup
 * entity. Execute does these steps in order, and each step reads the container that the previous
 * step produced or filled. DuplicateParameters is a separate public method. It recreates each
 * input or output parameter of one container, binding it to the matching APDLParameterData in
 * another container. Execute does not call it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This is the CloneSetup class definition
    /// </summary>
    [Command("CloneSetup", Namespace = "AQWA",
        Exposure = ExposureLevel.Private)]
    public partial class CloneSetup : ICommand
    {
        /// <summary>
        /// Name given to the new setup cell when it is created.
        /// </summary>
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Passed to the replicator. A non-empty map also changes how the new setup's states and
        /// CopiedFromHash are set below.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {

            //Create new Setup container
            Output<DataContainerReference> output = new Output<DataContainerReference>();
            // Blocks until the cell exists, so output.Get() afterwards returns the new container.
            CreateSetupCellInvoker.InvokeAndWait(context, Name, output);
            if (CreatedContainer != null)
            {
                // CreatedContainer is optional and is only set when the caller supplies it.
                CreatedContainer.Set(output.Get());
            }

            //Identify the DataSource of this Setup

            DataSourceHelper myDSH = new DataSourceHelper(context);

            //create a container object for the new container, and one for the one we are cloning
            DataObjectContainer myNewDOC = (DataObjectContainer) context.Project.GetContainerObject(output.Get(), AQWACommandsStringConstants.MagicKey);
            DataObjectContainer myOldDOC = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);

            StandardDataObjectReplicator replicator = new StandardDataObjectReplicator(myOldDOC, myNewDOC, context.Project);
            // Copies the source container's data objects into the new one, passing the upstream
            // map through to the replicator.
            replicator.LockAndReplicateAll(context, UpstreamContainerMap);


            DataContainerReference newContainer = output.Get();


            if (output != null)
            {
                // Both lookups find the AqwaSetup entity by type name. Only newSetup is
                // null-checked before it is written.
                DataReference oldSetup = myDSH.GetEntity(myOldDOC.ContainerReference, "AqwaSetup");
                DataReference newSetup = myDSH.GetEntity(myNewDOC.ContainerReference, "AqwaSetup");



                string OldHash = DataModelHelper.GetProperty<string>(context, oldSetup, "StableHash");
                string OldOldHash = DataModelHelper.GetProperty<string>(context, oldSetup, "OldStableHash");
                // A setup that has never been cloned has no OldStableHash. Its current StableHash
                // therefore becomes the origin hash carried into the clone.
                if (string.IsNullOrEmpty(OldOldHash)) { OldOldHash = OldHash; } //First time, they will be null

                Melmedex.ProjectSchematic.State OldState=State.UpToDate, Setupstate=State.UpToDate;

                // With upstream containers, the states come from the setups and CopiedFromHash
                // becomes "??". With none, both states stay UpToDate and OldHash keeps the source
                // StableHash.
                if (UpstreamContainerMap.Count > 0)
                { 
                    OldState=DataModelHelper.GetProperty<Melmedex.ProjectSchematic.State>(context, oldSetup, "SavedState");
                    Setupstate=DataModelHelper.GetProperty<Melmedex.ProjectSchematic.State>(context, newSetup, "State");
                    OldHash = "??";
                }
                Guid MyGuid= System.Guid.NewGuid();
                // Takes the first eight characters of a GUID string and appends "Setup", for
                // example "3f2a9c1b" plus "Setup" gives "3f2a9c1bSetup".
                string NewSetupHash = (MyGuid.ToString()).Substring(0, 8) + "Setup";
                string NewModelHash = System.Guid.NewGuid().ToString();

                if (newSetup != null)
                {
                    DataModelHelper.SetProperty<string>(context, newSetup, "ModelHash", NewModelHash);
                    DataModelHelper.SetProperty<string>(context, newSetup, "OldStableHash", OldOldHash);
                    DataModelHelper.SetProperty<string>(context, newSetup, "StableHash", NewSetupHash);
                    DataModelHelper.SetProperty<string>(context, newSetup, "CopiedFromHash", OldHash);
                    // The states are written crosswise: State gets the source setup's SavedState,
                    // and SavedState gets the value the new setup's State held after replication.
                    DataModelHelper.SetProperty<State>(context, newSetup, "State", OldState);
                    DataModelHelper.SetProperty<State>(context, newSetup, "SavedState", Setupstate);
                    CoreAddin.AdjustDuplicateCellState(context, Container, newContainer);
                    // Applies OldState as the result state of the new container, after the
                    // duplicate-cell adjustment.
                    HelperClasses.StateHelper.SetResultState(context, OldState, myNewDOC.ContainerReference);
                }
            }
        }

        /// <summary>
        /// For each parameter in sourceContainer, creates a parameter with the same name and
        /// expression in newContainer. Output parameters stay outputs and inputs stay inputs.
        /// </summary>
        public void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer, DataContainerReference newContainer)
        {

            //identify parameters in source container
            DataReferenceSet parameters = GetParametersForContainerQuery.InvokeAndWait(context, sourceContainer);


            // Each entity entry of a parameter produces one new parameter. A parameter linked to
            // two entities is therefore created twice.
            foreach (DataReference param in parameters)
            {
                
                //get parameter properties
                 ParameterizedEntityPropertiesCollection entityProperties = 
                                    GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, param, sourceContainer);

                //Output or input?
                bool isOutput = DataModelHelper.GetProperty<bool>(context, param, "IsOutput");
                

                //expression
                foreach (KeyValuePair<DataReference, List<string>> entityKeyValue in entityProperties)
                {
                    DataReference DataRef = entityKeyValue.Key;
                    // Only the first string in the list is used as the expression. An empty list
                    // would throw here.
                    string expression = entityKeyValue.Value[0];
                    DataReference apdlData = null;

                    // The read lock is held only while the new container's APDLParameterData
                    // entries are scanned.
                    using (((IReadLockContainer)context).ContainerReadLock(newContainer))
                    {
                        foreach (DataReference d in context.Project.GetDataReferencesByType(newContainer, "APDLParameterData"))
                        {
                            // Matches by BaseName and takes the first match. If nothing matches,
                            // apdlData stays null and is passed on as null.
                            if (d.BaseName == DataRef.BaseName)
                            {
                                apdlData = d;
                                break;
                            }
                        }


                    } //using

                    
                    string newParamName = param.Name;

                    if (isOutput) 
                    {
                        CreateOutputParameterCommand.InvokeAndWait(context, newParamName, apdlData, expression);
                    }
                    else
                    {
                        CreateInputParameterCommand.InvokeAndWait(context, newParamName, apdlData, expression);
                    }
                }
            }
        }
    }
}
