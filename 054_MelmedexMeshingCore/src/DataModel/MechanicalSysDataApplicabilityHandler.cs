/*
 * Decides which members of a type are shown for a data entity. The three display-string members
 * are always shown. The two IC engine settings are added only when the entity's cell sits in a
 * system whose base name is "ICE" and that cell is not up to date. GetApplicableMembers casts the
 * entity to a DataReference, takes its container as the cell, and passes the cell to two helpers
 * that run project queries. Because the && short-circuits, the state check runs only for cells
 * already found to be in an "ICE" system.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.UI.Toolkit;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Meshing.Core.DataModel
{
    public class MechanicalSysDataApplicabilityHandler
    {
        /// <summary>
        /// Always returns the three display-string members; the two engine settings are added only
        /// when the entity's cell belongs to an "ICE" system and that cell is not up to date.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The fixed names come first in this order, and the engine settings are appended after
            // them.
            string[] members = new string[] { "PhysicsTypeDisplayString", "AnalysisTypeDisplayString", "SolverTypeDisplayString" };
            List<string> memberList = new List<string>();
            memberList.AddRange(members);
            // obj must be a DataReference; any other type throws InvalidCastException at this
            // cast.
            DataContainerReference ddCell = ((DataReference)obj).Container;
            if (IsPartOfICEngineSystem(context, ddCell) && IsTheCellInFufilledState(context, ddCell))
            {
                memberList.Add("ICEngineAutoSetup");
                memberList.Add("ICEngineMeshSettings");
            }
            return memberList.ToArray();
        }

        /// <summary>
        /// Resolves the entity's cell to its master component and then its system; either lookup
        /// returning null yields false.
        /// </summary>
        private static bool IsPartOfICEngineSystem(IQueryContext context, DataContainerReference ddCell)
        {
            DataReference masterComponent = null;
            DataReference systemReference = null;
            bool isICEngineSystem = false;

            masterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, ddCell);
            if (masterComponent != null)
            {
                systemReference = GetSystemForComponentQuery.InvokeAndWait(context, masterComponent);
            }
            // The base name must match "ICE" exactly and case-sensitively, so "ice" or "ICE1"
            // gives false.
            if (systemReference != null && systemReference.BaseName == "ICE")
            {
                isICEngineSystem = true;
            }
            return isICEngineSystem;
        }

        private static bool IsTheCellInFufilledState(IQueryContext context, DataContainerReference ddCell)
        {
            bool isCellInfillestate = false;
            // Only the first returned component's state is consulted, so this query must return at
            // least one component for the cell.
            ReadOnlyCollection<DataReference> selectedContainers = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, ddCell, false);

            State state = GetSystemComponentStateQuery.InvokeAndWait(context, selectedContainers[0]).State;
            // Every state other than UpToDate yields true, so a cell that needs an update counts
            // as one that should show the engine settings.
            if ( state != State.UpToDate )
            {
                isCellInfillestate = true;
            }
            return isCellInfillestate;
        }
    }
}
