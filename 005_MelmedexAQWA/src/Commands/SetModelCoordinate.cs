/*
 * Two AQWA session commands update properties of a container's AqwaModel entity.
 * SetModelCoordinate stores a new coordinate string and, when ForceUpdate is 1 and the editor
 * connection registered under the model's ModelHash is running, sends the editor a combined
 * coordinate list built from the downstream AqwaSetup containers. SetModelGeometryStuff compares
 * the geometry container's last modification time with the stored GeomUpdate value. When the
 * geometry is newer and a non-empty identifier comes back from DesignModeler, it marks the
 * geometry as selected and records that time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.Addins.Infrastructure;

//Infrastructure commands
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Set the Model component identifier in the AQWA editor
    /// </summary>
    [SessionCommand("SetModelCoordinate", Namespace = "AQWA",
     Exposure = ExposureLevel.Interface)]
    public class SetModelCoordinate : ICommand
    {
        /// <summary>Model Container</summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Only the value 1 pushes the coordinate to the editor; any other value just stores the
        /// coordinate property.
        /// </summary>
        [Parameter(Default = 0)]
        public int ForceUpdate;
        [Parameter]
        public String NewCoord;

        public void Execute(IFullContext context)
        {
            
            DataSourceHelper helper = new DataSourceHelper(context);
            // Get the data reference to this container
            DataReference dataRef = helper.GetEntity(Container, "AqwaModel");

            // Set coordinate
            DataModelHelper.SetProperty<string>(context, dataRef, "coordinate", NewCoord);

            // Change coordinate in AQWA Workbench editor
            string ModelHash = DataModelHelper.GetProperty<string>(context, dataRef, "ModelHash");
            CoreAddin.AddinConnectionManager cMgr;
            // When no manager is registered for this hash, TryGetValue leaves cMgr null, which the
            // readiness check below catches.
            CoreAddin._addinConMgrDic.TryGetValue(ModelHash, out cMgr);
            // Short-circuit evaluation keeps each member access from running on a null manager or
            // connection.
            bool connectionIsReady = cMgr != null && cMgr._AQWAConnection != null &&
                cMgr._AQWAConnection.IsClientRunningAndConnected();

            if (ForceUpdate==1)
            {
                if (connectionIsReady)
                {
                    DataReference dr = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
                    DataContainerReference ref1 = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, dr);
                    // The list sent to the editor always starts with the new coordinate itself.
                    string newCoordSys = this.NewCoord;
                    List<DataContainerReference> OtherModelContainers = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetDownstreamReferencingAQWAContainers(context, dataRef.Container, ref1);
                    foreach (DataContainerReference r1 in OtherModelContainers)
                    {
                        DataReference dataRef2 = helper.GetEntity(r1, "AqwaSetup");
                        string coordSys = DataModelHelper.GetProperty<string>(context, dataRef2, "coordinate");
                        // Only first characters are compared, so NewCoord needs at least two
                        // characters and each setup coordinate at least one. For example, NewCoord
                        // "A1" with setups "B3" and "A7" yields "A1, B1": the differing letter is
                        // paired with NewCoord's second character, and the matching one adds
                        // nothing.
                        if (!coordSys[0].Equals(this.NewCoord[0]))
                            newCoordSys += ", " + coordSys[0] + this.NewCoord[1];
                    }
                    // Sends the combined string to the editor.
                    cMgr._melvirenHelper.WB2PutModelID(newCoordSys);
                }
            }
        }
    }

    /// <summary>
    /// Set the property information about the Geometry associated with the Model component
    /// </summary>
    [SessionCommand("SetModelGeometryStuff", Namespace = "AQWA",
     Exposure = ExposureLevel.Interface)]
    public class SetModelGeometryStuff : ICommand
    {
        /// <summary>Model container</summary>
        [Parameter]
        public DataContainerReference Container;        

        public void Execute(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            // Get the data reference to this container
            DataReference dataRef = helper.GetEntity(Container, "AqwaModel");
            DataReference DM_geomdr = helper.GetEntity(this.Container, "Geometry");            

            // Update geometry if it is modified
            long currentTimestamp = context.Project.GetLastModificationTime(DM_geomdr.Container);
            // GeomUpdate holds the geometry modification time that was last applied to this model.
            long oldTimestamp = DataModelHelper.GetProperty<long>(context, dataRef, "GeomUpdate");
            // A strictly greater time is required, so an unchanged geometry makes no call to
            // DesignModeler.
            if (currentTimestamp > oldTimestamp)
            {
                string guid = null;
                string geometryInfo;
                guid = CoreAddin.GetLatestGeometryFromDesignModeler(context, DM_geomdr, out geometryInfo);
                // The stored timestamp advances only on a non-empty identifier, so a failed fetch
                // is tried again on the next call.
                if (!String.IsNullOrEmpty(guid))
                {
                    bool geomSelected = true;
                    DataModelHelper.SetProperty<bool>(context, dataRef, "GeometrySelected", geomSelected);
                    DataModelHelper.SetProperty<long>(context, dataRef, "GeomUpdate", currentTimestamp);

                }
            }
        }
    }
}
