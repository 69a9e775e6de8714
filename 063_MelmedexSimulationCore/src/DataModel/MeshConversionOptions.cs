/*
 * Holds the options for converting an imported mesh, such as angle tolerances, which geometry
 * components to create and how bodies are grouped, and decides which of them are applicable. The
 * options class seeds two angles at construction, restores every labelled option in Reset, and
 * raises the hidden ForceCDBImport flag when either angle changes.
 * MeshConversionOptionsEntityApplicabilityHandler, named in the entity attribute, reads the owning
 * container's connections and the current values in data to build the list of applicable member
 * names.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("MeshConversionOptionsEntity", Exposure = ExposureLevel.All, ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", JournalVariableName = "meshConversionOptions", MemberApplicabilityHandler = typeof(MeshConversionOptionsEntityApplicabilityHandler), DeprecatedAlias = "CDBImportSettingsEntity")]
    public class MeshConversionOptions : DataObject, IResettable
    {
        [Spec(Label = "Tolerance Angle", Group = "Mesh Conversion Options", IsParameterizable = false, QuantityName = "Angle", Min = "0 [degree]")]
        public Quantity ToleranceAngle;

        [Spec(Label = "Forbid Close Components", Group = "Mesh Conversion Options", OptionLabels = new []{"Yes", "No"}, Presentation = "Dropdown", IsParameterizable = false)]
        public bool ForbidCloseComponents;

        [Spec(Label = "Cut Angle", Group = "Mesh Conversion Options", IsParameterizable = false, QuantityName = "Angle")]
        public Quantity CutAngle;

        [Spec(Exposure = ExposureLevel.Hidden)]
        public bool ForceCDBImport;

        [Spec(Label = "Create Geometry Face Components", Group = "Mesh Conversion Options", Default = false, Exposure = ExposureLevel.All, Usage = SpecUsage.All, DeprecatedAlias = "ProcessNodalComponents")]
        public bool CreateGeometryFaceComponents;

        [Spec(Label = "Create Geometry Edge Components", Group = "Mesh Conversion Options", Default = false, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public bool CreateGeometryEdgeComponents;

        [Spec(Label = "Create Geometry Vertex Components", Group = "Mesh Conversion Options", Default = false, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public bool CreateGeometryVertexComponents;

        [Spec(Label = "Component Key", Group = "Mesh Conversion Options", Default = "", Exposure = ExposureLevel.All, Usage = SpecUsage.All, DeprecatedAlias = "NodalComponentKey")]
        public string ComponentKey;

        [Spec(Label = "Analysis Type", Group = "Mesh Conversion Options", Default = GeometryAttachType.ThreeDimensional, OptionLabels = new [] { "3D", "2D" }, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public GeometryAttachType GeometryImportAnalysisType;

        [Spec(Label = "Body Grouping", Group = "Mesh Conversion Options", Default = BodyGroupingType.MaterialNumber, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public BodyGroupingType BodyGroupingType;

        [Spec(Label = "Process Line Bodies", Group = "Mesh Conversion Options", Default = true, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public bool ProcessLineBodies;

        [Spec(Label = "Vertex Insertion Angle", Group = "Mesh Conversion Options", IsParameterizable = false, QuantityName = "Angle", Min = "0 [degree]")]
        public Quantity VertexInsertionAngle;

        [Spec(Label = "Create Geometry", Group = "Mesh Conversion Options", Default = true, Exposure = ExposureLevel.All, Usage = SpecUsage.All)]
        public bool CreateGeometry;

        /// <summary>
        /// Only the two angles get values here; the other fields keep their language defaults until
        /// Reset or the data framework assigns them.
        /// </summary>
        public MeshConversionOptions(string name, DataObjectContainer container)
            : base(name, container)
        {
            ToleranceAngle = new Quantity(45, "degree");
            VertexInsertionAngle = new Quantity(DefaultVertexInsertionAngle, "degree");
        }

        /// <summary>
        /// Restores each labelled option through the base SetProperty call rather than plain field
        /// writes, using the same values as the Spec defaults: ToleranceAngle 45 degrees,
        /// VertexInsertionAngle 120 degrees, CutAngle 0 degrees. ForceCDBImport is not touched
        /// here.
        /// </summary>
        public void Reset()
        {
            SetProperty(@"ToleranceAngle", new Quantity(45, @"degree"));
            SetProperty(@"ForbidCloseComponents", false);
            SetProperty(@"CutAngle", new Quantity(0, @"degree"));
            SetProperty(@"CreateGeometryFaceComponents", false);
            SetProperty(@"CreateGeometryEdgeComponents", false);
            SetProperty(@"CreateGeometryVertexComponents", false);
            SetProperty(@"ComponentKey", "");
            SetProperty(@"GeometryImportAnalysisType", GeometryAttachType.ThreeDimensional);
            SetProperty(@"BodyGroupingType", BodyGroupingType.MaterialNumber);
            SetProperty(@"ProcessLineBodies", true);
            SetProperty(@"VertexInsertionAngle", new Quantity(DefaultVertexInsertionAngle, @"degree"));
            SetProperty(@"CreateGeometry", true);
        }

        /// <summary>
        /// A change to either angle in the batch raises ForceCDBImport, and the scan then stops.
        /// Example: changes {CutAngle, VertexInsertionAngle, ComponentKey} set the flag on the
        /// second entry and skip the third; if the flag was already true, the loop exits on the
        /// first entry.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            foreach (KeyValuePair<string, object> propertyChange in propertyChanges)
            {
                if (propertyChange.Key == "ToleranceAngle" || propertyChange.Key == "VertexInsertionAngle") //ToleranceAngle is not parameterizable. Hence this check
                {
                    ForceCDBImport = true;
                }

                if (ForceCDBImport)
                    break;
            }

            // Runs for every batch, whether or not the flag was raised.
            base.HandlePropertyChanges(propertyChanges);
        }

        /// <summary>
        /// Shared by the constructor and Reset so both start VertexInsertionAngle at 120 degrees.
        /// </summary>
        public static double DefaultVertexInsertionAngle { get { return 120; } }
    }

    public class MeshConversionOptionsEntityApplicabilityHandler
    {
        /// <summary>
        /// Returns an empty array unless obj is a live MeshConversionOptionsEntity reference whose
        /// container holds a ContainerConnections object. ForbidCloseComponents, CutAngle and
        /// ForceCDBImport are never listed.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, Melmedex.Core.Commands.IQueryContext context)
        {
            var list = new List<string>();
            var container = obj as DataReference;
            if (container == null || container.Type != "MeshConversionOptionsEntity" || !container.IsAlive)
                return list.ToArray();
            // Only the first ContainerConnections reference found in the container is used.
            var reference1 = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container.Container, "ContainerConnections"));
            if (reference1 == null)
                return list.ToArray();
            var isWB = false;
            var connectionInfo = DataModelHelper.TryBind<ContainerConnections>(context, reference1);
            var connections = connectionInfo.BuildConnectionSet();
            // isWB becomes true if any connection carries one of the three listed data types;
            // later matches don't change it, and with no match nothing is listed.
            foreach (var connection in connections)
            {
                if (connection.dataType.Equals("ExternalModelOutputProvider") || connection.dataType.Equals("SimulationSolutionOutputProvider") || connection.dataType.Equals("MeshingAssemblyTransferType"))
                {
                    isWB = true;
                }

            }
            if (isWB)
            {
                list.Add(@"GeometryImportAnalysisType");
                var showGeometryProperties = true;
                // With the feature off, CreateGeometry is not listed and the geometry properties
                // are always shown.
                if (Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled)
                {
                    list.Add(@"CreateGeometry");
                    // data must hold a bool under CreateGeometry here, or the lookup or cast
                    // throws. Example: CreateGeometry false yields GeometryImportAnalysisType,
                    // CreateGeometry, ProcessLineBodies, BodyGroupingType.
                    showGeometryProperties = (bool)data["CreateGeometry"];
                }
                if (showGeometryProperties)
                {
                    list.Add(@"ToleranceAngle");
                    list.Add(@"VertexInsertionAngle");
                    list.Add(@"CreateGeometryFaceComponents");
                    list.Add(@"CreateGeometryEdgeComponents");
                    list.Add(@"CreateGeometryVertexComponents");
                    // ComponentKey is listed only if at least one of the three component flags is
                    // on; data must hold bools under all three keys.
                    if ((bool)data["CreateGeometryFaceComponents"] || (bool)data["CreateGeometryEdgeComponents"] ||
                        (bool)data["CreateGeometryVertexComponents"])
                    {
                        list.Add(@"ComponentKey");
                    }
                }
                // Listed in every connected case, whatever the geometry toggle.
                list.Add(@"ProcessLineBodies");
                list.Add(@"BodyGroupingType");
            }

            return list.ToArray();
        }
    }
}
