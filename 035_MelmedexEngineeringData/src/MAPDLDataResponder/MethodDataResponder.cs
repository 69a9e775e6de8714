/*
 * Switches a material property to the table picked by a data's Active Table qualifier, or creates
 * matching data when none exists. Subclasses set typeName and then call Execute. Under a container
 * write lock, Execute copies the data's qualifiers with Table set to the active option. It then
 * looks under the parent property for typeName data with those qualifiers, and either activates
 * that table or creates new data with the lock suspended.
 */
using Melmedex.Core.DataModel;
using Melviren.TabularData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.MAPDLDataResponder
{
    public class MethodDataResponder : IPropertyDataResponder
    {
        /// <summary>
        /// Set by each subclass before Execute; it names the data type that the qualifier lookup
        /// searches for.
        /// </summary>
        protected string typeName;

        public virtual void Execute(Melmedex.Core.Commands.IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerWriteLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string activeTable = propData.GetQualifierActiveOptionByName(name: "Active Table");
                DataReference parent = drPropertyData.GetParentRelation();
                if (parent == null)
                    return;
                IMaterialProperty matPropParent = cmdContext.Project.TryBind<IMaterialProperty>(parent);
                if (matPropParent == null)
                    return;
                IQualifierColl subQualifierColl = new QualifierCollClass();
                foreach (Melviren.TabularData.IQualifier sourceQualifier in propData.QualifierColl)
                {
                    QualifierClass subQualifier = subQualifierColl.AddNew() as QualifierClass;
                    // Each qualifier is cloned into a new item, so changing the copy leaves the
                    // source untouched; with active option T2, only the copy named Table becomes
                    // T2 and the others keep their cloned values.
                    subQualifier.Clone(sourceQualifier);
                    if (sourceQualifier.Name == "Table")
                        subQualifier.Qualification = activeTable;
                }
                IMaterialPropertyData activeMatPropData = matPropParent.GetMaterialPropertyDataByQualifier(typeName, subQualifierColl);   
                DataReference matDataRef = parent.GetParentRelation();
                // The grandparent reference is only checked here; if it is missing, the call ends
                // before anything is created or activated.
                if (matDataRef == null)
                    return;
                if (activeMatPropData == null)
                {
                    using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                    {
                        var tDict = QualifierCollHelper.ActiveQualifierColl(subQualifierColl.Iterator);
                        // The new data takes its type, definition method and behavior from the
                        // triggering data, not from typeName.
                        CreateMaterialPropertyData.InvokeAndWait(cmdContext, parent, propData.TypeName, propData.DefinitionMethod, propData.Behavior, tDict);
                    }
                    return;
                }
                Util.SetActiveTable(cmdContext, matPropParent, activeMatPropData.TypeName, activeTable);       
            }
        }
    }
}
