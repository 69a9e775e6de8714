/*
 * Works out a schematic state and a quick-help ID for a component from the source data objects in
 * its container, and returns them through State. It starts from the state given in DefaultState
 * and reads each data reference in the container under a read lock. For each SourceDataObject it
 * raises the state to that object's override state when that is higher. It then builds the help ID
 * from the object's own message, or from a suffix chosen by the pending flag or the state. The
 * state carries the highest value seen so far, but each matching object overwrites the result, so
 * the last one decides the help ID.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.CFX.Foundation.Queries
{
    [QueryAttribute("GetCellState", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
    public class GetCellStateQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Dictionary<string, object> DefaultState;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<ComponentState> State;

        /// <summary>
        /// This is a callback function to determine special cell states
        /// as required.
        /// </summary>
        /// <param name="context">The associated query context.</param>
        public void Execute(IQueryContext context)
        {
            // Default.
            ComponentState returnVal = new ComponentState(Melmedex.ProjectSchematic.State.ErrorNone, "");
            // DefaultState must hold a "State" entry of type Melmedex.ProjectSchematic.State; a
            // missing key throws KeyNotFoundException and a value of another type throws
            // InvalidCastException.
            Melmedex.ProjectSchematic.State stateToReturn = (Melmedex.ProjectSchematic.State)DefaultState["State"];
            // The lock covers listing and binding the data objects and is released before the
            // output is set.
            using (context.ContainerReadLock(Container))
            {
                var cellDataObjectRefs = context.Project.GetAllDataReferences(Container);
                foreach (var cellDataObjectRef in cellDataObjectRefs)
                {
                    if (context.Project.Implements<Melmedex.CFX.Foundation.Data.SourceDataObject>(cellDataObjectRef))
                    {
                        var cellData = context.Project.Bind<Melmedex.CFX.Foundation.Data.SourceDataObject>(cellDataObjectRef);
                        // The base ID has a fixed prefix; for a HelpIDPrefix of "abc" it is
                        // "wb2qh_abc", and any suffix is appended to that.
                        string quickHelpID = "wb2qh_" + cellData.HelpIDPrefix;


                        // Calculate Status and use it to update help.
                        Melmedex.ProjectSchematic.State state = cellData.CalculateOverrideState();
                        // A greater enum value replaces the current one, so across several objects
                        // the state can only rise and never falls below DefaultState's value.
                        if (state > stateToReturn)
                        {
                            stateToReturn = state;
                        }

                        // A non-empty key from the data object replaces the built ID entirely, and
                        // then no suffix is added.
                        string stateKey = cellData.GetQuickhelpMessage(stateToReturn, quickHelpID);
                        if(string.IsNullOrEmpty(stateKey))
                        {
                            // The pending flag takes precedence over the state, giving for example
                            // "wb2qh_abc_pnd" whatever the state is.
                            if (cellData.IsPending)
                            {
                                quickHelpID += "_pnd";
                            }
                            else
                            {
                                // For example, ErrorFailure gives "wb2qh_abc_ar". States not
                                // listed here leave the ID without a suffix.
                                switch (stateToReturn)
                                {
                                    case Melmedex.ProjectSchematic.State.WarningRefused:
                                    case Melmedex.ProjectSchematic.State.WarningAborted:
                                    case Melmedex.ProjectSchematic.State.ErrorFailure:
                                        quickHelpID += "_ar";
                                        break;
                                    case Melmedex.ProjectSchematic.State.WarningIncomplete:
                                        quickHelpID += "_inc";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorInvalidCP:
                                        quickHelpID += "_icp";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorInterpolated:
                                        quickHelpID += "_intrp";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorUnrecoverable:
                                        quickHelpID += "_ur";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorRefusedRA:
                                        quickHelpID += "_rr";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorFromUpstreamFailure:
                                        quickHelpID += "_unf";
                                        break;
                                    case Melmedex.ProjectSchematic.State.ErrorNone:
                                        quickHelpID += "_utd";
                                        break;
                                }
                            }
                        }
                        else
                            quickHelpID = stateKey;

                        // If the container holds no SourceDataObject, this is never reached and
                        // the output stays ErrorNone with an empty ID, not the DefaultState value.
                        returnVal.State = stateToReturn;
                        returnVal.ComponentQuickHelpId = quickHelpID;

                        System.Console.WriteLine("Help ID for {0} is {1}.", Container.ToString(), quickHelpID);
                    }
                }
            }            
            // State is an optional return parameter; when the caller supplies none, the computed
            // result is discarded.
            if (State != null) State.Set(returnVal);
        }
    }
}
