/*
 * Writes the shell and solid element cards of an LS-DYNA keyword deck to an open StreamWriter,
 * together with the composite and homogeneous material cards those elements reference. Elements
 * are spread over several collections. The plain writers skip any element id found in the
 * thickness, composite, ACP or wedge maps, so each such element is written once, by its own
 * writer. The composite writers find each layer's engineering material, build a material keyword
 * with a fresh id and write it. They then emit layer cards whose angle is a base angle from
 * GetMaterialBaseAngle plus the ply orientation. Columns are fixed width: ids and part ids take 8
 * characters, offsets and nodal thicknesses 16, and layer fields 10.
 */
namespace LSDynaSolverExtension
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Numerics;

    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Interfaces.Analysis;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Interfaces.Graphics;
    using Melmedex.ACT.Interfaces.Mesh;
    using Melmedex.ACT.Interfaces.Post;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACTLSDYNA.Interfaces;
    using Melmedex.Core.Units;
    using Melmedex.Math;

    using MechanicalTools;
    using MechanicalTools.MechanicalTools;

    using global::LSDynaSolverExtension.FEM;


    using Melmedex.ACT.Interfaces.Mechanical;
    using AcpPly = MechanicalTools.ISectionLayer;

    public partial class WBLSDynaModel
    {







        /// <summary>
        /// Writes one *ELEMENT_SHELL block for the shells that no other writer handles. The keyword
        /// is emitted whenever _elementsShell is non-empty, even if every element then turns out to
        /// be skipped.
        /// </summary>
        private void WriteShellElements(StreamWriter file)
        {

            if (_elementsShell.Count > 0)
            {
                // Flattens the per-group dictionaries of _elementsCompositeShell into one
                // id-to-element map for lookup. ToDictionary throws if the same element id appears
                // in two groups.
                var compositeShellElements =
                _elementsCompositeShell.SelectMany(x => x.Value)
                .ToDictionary(sectiondict => sectiondict.Key, sectiondict => sectiondict.Value);

                file.WriteLine("*ELEMENT_SHELL");

                foreach (var element in _elementsShell)
                {
                    // Elements with a thickness override, a layered section or an ACP layup are
                    // written instead by WriteShellThicknessElements, writeShellCompositeElements
                    // or writeACPCompositeElements.
                    if (!_elementsThicknessShell.ContainsKey(element.Id) && !compositeShellElements.ContainsKey(element.Id) && !_acpCompositeElements.ContainsKey(element.Id))
                    {
                        string myelement = FormatShellElement(element);
                        file.WriteLine(myelement);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the first card of a shell element: the id and part id, each right-aligned in 8
        /// columns, followed by the node ids that the type-specific formatter appends. For example,
        /// id 12 in part 3 starts as "      12       3". An element type not listed in the switch
        /// returns only these two fields. The quad formatter takes (line, elem), while the triangle
        /// formatters take (elem, line).
        /// </summary>
        private string FormatShellElement(PartElement elem)
        {
            string line = elem.Id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
               elem.PartId.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);

            switch (elem.Type)

            {
                case ElementTypeEnum.kQuad4:
                    line = formatQuadNodes(line, elem);
                    break;
                case ElementTypeEnum.kQuad8:
                    line = formatQuadNodes(line, elem);
                    break;
                case ElementTypeEnum.kTri3:
                    line = formatTria3Nodes(elem, line);
                    break;
                case ElementTypeEnum.kTri6:
                    line = formatTria6Nodes(elem, line);
                    break;
            }
            return line;
        }

        /// <summary>
        /// Gives each element its own *ELEMENT_SHELL_THICKNESS_OFFSET keyword, followed by three
        /// cards: the element card, four nodal thicknesses of 16 columns each, and the offset in 16
        /// columns. Every value is converted to the user unit system before formatting.
        /// </summary>
        private void WriteShellThicknessElements(StreamWriter file)
        {
            foreach (var keyValuePair in _elementsThicknessShell)
            {
                file.WriteLine("*ELEMENT_SHELL_THICKNESS_OFFSET");
                string line = FormatShellElement(keyValuePair.Value);
                file.WriteLine(line);

                var off = keyValuePair.Value.Offset;

                double offsetv = UnitConverter.ConvertToUserUnitSystem(off);
                double t1v = UnitConverter.ConvertToUserUnitSystem(keyValuePair.Value.Thickness1);
                double t2v = UnitConverter.ConvertToUserUnitSystem(keyValuePair.Value.Thickness2);
                double t3v = UnitConverter.ConvertToUserUnitSystem(keyValuePair.Value.Thickness3);
                double t4v = UnitConverter.ConvertToUserUnitSystem(keyValuePair.Value.Thickness4);

                // The thicknesses use "F8" and the offset uses the default format, both with
                // invariant culture, so the two lines always use the same decimal separator.
                var t1 = t1v.ToString("F8", CultureInfo.InvariantCulture).PadLeft(16) +
                    t2v.ToString("F8", CultureInfo.InvariantCulture).PadLeft(16) +
                    t3v.ToString("F8", CultureInfo.InvariantCulture).PadLeft(16) +
                    t4v.ToString("F8", CultureInfo.InvariantCulture).PadLeft(16);

                var offset = offsetv.ToString(CultureInfo.InvariantCulture).PadLeft(16);

                file.WriteLine(t1);
                file.WriteLine(offset);
            }
        }

        /// <summary>
        /// Returns, in radians, the signed in-plane angle from the element's first edge (node 1 to
        /// node 2) to the coordinate system's X axis projected onto the plane of the first three
        /// nodes. Non-shell element types give 0, as does mesh data that is not a MeshWrapper.
        /// </summary>
        private double GetMaterialBaseAngle(CompositeShellPartElement element, ICoordinateSystem csys)
        {
            if (csys.Id == 0)
            {
                // The replacement happens only when PartId matches an entry in _parts and that
                // part has a body; otherwise the id-0 system passed in is used as it is.
                long catpartid = element.PartId;
                var part = _parts.Find(o => o.ID == catpartid);
                if (part != null)
                {
                    var body = part.Body;
                    if (body != null)
                    {
                        csys = Access.ModelIdealizationByBody(body).CoordinateSystem;
                    }
                }
            }

            if (element.Type == ElementTypeEnum.kQuad4 || element.Type == ElementTypeEnum.kQuad8 ||
                element.Type == ElementTypeEnum.kTri3 || element.Type == ElementTypeEnum.kTri6)
            {
                int n1 = element.NodeIds[0];
                int n2 = element.NodeIds[1];
                int n3 = element.NodeIds[2];

                var meshwrapper = _analysis.MeshData as Melmedex.ACT.Common.Mesh.MeshWrapper;

                if (meshwrapper != null)
                {
                    var n1xyz = meshwrapper.NodeXYZById(n1);
                    var n2xyz = meshwrapper.NodeXYZById(n2);
                    var n3xyz = meshwrapper.NodeXYZById(n3);

                    var p1 = new Vector3f(n1xyz);
                    var p2 = new Vector3f(n2xyz);
                    var p3 = new Vector3f(n3xyz);
                    // Only nodes 1 to 3 define the plane, so on a warped quad the fourth node has
                    // no effect on the angle.
                    var plane = new Plane3f(p1, p2, p3);

                    var csysx = new Vector3f(csys.XAxis.ToArray());
                    // ProjectTo projects points, so the X axis is treated as a point. Subtracting
                    // the projected origin below turns it into a direction that lies in the plane.
                    var proj = plane.ProjectTo(csysx);
                    var origin = plane.ProjectTo(new Vector3f());
                    proj = proj - origin;

                    // dx is the cosine and cz the magnitude of the sine between the normalised
                    // edge and the projected axis, so Atan2 gives an unsigned angle from 0 to pi.
                    // For example, an axis perpendicular to the edge gives dx = 0, cz = 1 and an
                    // angle of pi/2.
                    var dx = (p2 - p1).CloneNormalized().DotProduct(proj.CloneNormalized());
                    var cz = (p2 - p1).CloneNormalized().CrossProduct(proj.CloneNormalized()).Magnitude;

                    // rotation angle is:
                    double angle = Math.Atan2(cz, dx);

                    // rotation
                    var normal = plane.Normal;
                    // The cross product points along or against the plane normal depending on
                    // which way the axis turns from the edge. A negative dot product flips the
                    // angle, so the result ranges from -pi to pi, measured relative to the plane
                    // normal.
                    var rot = normal.DotProduct((p2 - p1).CloneNormalized().CrossProduct(proj.CloneNormalized()));

                    if (rot < 0)
                    {
                        angle = -angle;
                    }

                    return angle;
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Uses the same angle computation as the overload above, with two differences. It uses the
        /// element's own coordinate system, with no fallback for id 0. It also accepts Hex8, Wedge6
        /// and Wedge15 elements, whose first three nodes define the reference plane.
        /// </summary>
        private double GetMaterialBaseAngle(AcpCompositePartElement element)
        {
            if (element.Type == ElementTypeEnum.kQuad4 || element.Type == ElementTypeEnum.kQuad8 || element.Type == ElementTypeEnum.kTri3 ||
                element.Type == ElementTypeEnum.kTri6 || element.Type == ElementTypeEnum.kHex8 || element.Type == ElementTypeEnum.kWedge6 || element.Type == ElementTypeEnum.kWedge15)
            {
                int n1 = element.NodeIds[0];
                int n2 = element.NodeIds[1];
                int n3 = element.NodeIds[2];

                var meshwrapper = _analysis.MeshData as Melmedex.ACT.Common.Mesh.MeshWrapper;

                if (meshwrapper != null)
                {
                    var n1xyz = meshwrapper.NodeXYZById(n1);
                    var n2xyz = meshwrapper.NodeXYZById(n2);
                    var n3xyz = meshwrapper.NodeXYZById(n3);

                    var p1 = new Vector3f(n1xyz);
                    var p2 = new Vector3f(n2xyz);
                    var p3 = new Vector3f(n3xyz);
                    var plane = new Plane3f(p1, p2, p3);
                    var csys = element.CoordinateSystem;

                    var csysx = new Vector3f(csys.XAxis.ToArray());
                    var proj = plane.ProjectTo(csysx);
                    var origin = plane.ProjectTo(new Vector3f());
                    proj = proj - origin;

                    var dx = (p2 - p1).CloneNormalized().DotProduct(proj.CloneNormalized());
                    var cz = (p2 - p1).CloneNormalized().CrossProduct(proj.CloneNormalized()).Magnitude;

                    // rotation angle is:
                    double angle = Math.Atan2(cz, dx);

                    // rotation
                    var normal = plane.Normal;
                    var rot = normal.DotProduct((p2 - p1).CloneNormalized().CrossProduct(proj.CloneNormalized()));
                    if (rot < 0)
                    {
                        angle = -angle;
                    }

                    return angle;
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Predicate that matches user objects of type MpcCmd.
        /// </summary>
        static Predicate<IUserObject> mm = r => r is MpcCmd;
        /// <summary>
        /// Returns the damage model name used for layered composites. This is the value of the
        /// "Shell Layered Composite Damage Model" property in the solver's "Composite Controls"
        /// group, or "Enhanced Composite Damage" when that group is absent. The shell composite
        /// writers pass the result to MaterialFactory.CreateCompositeMaterial.
        /// </summary>
        private string getDamageModel()
        {
            var value = "Enhanced Composite Damage";
            var compositegroup = Solver.Properties.GetByName("Composite Controls") as ISimPropertyGroup;
            if (compositegroup != null)
            {
                var prop = compositegroup.Properties.GetByName("Shell Layered Composite Damage Model");
                value = prop.ValueString;
                return value;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Writes layered-section shells group by group. For each group, materials are created only
        /// from the layers of the first element's section, so all elements in a group are taken to
        /// share that layup. Every element then gets an *ELEMENT_SHELL_OFFSET_COMPOSITE keyword
        /// with its element card, offset card and layer cards.
        /// </summary>
        private void writeShellCompositeElements(StreamWriter file)
        {
            string modelvalue = getDamageModel();

            // Holds the ids of materials that are not elastic orthotropic; their layer angles are
            // written as 0. This set lives across all groups, while the name-to-id map below is
            // rebuilt for each group.
            HashSet<long> inplanematerialswith000 = new HashSet<long>();

            foreach (var elementswithsamesection in _elementsCompositeShell)
            {
                //dictionary with where key is materialname (datatransferID) and value is material id
                var materialids = new Dictionary<string, long>();

                // An empty group writes no materials, and the element loop below does nothing for
                // it.
                if (elementswithsamesection.Value.Any())
                {
                    var sectiondict = elementswithsamesection.Value.First();
                    // Every layer creates and writes a new material under a new id, so a material
                    // used by two layers or two groups is written once per use. The map keeps the
                    // last id assigned to each name.
                    foreach (var layer in sectiondict.Value.Section.Layers)
                    {
                        string materialName = layer.Material;
                        var mats = Access.Materials.ToList();
                        // Materials are matched on NameInSource here, whereas the ACP writers
                        // match on DataTransferID.
                        var match = mats.Find(o =>
                            ((((o as Melmedex.EngineeringData.Material.IMaterial) != null) &&
                            ((o as Melmedex.EngineeringData.Material.IMaterial).NameInSource == materialName))));
                        if (match != null)
                        {
                            var eng = match as Melmedex.EngineeringData.Material.IMaterial;
                            IMaterialKeyWord formaterial = MaterialFactory.CreateCompositeMaterial(eng, modelvalue);
                            var mat = formaterial as Material;
                            if (mat != null)
                            {
                                var curid = GetNewMaterialId();
                                materialids[materialName] = curid;
                                mat.ID = curid;

                                // store material ids where inplane orientation to 0
                                if (!MaterialClassExtension.IsElasticOrthotropic(eng))
                                {
                                    inplanematerialswith000.Add(mat.ID);
                                }
                            }
                            // The keyword is written even when it is not a Material, in which case
                            // no new id is assigned to it.
                            file.Write(formaterial);
                        }
                    }
                }

                foreach (var sectiondict in elementswithsamesection.Value)
                {
                    file.WriteLine("*ELEMENT_SHELL_OFFSET_COMPOSITE");
                    string line = FormatShellElement(sectiondict.Value);
                    file.WriteLine(line);

                    int numlayers = 0;
                    var layerline = "";
                    long matid = 0;
                    // The offset always comes from the first element of the group, so every
                    // element in the group is written with the same offset value.
                    var firstsect = elementswithsamesection.Value.First();
                    var off = ((IShellSection)firstsect.Value.Section).Offset;
                    double offsetv = UnitConverter.ConvertToUserUnitSystem(off);
                    var offset = offsetv.ToString(CultureInfo.InvariantCulture).PadLeft(16);
                    file.WriteLine(offset);

                    // The base angle is computed per element, because each element's edge
                    // direction differs even when the section and its coordinate system are
                    // shared.
                    var materialbaseangle = GetMaterialBaseAngle(sectiondict.Value, ((ISingleScopedDataObject)sectiondict.Value.Section).CoordinateSystem);
                    var totalangledegrees = materialbaseangle * (180 / System.Math.PI);

                    foreach (var layer in sectiondict.Value.Section.Layers)
                    {
                        var materialName = layer.Material;
                        var layerthickness = UnitConverter.ConvertToUserUnitSystem(layer.Thickness);
                        var layerorientation = UnitConverter.ConvertToUserUnitSystem(layer.Orientation);
                        // The converted orientation is treated as radians, turned into degrees and
                        // added to the base angle. For example, a base of 0.5236 rad (30°) and a
                        // ply at 0.7854 rad (45°) give 75.000.
                        var layerangledegrees = layerorientation * (180 / System.Math.PI) + totalangledegrees;

                        // When a layer's material got no id, matid keeps the previous layer's
                        // value, or 0 for the first layer.
                        if (materialids.ContainsKey(materialName))
                        {
                            matid = materialids[materialName];
                        }

                        // set orientation to 0 if material is not elastic orthotropic
                        if(inplanematerialswith000.Contains(matid))
                        {
                            layerangledegrees = 0.0;
                        }

                        // Each layer takes 40 columns: material id, thickness (3 decimals), angle
                        // (3 decimals) and a blank field. Two layers fill one 80-column card, so a
                        // newline is appended after every second layer.
                        layerline = layerline + matid.ToString("D").PadLeft(10) +
                        layerthickness.ToString("F3").PadLeft(10) +
                        layerangledegrees.ToString("F3").PadLeft(10) +
                        "".PadLeft(10);
                        numlayers++;
                        if (numlayers % 2 == 0) layerline += "\n";

                    }

                    // An even layer count already ends in a newline, so Write is enough; an odd
                    // count needs WriteLine to close the last half card. With 3 layers the text is
                    // "L1L2\nL3" plus the line terminator. With 0 layers nothing is written after
                    // the offset card.
                    if (numlayers % 2 == 0) { file.Write(layerline); }
                    else { file.WriteLine(layerline); }
                }
            }
        }

        /// <summary>
        /// Writes one *ELEMENT_SHELL_OFFSET_COMPOSITE block per ACP shell element. Unlike the
        /// layered-section writer, it shares one name-to-id map across all elements. Each material,
        /// matched by DataTransferID, is therefore created and written once, just before the first
        /// element that uses it.
        /// </summary>
        private void writeACPCompositeElements(StreamWriter file)
        {
            string modelvalue = getDamageModel();
            var curmatsids = new Dictionary<string, long>();
            
            //InPlane orientation is set to 0 for materials that are not elastic orthotropic.
            HashSet<long> inplanematerialswith000 = new HashSet<long>();
            
            //Assign material ids for all acp materials
            foreach (var acp in _acpCompositeElements)
            {
                IAcpCompositeSection compositesection = acp.Value.Section;
                List<AcpPly> layers = compositesection.Layers.ToList();
                foreach (var layer in layers)
                {
                    string materialName = layer.Material;
                    // Only names not seen before are looked up. A name whose lookup failed is
                    // looked up again for every later element, since nothing is stored for it.
                    if (!curmatsids.ContainsKey(materialName))
                    {
                        var mats = Access.Materials.ToList();
                        var match = mats.Find(o =>
                            ((((o as Melmedex.EngineeringData.Material.IMaterial) != null) &&
                            ((o as Melmedex.EngineeringData.Material.IMaterial).DataTransferID == materialName))));
                        if (match != null)
                        {
                            var eng = match as Melmedex.EngineeringData.Material.IMaterial;
                            IMaterialKeyWord formaterial = MaterialFactory.CreateCompositeMaterial(eng, modelvalue);
                            var mat = formaterial as Material;
                            if (mat != null)
                            {
                                var curid = GetNewMaterialId();
                                curmatsids[materialName] = curid;
                                mat.ID = curid;
                                                                
                                // store material ids where inplane orientation to 0
                                if(!MaterialClassExtension.IsElasticOrthotropic(eng))
                                {
                                    inplanematerialswith000.Add(mat.ID);
                                }
                            }
                            file.Write(formaterial);
                        }
                    }
                }
                // The element card comes from FormatShellElement, so ACP shells use the same id,
                // part and node layout as plain shells.
                file.WriteLine("*ELEMENT_SHELL_OFFSET_COMPOSITE");
                string line = FormatShellElement(acp.Value);
                file.WriteLine(line);

                int numlayers = 0;
                var layerline = "";
                long matid = 0;
                var totalheight = new Melmedex.Core.Units.Quantity(0.0, "mm");
                totalheight = compositesection.Layers.Aggregate(totalheight, (current, layer) => current + layer.Thickness);
                // The section offset is negated before it is written, and it is formatted with 4
                // decimals, unlike in the layered-section writer.
                var off = (-compositesection.Offset);
                double offsetv = UnitConverter.ConvertToUserUnitSystem(off);
                var offset = offsetv.ToString("F4",CultureInfo.InvariantCulture).PadLeft(16);
                file.WriteLine(offset);

                var materialbaseangle = GetMaterialBaseAngle(acp.Value);
                var totalangledegrees = materialbaseangle * (180 / System.Math.PI);

                foreach (var layer in layers)
                {
                    var materialName = layer.Material;
		    if (curmatsids.ContainsKey(materialName))
                    {
                    	matid = curmatsids[materialName];
                    }
                    var layerthickness = UnitConverter.ConvertToUserUnitSystem(layer.Thickness);
                    var layerorientation = UnitConverter.ConvertToUserUnitSystem(layer.Orientation);
                    var layerangledegrees = layerorientation * (180 / System.Math.PI) + totalangledegrees;
                    
                    if(inplanematerialswith000.Contains(matid))
                    {
                        layerangledegrees = 0.0;
                    }
                    
                    // Uses the same two-layers-per-card layout as the layered-section writer, but
                    // gives the thickness to 4 decimals.
                    layerline = layerline + matid.ToString("D").PadLeft(10) +
                        layerthickness.ToString("F4").PadLeft(10) +
                        layerangledegrees.ToString("F3").PadLeft(10) + 
                        "".PadLeft(10);
                    numlayers++;
                    if (numlayers % 2 == 0) layerline += "\n";
                }

                if (numlayers % 2 == 0) { file.Write(layerline); }
                else { file.WriteLine(layerline); }
            }
        }
        /// <summary>
        /// Writes ACP data placed on solid elements in four stages, in this order: thick-shell
        /// sections with an orthotropic material; *ELEMENT_TSHELL_COMPOSITE elements with their
        /// composite materials; thick-shell sections with a homogeneous material; and an
        /// *ELEMENT_SOLID block for the ACP wedge elements. Within each stage, a section is written
        /// before its material, and a composite material before the first element that references
        /// it.
        /// </summary>
        private void writeACPSolidCompositeElements(StreamWriter file)
        {
            //Write Thickness Shell sections - orthotropic elastic materials
            foreach (var keyValuePair in _thickshellparts)
            {
                var shellsection = keyValuePair.Value;

                // Both the object's own text and its WriteSection output go to the file, in that
                // order.
                file.Write(shellsection);

                shellsection.WriteSection(file);

                // A material already attached to the section is written as it is; otherwise one is
                // derived from the layers of the section's first element.
                if (shellsection.Material != null)
                {
                    file.Write(shellsection.Material);
                }
                else if (shellsection.Elements.Any())
                {
                    var firstsolidelem = shellsection.Elements.First();
                    var materialnames = (from layer in ((AcpCompositePartElement)firstsolidelem).Section.Layers select layer.Material).ToList();

                    // Only the first layer material whose elasticity type is "Orthotropic" and
                    // that yields a Material is written, with the section's mid as its id; the
                    // break ends the search there. If no layer qualifies, no material card follows
                    // the section.
                    foreach (var materialName in materialnames)
                    {
                        var mats = Access.Materials.ToList();

                        var match = mats.Find(o =>
                            ((((o as Melmedex.EngineeringData.Material.IMaterial) != null) &&
                              ((o as Melmedex.EngineeringData.Material.IMaterial).DataTransferID == materialName))));

                        var eng = match as Melmedex.EngineeringData.Material.IMaterial;
                        if (MaterialClassExtension.GetElasticityType(eng) == "Orthotropic")
                        {
                            // Uses the fixed "Enhanced Composite Damage" model here rather than
                            // the value from getDamageModel.
                            IMaterialKeyWord formaterial = MaterialFactory.CreateCompositeMaterial(eng, "Enhanced Composite Damage");
                            var mat = formaterial as Material;
                            if (mat != null)
                            {
                                mat.ID = shellsection.mid;
                                file.Write(formaterial);
                                break;
                            }
                        }
                    }
                }
            }

            // Separate from the sets in the shell writers. It holds the ids of
            // non-elastic-orthotropic materials used by ACP solid composites, whose layer angles
            // are written as 0.
            HashSet<long> inplanematerialswith000 = new HashSet<long>();
            
            //Write thickshell sections and elements - composite materials - shell property on a solid element
            {
                // Shared across all ACP solid elements, so each DataTransferID gets one material
                // id and one material card.
                var curmatsids = new Dictionary<string, long>();

                foreach (var acp in _acpSolidCompositeElements)
                {
                    IAcpCompositeSection compositesection = acp.Value.Section;
                    List<AcpPly> layers = compositesection.Layers.ToList();
                    foreach (var layer in layers)
                    {
                        // create material
                        string materialName = layer.Material;
                        if (!curmatsids.ContainsKey(materialName))
                        {
                            var mats = Access.Materials.ToList();
                            var match = mats.Find(o =>
                                ((((o as Melmedex.EngineeringData.Material.IMaterial) != null) &&
                                ((o as Melmedex.EngineeringData.Material.IMaterial).DataTransferID == materialName))));
                            if (match != null)
                            {
                                var eng = match as Melmedex.EngineeringData.Material.IMaterial;
                                IMaterialKeyWord formaterial = MaterialFactory.CreateCompositeMaterial(eng, "Enhanced Composite Damage");
                                var mat = formaterial as Material;
                                if (mat != null)
                                {
                                    var curid = GetNewMaterialId();
                                    curmatsids[materialName] = curid;
                                    mat.ID = curid;
                                    
                                    // store material ids where inplane orientation to 0
                                    if(!MaterialClassExtension.IsElasticOrthotropic(eng))
                                    {
                                        inplanematerialswith000.Add(mat.ID);
                                    }
                                }
                                file.Write(formaterial);
                            }
                        }
                    }

                    // create thickness shell element
                    file.WriteLine("*ELEMENT_TSHELL_COMPOSITE");
                    {
                        // The first card holds the id and part id in 8 columns, followed directly
                        // by the nodes with no newline between them, unlike the *ELEMENT_SOLID
                        // writers. Types other than Hex8, Wedge6 and Wedge15 produce a card with
                        // only the two ids.
                        string line = acp.Value.Id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                        acp.Value.PartId.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
                        if (acp.Value.Type == ElementTypeEnum.kHex8)
                        {
                            line = formatHex8Nodes(line, acp.Value);
                        }

                        if (acp.Value.Type == ElementTypeEnum.kWedge6)
                        {
                            line = formatWedge6Nodes(acp.Value, line);
                        }

                        if (acp.Value.Type == ElementTypeEnum.kWedge15)
                        {
                            line = formatWedge15Nodes(acp.Value, line);
                        }

                        file.WriteLine(line);


                        int numlayers = 0;
                        var layerline = "";
                        long matid = 0;

                        var materialbaseangle = GetMaterialBaseAngle(acp.Value);
                        var totalangledegrees = materialbaseangle * (180.0 / System.Math.PI);
                        foreach (var layer in layers)
                        {
                            var materialName = layer.Material;
                            if (curmatsids.ContainsKey(materialName))
                            {
                                matid = curmatsids[materialName];
                            }

                            var layerthickness = UnitConverter.ConvertToUserUnitSystem(layer.Thickness);
                            var layerorientation = UnitConverter.ConvertToUserUnitSystem(layer.Orientation);
                            var layerangledegrees = layerorientation * (180 / System.Math.PI) + totalangledegrees;

                            // set orientation to 0 if material is not elastic orthotropic
                            if(inplanematerialswith000.Contains(matid))
                            {
                                layerangledegrees = 0.0;
                            }

                            layerline = layerline + matid.ToString("D").PadLeft(10) +
                                layerthickness.ToString("F4").PadLeft(10) +
                                layerangledegrees.ToString("F3").PadLeft(10) +
                                "".PadLeft(10);
                            numlayers++;
                            if (numlayers % 2 == 0) layerline += "\n";
                        }
                        // Same closing rule as the shell writers: an even layer count already ends
                        // with a newline.
                        if (numlayers % 2 == 0) { file.Write(layerline); }
                        else { file.WriteLine(layerline); }
                    }
                }
            }

            //Write thickshell sections and elements - homogenous materials - shell property on a solid element
            foreach (var keyValuePair in _homogenousparts)
            {
                // For a homogeneous part, the material is found by comparing NameInSource with the
                // section's MaterialTransferId. It is built with the non-composite factory and
                // given the section's ID as its material id. No material card is written when
                // nothing matches.
                var shellsection = keyValuePair.Value;
                file.Write(shellsection);
                shellsection.WriteSection(file);
                var myuf = Access.Materials.ToList();
                var mymatch = myuf.Find(o =>
                ((((o as Melmedex.EngineeringData.Material.IMaterial) != null) &&
                ((o as Melmedex.EngineeringData.Material.IMaterial).NameInSource == shellsection.MaterialTransferId))));
                if (mymatch != null)
                {
                    var myeng = mymatch as Melmedex.EngineeringData.Material.IMaterial;
                    IMaterialKeyWord formaterial = MaterialFactory.CreateMaterial(myeng);
                    var mat = formaterial as Material;
                    if (mat != null)
                    {
                        mat.ID = shellsection.ID;
                    }
                    file.Write(formaterial);
                }
            }

            // write wedge elements defined as parts of acp models
            if (_acpwedgeelements.Any())
            {
                // ACP wedge elements are excluded from writeSolidElements and written here
                // instead, with the same per-type formatting.
                file.WriteLine("*ELEMENT_SOLID");
                foreach (var pelement in _acpwedgeelements)
                {
                    // The id and part id fill the first card, and the trailing newline moves the
                    // node ids onto a second card.
                    string line = pelement.Value.Id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                                  pelement.Value.PartId.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) + "\n";
                    switch (pelement.Value.Type)
                    {
                        case ElementTypeEnum.kHex8:
                            line = formatHex8Nodes(line, pelement.Value);
                            break;
                        case ElementTypeEnum.kTet4:
                            line = formatTet4Nodes(line, pelement.Value);
                            break;
                        case ElementTypeEnum.kPyramid5:
                            line = formatPyramid5Nodes(line, pelement.Value);
                            // The pyramid is still written, but it also sets _hasPyramid and
                            // reports an error message, once for every pyramid element.
                            _hasPyramid = true;
                            this.WriteMechanicalErrorMessage(LSDynaSolverExtension.ID_PyramidDetected_Error);
                            break;
                        case ElementTypeEnum.kWedge6:
                            line = formatWedge6Nodes(pelement.Value, line);
                            break;
                        case ElementTypeEnum.kTet10:
                            line = formatTet10Nodes(pelement.Value, line);
                            break;
                        case ElementTypeEnum.kHex20:
                            line = formatHex20Nodes(pelement.Value, line);
                            break;
                        case ElementTypeEnum.kWedge15:
                            line = formatWedge15Nodes(pelement.Value, line);
                            break;
                        case ElementTypeEnum.kPyramid13:
                            line = formatPyramid13Nodes(pelement.Value, line);
                            _hasPyramid = true;
                            this.WriteMechanicalErrorMessage(LSDynaSolverExtension.ID_PyramidDetected_Error);
                            break;
                    }
                    file.WriteLine(line);
                }
            }


        }
        /// <summary>
        /// Writes one *ELEMENT_SOLID block for all solid elements except those already written as
        /// ACP thick-shell composites or ACP wedges. As with shells, the keyword appears whenever
        /// _elementsSolid is non-empty.
        /// </summary>
        private void writeSolidElements(StreamWriter file)
        {
            if (_elementsSolid.Count > 0)
            {
                file.WriteLine("*ELEMENT_SOLID");
                foreach (var element in _elementsSolid)
                {
                    if (!_acpSolidCompositeElements.ContainsKey(element.Id) && !_acpwedgeelements.ContainsKey(element.Id))
                    {
                        string line = element.Id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                                      element.PartId.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) + "\n";
                        switch (element.Type)
                        {
                            case ElementTypeEnum.kHex8:
                                line = formatHex8Nodes(line, element);
                                break;
                            case ElementTypeEnum.kTet4:
                                line = formatTet4Nodes(line, element);
                                break;
                            case ElementTypeEnum.kPyramid5:
                                line = formatPyramid5Nodes(line, element);
                                // Each pyramid element is written normally, and it also sets
                                // _hasPyramid and reports the error again.
                                _hasPyramid = true;
                                this.WriteMechanicalErrorMessage(LSDynaSolverExtension.ID_PyramidDetected_Error);
                                break;
                            case ElementTypeEnum.kWedge6:
                                line = formatWedge6Nodes(element, line);
                                break;
                            case ElementTypeEnum.kTet10:
                                line = formatTet10Nodes(element, line);
                                break;
                            case ElementTypeEnum.kHex20:
                                line = formatHex20Nodes(element, line);
                                break;
                            case ElementTypeEnum.kWedge15:
                                line = formatWedge15Nodes(element, line);
                                break;
                            case ElementTypeEnum.kPyramid13:
                                line = formatPyramid13Nodes(element, line);
                                _hasPyramid = true;
                                this.WriteMechanicalErrorMessage(LSDynaSolverExtension.ID_PyramidDetected_Error);
                                break;
                        }

                        file.WriteLine(line);
                    }
                }
            }
        }
    }
}
