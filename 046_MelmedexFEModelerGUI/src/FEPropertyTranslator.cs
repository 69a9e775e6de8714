/*
 * Turns raw members of input mesh entities into display records for the properties panel. The
 * table model asks IsPropertyAvailable first and, for the three entity/member pairs it accepts,
 * GetPropertyRecord builds a read-only or adjusted record. File references are reduced to a file
 * name, and upstream connection keys are resolved into a readable cell description. Edits are
 * never handled here, so OnPropertyMemberSetValue returns false.
 */
using Melviren.FEModeler.RemoteItf;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Views;

using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.FEModeler.GUI
{
    /// <summary>
    /// This translater provides the records shown in the properties panel under the Mesh Source category:
    /// the mesh file name and body grouping of user input meshes and the source cell of upstream input meshes.
    /// </summary>
    internal class FEPropertyTranslator : DataReferenceTableModel.IDataReferencePropertyTranslator
    {
        /// <summary>
        /// Returns null for any entity type or member name it does not handle, so the caller must
        /// treat null as "no record".
        /// </summary>
        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string memberName, object memberValue, int position)
        {
            if (entity.Type == "FEMUserInputMesh")
            {
                if (memberName == "FileReference")
                {
                    // Reads the referenced file object's Location and keeps only the last path
                    // segment, e.g. "C:\meshes\part.cdb" becomes "part.cdb".
                    string fileValue = DataModelHelper.GetProperty<string>(context, memberValue as DataReference, "Location");
                    string memberName2 = Path.GetFileName(fileValue);

                    UserInputMeshObject userInputMesh = DataModelHelper.TryBind<UserInputMeshObject>(context, entity);
                    // The UsedUnitSystem spec is borrowed only as a carrier for the label, group
                    // and read-only access set below; these changes go on the Clone result, not on
                    // the member spec held by TypeSpec.
                    DataSpec memberSpec2 = userInputMesh.TypeSpec.GetMember("UsedUnitSystem").Clone();
                    memberSpec2.Access = SpecAccess.ReadOnly;
                    memberSpec2.Label = Message.Format("Mesh File Name");
                    memberSpec2.Group = Message.Format("Mesh Source");

                    // The record keeps the member name "FileReference", but its value is the file
                    // name string rather than the reference itself.
                    PropertyRecord record2 = new PropertyRecord(entity, memberSpec2, "FileReference", memberName2, false, 0);
                    return record2;
                }
                else if (memberName == "BodyGrouping")
                {
                    ModelType modelFormat = DataModelHelper.GetProperty<ModelType>(context, entity, "FileFormat");
                    UserInputMeshObject userInputMesh = DataModelHelper.TryBind<UserInputMeshObject>(context, entity);
                    DataSpec memberSpec = userInputMesh.TypeSpec.GetMember("BodyGrouping").Clone();
                    // For the Prireza format, the "Components" choice is dropped from the labels;
                    // List.Remove drops only the first match and does nothing if the label is
                    // absent.
                    if (modelFormat == ModelType.Prireza)
                    {
                        // The cast assumes BodyGrouping's spec is an EnumSpec of BodyGrouping; any
                        // other spec type gives null here.
                        EnumSpec<Melviren.FEModeler.RemoteItf.BodyGrouping> bodyGrouping = memberSpec as EnumSpec<Melviren.FEModeler.RemoteItf.BodyGrouping>;
                        List<string> enumItems = new List<string>(bodyGrouping.OptionLabels);
                        enumItems.Remove("Components");
                        bodyGrouping.OptionLabels = enumItems.ToArray();
                    }
                    PropertyRecord record = new PropertyRecord(entity, memberSpec, "BodyGrouping", memberValue, false, 0);
                    return record;
                }
            }
            else if (entity.Type == "FEMUpstreamInputMesh")
            {
                if (memberName == "ConnectionKey")
                {
                    UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(context, entity.Container);

                    string propertyName, coordinateName;
                    DataContainerReference container;
                    DataReference component;
                    // The member value is the Guid key; the out values give the upstream container
                    // whose coordinate and components build the label.
                    upstreamConnections.RetrieveConnectionFromKey((Guid)memberValue, out propertyName, out container, out component, out coordinateName);

                    string upstreamCellName = IDsOverviewer.GetCoordinateForContainer(container);

                    DataReference upstreamComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                    string upstreamComponentName = DataModelHelper.GetProperty<string>(context, upstreamComponent, "DisplayText");

                    DataReference upstreamSystem = GetSystemForComponentQuery.InvokeAndWait(context, upstreamComponent);
                    string upstreamSystemName = DataModelHelper.GetProperty<string>(context, upstreamSystem, "DisplayText");
                    // With coordinate B2, system text S and component text M, the shown value
                    // becomes "B2 : S - M".
                    upstreamCellName += " : " + upstreamSystemName;
                    upstreamCellName += " - " + upstreamComponentName;

                    UpstreamInputMeshObject upstreamInputMesh = DataModelHelper.TryBind<UpstreamInputMeshObject>(context, entity);
                    DataSpec memberSpec5 = upstreamInputMesh.TypeSpec.GetMember("UsedUnitSystem").Clone();
                    memberSpec5.Access = SpecAccess.ReadOnly;
                    memberSpec5.Label =  Message.Format("Source Cell"); 
                    memberSpec5.Group = Message.Format("Mesh Source");

                    PropertyRecord record5 = new PropertyRecord(entity, memberSpec5, "ConnectionKey", upstreamCellName, false, 0);
                    return record5;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts exactly the entity/member pairs that GetPropertyRecord turns into records; the
        /// two methods must be changed together.
        /// </summary>
        public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
        {
            if (entity.Type == "FEMUserInputMesh")
            {
                if ((memberName == "FileReference") || (memberName == "BodyGrouping" ))
                    return true;
            }
            else if (entity.Type == "FEMUpstreamInputMesh")
            {
                if (memberName == "ConnectionKey")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for every member, so no value typed in the panel is applied through this
        /// translator.
        /// </summary>
        public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue)
        {
            return false;
        }
    }
}
