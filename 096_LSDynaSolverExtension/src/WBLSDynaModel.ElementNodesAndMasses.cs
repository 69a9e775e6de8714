/*
 * Turns the model's mesh and settings into solver keyword text, and derives nodal masses from it.
 * It writes 20-node solid element cards, coordinate systems and component sets, and chooses
 * contact keyword options. A family of formatters each take a prefix string and return it with an
 * element's node ids appended as right-aligned 8-column fields, repeating or reordering nodes so
 * each shape fills the layout its card expects. The two mass routines share the same pattern. They
 * gather the element lists, build a part-id to density table from each part's material, then
 * spread every connected element's mass equally over its corner nodes. The inertia routine then
 * sums each node's share as a point mass about a reference point. Both read `_analysis.MeshData`
 * and scale mesh lengths by `_lengthfac`.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using LSDynaSolverExtension.KeyWords.Define;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.Core.Units;
using MechanicalTools;

using ACT = Melmedex.ACT.Automation.Mechanical;
using LSDynaSolverExtension.KeyWords.Node;
using LSDynaSolverExtension.KeyWords.Element;
using Microsoft.Scripting;
using ICoordinateSystem = Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        #region Output

        /// <summary>
        /// Writes the 20-node solid block. The header goes out once before the loop whenever
        /// `_elementsSolidH20` has any entries, and each qualifying element becomes a two-part
        /// card: an id line, then its node lines.
        /// </summary>
        private void writeSolidH20Elements(StreamWriter file)
        {
            if (_elementsSolidH20.Count > 0)
            {
                file.WriteLine("*ELEMENT_SOLID_20");

                foreach (var elem in _elementsSolidH20)
                {
                    // Elements also held in the composite-solid or wedge dictionaries are left out
                    // here, and so is any entry in this list whose type is not kHex20.
                    if (   !_acpSolidCompositeElements.ContainsKey(elem.Id)
                        && !_acpwedgeelements.ContainsKey(elem.Id)
                        && elem.Type == ElementTypeEnum.kHex20)
                    {
                        // Id and part id each fill an 8-column right-aligned field, for example id
                        // 42 becomes six spaces then "42". The trailing newline starts the node
                        // fields on their own line.
                        var result = elem.Id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                                   elem.PartId.ToString("D", CultureInfo.InvariantCulture).PadLeft(8) + "\n";

                        // The formatter breaks the twenty nodes after the tenth. `WriteLine` then
                        // ends the second node line.
                        result = formatHex20NodesAsHex20(elem, result);
                        file.WriteLine(result);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each corner id, then the fifth node id three more times. With five corners that
        /// gives eight fields, a pyramid expressed in an eight-node solid layout, so midside nodes
        /// are not written.
        /// </summary>
        private string formatPyramid13Nodes(PartElement elem, string result)
        {
            foreach (var id in elem.CornerNodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            string lastid = elem.NodeIds[4].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            result += lastid + lastid + lastid ;

            return result;
        }
        
        /// <summary>
        /// Only the six corner positions are written, through the 6-node wedge formatter. A 15-node
        /// wedge therefore goes out with the same eight fields as a 6-node one.
        /// </summary>
        private string formatWedge15Nodes(PartElement elem, string result)
        {
            return this.formatWedge6Nodes(elem, result);
        }
        
        /// <summary>
        /// Appends every node id in stored order with no reordering or repetition. For an 8-node
        /// hex that is eight fields.
        /// </summary>
        private string formatHex8Nodes(string result, PartElement elem)
        {
            foreach (var id in elem.NodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            return result;
        }
  
        /// <summary>
        /// Node id limits to 8 characters
        /// </summary>
        /// <param name="result"></param>
        /// <param name="elem"></param>
        private string formatTet4Nodes(string result, PartElement elem)
        {
            // The four corner ids are written first. The fourth node is then repeated four times,
            // so a tetrahedron fills eight fields as n0 n1 n2 n3 n3 n3 n3 n3.
            foreach (var id in elem.NodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            // `PadLeft` never truncates. An id with more than eight digits widens its field and
            // shifts every later column.
            string lastid = elem.NodeIds[3].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            result += lastid + lastid + lastid + lastid ;

            return result;
        }
        
        /// <summary>
        /// Five ids plus three more copies of the fifth node give eight fields: n0 n1 n2 n3 n4 n4
        /// n4 n4.
        /// </summary>
        private string formatPyramid5Nodes(string result, PartElement elem)
        {
            foreach (var id in elem.NodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            string lastid = elem.NodeIds[4].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            result += lastid + lastid +lastid;

            return result;
        }
       
        /// <summary>
        /// Strings in DYNA need to be only 8 characters
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="result"></param>
        private string formatWedge6Nodes(PartElement elem, String result)
        {
            // The six wedge nodes are reordered to n0 n2 n5 n3 n1 n4 before writing. The stored
            // order is never changed, only this local copy.
            int[] arr = new int[6];
            arr[0] = elem.NodeIds[0];
            arr[1] = elem.NodeIds[2];
            arr[2] = elem.NodeIds[5];
            arr[3] = elem.NodeIds[3];
            arr[4] = elem.NodeIds[1];
            arr[5] = elem.NodeIds[4];

            int j;
            for (j = 0; j < 4; j++)
                result += arr[j].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            var last1 = arr[4].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            var last2 = arr[5].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            // The last two reordered nodes are each written twice, so the output is n0 n2 n5 n3 n1
            // n1 n4 n4, a collapsed eight-node solid.
            result = result + last1 + last1 + last2 + last2;

            return result;
        }

        /// <summary>
        /// The first seven node ids are written in stored order. The last three are written as n8
        /// n9 n7, which moves the eighth stored node to the end of the ten fields.
        /// </summary>
        private string formatTet10Nodes(PartElement elem, String result)
        {
            for (var j = 0; j < 7; j++)
            {
                result += elem.NodeIds[j].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }
            // `NodeIds` must hold at least ten entries, or these indexings throw.
            var last1 = elem.NodeIds[8].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            var last2 = elem.NodeIds[9].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            var last3 = elem.NodeIds[7].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            result = result + last1 + last2 + last3;

            return result;
        }
        
        /// <summary>
        /// Appends every node id in stored order, four fields for a 4-node quad.
        /// </summary>
        private string formatQuadNodes(string result, PartElement elem)
        {
            foreach (var id in elem.NodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            return result;
        }

        /// <summary>
        /// Need to repeat the last node to complete the end of this element
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="result"></param>
        private string formatTria3Nodes(PartElement elem, String result)
        {
            // Writes n0 n1 n2 n2. The repeated third node makes the triangle fill a four-node
            // shell layout.
            result = result + elem.NodeIds[0].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
             elem.NodeIds[1].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
             elem.NodeIds[2].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
             elem.NodeIds[2].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);

            return result;
        }

        /// <summary>
        /// Builds eight fields. The corner ids come first with the third repeated, then the midside
        /// ids with the sixth repeated: n0 n1 n2 n2 n3 n4 n5 n5.
        /// </summary>
        private string formatTria6Nodes(PartElement elem, String result)
        {
            result = "" + result +
                     elem.NodeIds[0].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[1].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[2].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[2].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            result = result + elem.NodeIds[3].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[4].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[5].ToString("D", CultureInfo.InvariantCulture).PadLeft(8) +
                     elem.NodeIds[5].ToString("D", CultureInfo.InvariantCulture).PadLeft(8);

            return result;
        }
        
        /// <summary>
        /// Strings in DYNA need to be only 8 characters
        /// </summary>
        /// <param name="result"></param>
        /// <param name="elem"></param>
        private string formatBeamNodes(string result, PartElement elem)
        {
            // Appends every node id of the beam in stored order with no extra fields.
            foreach (var id in elem.NodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            return result;
        }

        /// <summary>
        /// Writes only the corner ids, so a 20-node hex reduced by this formatter goes out as an
        /// eight-node solid.
        /// </summary>
        private string formatHex20Nodes(PartElement elem, string result)
        {
            foreach (var id in elem.CornerNodeIds)
            {
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
            }

            return result;

        }

        /// <summary>
        /// Writes all node ids in stored order. After the tenth it inserts one newline, so twenty
        /// ids become two lines of ten 8-column fields, 80 characters each.
        /// </summary>
        private string formatHex20NodesAsHex20(PartElement elem, string result)
        {
            int count = 0;
            foreach (var id in elem.NodeIds)
            {
                count += 1;
                result += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(8);
                if (count == 10)
                {
                    result += "\n";
                }
            }

            return result;

        }

        /// <summary>
        /// Total translational mass attributed to the given nodes
        /// </summary>
        /// <param name="nodeIds"></param>
        /// <returns></returns>
        private Quantity GetTranslationalMass(IEnumerable<int> nodeIds)
        {
            var totalMass = new Quantity(0, "kg");

            // Gathers every element type into one list so any mesh element id can be matched back
            // to its part id. Composite shells contribute all elements from every entry of their
            // dictionary.
            List<PartElement> allPartElements = new List<PartElement>();
            allPartElements.AddRange(_elementsSolid);
            allPartElements.AddRange(_elementsShell);
            allPartElements.AddRange(_elementsBeam);
            allPartElements.AddRange(_elementsThicknessShell.Cast<PartElement>()); 
            foreach (var compositeelem in _elementsCompositeShell)
            {
                allPartElements.AddRange(compositeelem.Value.Cast<PartElement>());
            }
            
            
            // Maps part id to density in the user unit system. Parts whose material is not an
            // `IMaterial`, or whose first density datum is null, get no entry, and their elements
            // later add no mass.
            var densityPerPartId = new Dictionary<long, double>();
            foreach (var element in _parts)
            {
                // get density of this part
                var tmpMat = element.WBMaterial;
                if (tmpMat is IMaterial)
                {
                    // Reads only the first datum of the first dependent of the first property
                    // data. Any temperature dependence of density is ignored.
                    IDatum mtlDataDensity =
                        ((tmpMat as IMaterial).GetPropertyByType("Density"))
                        .MaterialPropertyDatas.Get(0).Dependents.Get(0).DatumColl.Get(0);
                    if (mtlDataDensity != null)
                    {
                        var density = new Quantity(mtlDataDensity.Value, mtlDataDensity.Unit);
                        var ro = UnitConverter.ConvertToUserUnitSystem(density);
                        densityPerPartId[element.ID] = ro;
                    }
                }
            }

            var mesh = _analysis.MeshData;
            {
                var nodeidsInmesh = mesh.NodeIds;

                // The input may be empty, which returns zero kg, and it may contain duplicates,
                // each of which is counted again. Ids not found in the mesh are skipped.
                foreach (var nodeId in nodeIds)
                {
                    // indentify whether this node is in this refined meshregion
                    if (!nodeidsInmesh.Contains(nodeId))
                    {
                        continue;
                    }
                    var node = mesh.NodeById(nodeId);
                    if (node != null)
                    {
                        // Each element touching this node hands the node an equal share of its
                        // mass. For example, two connected hexes of 8 kg with 8 corners each give
                        // 8/8 + 8/8 = 2 kg.
                        var connectedIds = node.ConnectedElementIds;
                        var massPerNode = new Quantity(0, "kg");
                        foreach (int elementId in connectedIds)
                        {
                            var element = mesh.ElementById(elementId);
                            // A linear search of the combined list runs for every connected
                            // element. An element not in any list, or whose part is not in
                            // `_parts`, contributes nothing.
                            var localelement = allPartElements.Find(o => o.Id == elementId);
                            if (localelement != null)
                            {
                                var partid = localelement.PartId;
                                var thispart = _parts.Find(o => o.ID == partid);
                                if (thispart != null)
                                {
                                    // get density of this part
                                    double partDensity;
                                    // Elements of parts with no density entry are skipped rather
                                    // than treated as zero.
                                    if (!densityPerPartId.TryGetValue(partid, out partDensity))
                                        continue;
                                    var elementmass = GetElementmass(partDensity,
                                                                     thispart,
                                                                     element);
                                                                                  
                                    // The share is split by corner nodes only, so midside nodes of
                                    // higher-order elements receive no mass here.
                                    int count = element.CornerNodeIds.Count;
                                    if (count > 0)
                                        massPerNode = elementmass / count + massPerNode;

                                }
                            }
                        }
                        totalMass += massPerNode;

                    }

                }
                return totalMass;
            }
        }
                                           
        /// <summary>
        /// Returns one element's mass from its mesh size, the scaling factors and the part's
        /// section data. The dimension picks volume times density, area times thickness times
        /// density, or length times section area times density.
        /// </summary>
        private Quantity GetElementmass(double ro, LsDynaPart part, IElement element)
        {
            var volunit = UnitsManager.GetQuantityUnitForUnitSystem(this.UnitSystem, "Volume");
            var areaunit = UnitsManager.GetQuantityUnitForUnitSystem(this.UnitSystem, "Area");
            var densityunit = UnitsManager.GetQuantityUnitForUnitSystem(this.UnitSystem, "Density");

            // Mesh lengths are scaled by `_lengthfac`, so volumes scale by its cube and areas by
            // its square. With `_lengthfac` = 2, a mesh volume of 1 becomes 8.
            var voluExtfac = _lengthfac * _lengthfac * _lengthfac;
            var areaExtfac = _lengthfac * _lengthfac;
            if (element.Dimension == 3)
            {
                // Solid case: the scaled volume in the unit system's volume unit, multiplied by
                // density in its density unit.
                return new Quantity(element.Volume * voluExtfac, volunit) * new Quantity(ro, densityunit);
            }
            if (element.Dimension == 2)
            {
                var shell = part as LsDynaShellPart;
                if (shell != null)
                {
                    // Shell case. It applies only when the part is an `LsDynaShellPart`, whose
                    // section thickness supplies the third dimension.
                    return new Quantity(element.Area * areaExtfac, areaunit) *
                           shell.ShellSection.Thickness *
                           new Quantity(ro, densityunit);
                }
            }
            if (element.Dimension == 1)
            {
                // line element
                INode n2 = element.CornerNodes[1];
                INode n1 = element.CornerNodes[0];
                // Line length is the straight distance between the first two corner nodes, scaled
                // by `_lengthfac`. Midside nodes do not change it.
                var length = Math.Sqrt( (n2.X - n1.X) * (n2.X - n1.X) +
                                        (n2.Y - n1.Y) * (n2.Y - n1.Y) +
                                        (n2.Z - n1.Z) * (n2.Z - n1.Z)) * this._lengthfac;

                var beam = part as LsDynaBeamPart;
                if (beam != null)
                {
                    var section = beam.CrossSection;
                    if (section != null)
                    {
                        // Beam case. It needs an `LsDynaBeamPart` with a non-null cross section,
                        // and uses that section's area quantity.
                        return new Quantity(length, this.GetLengthUnitForUnitSystem()) *
                               beam.CrossSection.QuantityCrossSectionArea *
                               new Quantity(ro, densityunit);
                    }
                    
                }
               


            }

            // Every case not matched above yields a zero quantity: a shell element of a non-shell
            // part, a line element without a beam section, or another dimension.
            return new Quantity(0, volunit);

        }
                
        /// <summary>
        /// Computes the six mass-inertia terms of the given nodes' lumped masses about the remote
        /// point's connection node. The result is expressed in the user unit for moment of inertia
        /// of mass.
        /// </summary>
        private void GetInertiaMomentOfMass(RemotePointWrapper remote, IEnumerable<int> nodeIds, out Quantity ixx, out Quantity iyy,
         out Quantity izz, out Quantity ixy, out Quantity iyz, out Quantity izx)
        {
            var nodeConnection = GetConnectionNode(remote);
            var unit = this.GetLengthUnitForUnitSystem();
            // Converting one length unit to the user system yields the factor applied to the
            // reference point's coordinates.
            var unitConversionFactor = UnitConverter.ConvertToUserUnitSystem(
                new Quantity(1, unit));

            // The reference point is scaled by this conversion factor, while node coordinates
            // below are scaled by `_lengthfac`. The two must agree for the offsets to be
            // consistent.
            var xo = nodeConnection.x * unitConversionFactor;
            var yo = nodeConnection.y * unitConversionFactor;
            var zo = nodeConnection.z * unitConversionFactor;
            var usingUnit = UnitsManager.GetUserUnitForQuantity("Moment of Inertia of Mass");
            
            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;
            double sum12 = 0;
            double sum23 = 0;
            double sum13 = 0;

            var voluExtfac = _lengthfac * _lengthfac * _lengthfac;
            var areaExtfac = _lengthfac * _lengthfac;

            var allPartElements = new List<PartElement>();
            allPartElements.AddRange(_elementsSolid);
            allPartElements.AddRange(_elementsShell);
            allPartElements.AddRange(_elementsBeam);
            allPartElements.AddRange(_elementsThicknessShell.Cast<PartElement>());


            // Builds the same part-to-density table as the translational-mass routine, with the
            // same skipping of parts that have no readable density.
            var densityperpartid = new Dictionary<long, double>();
            foreach (var element in _parts)
            {
                // get density of this part
                var tmpMat = element.WBMaterial;
                if (tmpMat is IMaterial)
                {
                    IDatum mtlDataDensity =
                        ((tmpMat as IMaterial).GetPropertyByType("Density"))
                        .MaterialPropertyDatas.Get(0).Dependents.Get(0).DatumColl.Get(0);
                    if (mtlDataDensity != null)
                    {
                        var density = new Quantity(mtlDataDensity.Value, mtlDataDensity.Unit);
                        var ro = UnitConverter.ConvertToUserUnitSystem(density);
                        densityperpartid[element.ID] = ro;
                    }
                }


            }
            // Composite shell elements are added after the density table. The order does not
            // matter, since only the list's contents are searched later.
            foreach (var compositeelem in _elementsCompositeShell)
            {
                allPartElements.AddRange(compositeelem.Value.Cast<PartElement>());
            } 





            var mesh = _analysis.MeshData;
            {
                var nodeidsInmesh = mesh.NodeIds;

                foreach (var nodeId in nodeIds)
                {
                    // indentify whether this node is in this refined meshregion
                    if (!nodeidsInmesh.Contains(nodeId))
                    {
                        continue;
                    }
                    var node = mesh.NodeById(nodeId);
                    if (node != null)
                    {
                        var connectedIds = node.ConnectedElementIds;
                        var xyz = mesh.NodeXYZById(nodeId);
                        // Node position in scaled model lengths, used as the point-mass location.
                        var x = xyz[0] * this._lengthfac;
                        var y = xyz[1] * this._lengthfac;
                        var z = xyz[2] * this._lengthfac;

                        var massPerNode = 0.0;
                        foreach (int elementId in connectedIds)
                        {
                            var element = mesh.ElementById(elementId);
                            var localelement = allPartElements.Find(o => o.Id == elementId);
                            if (localelement != null)
                            {
                                var partid = localelement.PartId;
                                var thispart = _parts.Find(o => o.ID == partid);
                                if(thispart != null)
                                {

                                    // Element mass is computed here inline as plain numbers rather
                                    // than through `GetElementmass`. It starts from scaled volume
                                    // and is replaced for shells and beams.
                                    var elementmass = element.Volume * voluExtfac;
                                    if (element.Dimension == 2)
                                    {
                                        // Shell thickness here comes from the part's `Body` and is
                                        // further multiplied by `_cadlengthfac`. It applies to any
                                        // 2-D element whose part is found, not only shell parts.
                                        elementmass = element.Area * thispart.Body.Thickness * areaExtfac * this._cadlengthfac;
                                    }
                                    if (element.Dimension == 1)
                                    {
                                        // line element
                                        INode n2 = element.CornerNodes[1];
                                        INode n1 = element.CornerNodes[0];
                                        var length = Math.Sqrt( (n2.X - n1.X) * (n2.X - n1.X) +
                                                                (n2.Y - n1.Y) * (n2.Y - n1.Y) +
                                                                (n2.Z - n1.Z) * (n2.Z - n1.Z)) * this._lengthfac;

                                        var beam = thispart as LsDynaBeamPart;
                                        if (beam != null)
                                        {
                                            var section = beam.CrossSection;
                                            if (section != null)
                                            {
                                                // A line element keeps the volume-based value unless
                                                // its part is an `LsDynaBeamPart` with a cross
                                                // section. In that case it uses length times the
                                                // section's numeric area.
                                                elementmass = length * section.CrossSectionArea;
                                            }
                                        }
                                    }

                                   
                                    // get density of this part
                                    double partDensity;
                                    if (!densityperpartid.TryGetValue(partid, out partDensity))
                                        continue;
                                    // Density turns the size into mass, and the corner-count split
                                    // below matches the translational-mass routine.
                                    var elementoft1 = partDensity * elementmass;

                                    int count = element.CornerNodeIds.Count;
                                    if (count > 0)
                                        massPerNode = elementoft1 / count + massPerNode;
                                }
                            }
                        }

                        // Point-mass moments about the reference point: each axis term uses the
                        // squared offsets along the other two axes. For example, mass 2 at dx = 3,
                        // dy = dz = 0 gives Ixx = 0 and Iyy = Izz = 18.
                        var h1 = massPerNode * ((y - yo) * (y - yo) + (z - zo) * (z - zo));
                        var i1 = massPerNode * ((z - zo) * (z - zo) + (x - xo)  * (x - xo));
                        var k1 = massPerNode * ((x - xo)  * (x - xo) + (y - yo) * (y - yo));
                        // Products of inertia are summed as m·dx·dy, m·dy·dz and m·dx·dz with a
                        // positive sign.
                        var m1 = massPerNode * ((x - xo)  * (y - yo));
                        var n1m = massPerNode * ((y - yo)  * (z - zo));
                        var p1 = massPerNode * ((x - xo)  * (z - zo));
                        sum1 += h1;
                        sum2 += i1;
                        sum3 += k1;
                        sum12 += m1;
                        sum23 += n1m;
                        sum13 += p1;

                    }

                }
                ixx = new Quantity(sum1, usingUnit);
                iyy = new Quantity(sum2, usingUnit);
                izz = new Quantity(sum3, usingUnit);
                ixy = new Quantity(sum12, usingUnit);
                iyz = new Quantity(sum23, usingUnit);
                izx = new Quantity(sum13, usingUnit);
                // A non-positive diagonal term is replaced by the mean of the other two, in order
                // Ixx, Iyy, Izz, so later checks see the earlier replacements. In the example
                // above Ixx becomes (18 + 18) / 2 = 18.
                if (ixx <= new Quantity(0, usingUnit))
                    ixx = (iyy + izz) / 2;
                if (iyy <= new Quantity(0, usingUnit))
                    iyy = (ixx + izz) / 2;
                if (izz <= new Quantity(0, usingUnit))
                    izz = (ixx + iyy) / 2;
                
            }
        }

        /// <summary>
        /// Total translational mass attributed to the given coordinate systems origin in the mesh
        /// </summary>
        /// <param name="remote"></param>
        /// <returns></returns>
        private Quantity GetTranslationalMass(RemotePointWrapper remote)
        {
            // Uses the remote point's own node id list, so duplicates and nodes outside the mesh
            // follow the rules of the id-list overload.
            return GetTranslationalMass(remote.NodesIds);
        }

        /// <summary>
        /// Writes one coordinate-system definition per analysis coordinate system, given as an
        /// origin, a point along the X axis and a point in the XY plane.
        /// </summary>
        private void WriteCoordinateSystems(StreamWriter file)
        {
            foreach (ICoordinateSystem local in _analysis.CoordinateSystems)
            {
                // Suppression can only be checked when the object is the concrete
                // `CoordinateSystem` type. Other implementations are always written.
                var commonCoordinateSystem = local as Melmedex.ACT.Common.Geometry.CoordinateSystem;
                if (commonCoordinateSystem != null && commonCoordinateSystem.InternalObject.Suppressed)
                    continue;

                DefineCoordinateSystem defineCoordinateSystem;
                defineCoordinateSystem = new DefineCoordinateSystem(){ID = local.Id};
                // The origin is read in the current display length unit and converted to the unit
                // system's length unit before any points are derived.
                var aa = local.Origin.ToArray();
                var unit = GetCurrentUnitFromQuantityName("Length");
                var xo = new Quantity(aa[0], unit);
                var yo = new Quantity(aa[1], unit);
                var zo = new Quantity(aa[2], unit);
                var unit1 = GetLengthUnitForUnitSystem();
                var bb=new double[]{
                xo.GetConvertedValue(unit1),
                yo.GetConvertedValue(unit1), 
                zo.GetConvertedValue(unit1)};
                if (bb.Length >= 3)
                {
                    // The axis points sit at a distance of 1 plus the origin's length from the
                    // origin. This is never less than 1 and grows with the distance from the
                    // global origin. For origin (3,4,0), num = 6, and X axis (1,0,0) gives L =
                    // (9,4,0).
                    var num = 1 + Math.Sqrt(bb[0] * bb[0] + bb[1] * bb[1] + bb[2] * bb[2]);
                    defineCoordinateSystem.xO = (bb[0]);
                    defineCoordinateSystem.yO = (bb[1]);
                    defineCoordinateSystem.zO = (bb[2]);
                    defineCoordinateSystem.xL = (bb[0] + num * (local.XAxis.ToArray()[0]));
                    defineCoordinateSystem.yL = (bb[1] + num * (local.XAxis.ToArray()[1]));
                    defineCoordinateSystem.zL = (bb[2] + num * (local.XAxis.ToArray()[2]));
                    defineCoordinateSystem.xP = (bb[0] + num * (local.YAxis.ToArray()[0]));
                    defineCoordinateSystem.yP = (bb[1] + num * (local.YAxis.ToArray()[1]));
                    defineCoordinateSystem.zP = (bb[2] + num * (local.YAxis.ToArray()[2]));
                    // `Write` emits the definition object's string form directly, so its text
                    // layout is set by that type.
                    file.Write(defineCoordinateSystem);
                }
            }
        }
        /// <summary>
        /// Writes the node, segment, part and element sets for all components
        /// </summary>
        /// <param name="file"></param>
        protected void WriteComponents(StreamWriter file)
        {
            // Each component becomes a node, segment, part or element set keyed by the component's
            // key, chosen by how its selection was made. Components with no ids are skipped.
            foreach (var items in _dComponents)
            {
                
                //Below we step over the seleinfo for this group and decide what  is should be writen.
                
                var tempNodeIds = items.Value.Ids.ToArray();
                if (tempNodeIds.Length == 0) continue;
                switch (items.Value.SelectionType)
                {
                    case SelectionTypeEnum.GeometryEntities: 
                        // The type of the first geometric entity alone decides how the whole
                        // selection is written. A mixed selection is treated as if every entity
                        // had that type.
                        var type = ((IBaseGeoEntity)_analysis.GeoData.GeoEntityById(tempNodeIds[0])).Type;
                        if (type == GeoCellTypeEnum.GeoFace) //element set
                        {
                            // A face selection produces both a node set and a segment set, the
                            // segments taken from the top shell face, under the same key.
                            fWriteNodeSet(file, items.Key, tempNodeIds, SelectionTypeEnum.GeometryEntities);  
                            WriteSegmentSet(file, items.Key, tempNodeIds, MechanicalTools.ShellFaceTypeEnum.Top); 
                        }
                        if (type == GeoCellTypeEnum.GeoBody)
                        {
                            WritePartSet(file, items.Key, tempNodeIds);
                        }
                        if (type == GeoCellTypeEnum.GeoEdge || type == GeoCellTypeEnum.GeoVertex)
                        {
                            fWriteNodeSet(file, items.Key, tempNodeIds, SelectionTypeEnum.GeometryEntities);
                        }
                        break;
                    // Selection types other than the three handled cases fall through and write
                    // nothing for that component.
                    case SelectionTypeEnum.MeshNodes:
                        fWriteNodeSet(file, items.Key, tempNodeIds, SelectionTypeEnum.MeshNodes);
                        break;
                    case SelectionTypeEnum.MeshElements:
                        FwriteElementsSet(file, items.Key, tempNodeIds);
                        break;
                }

            }
        }

        /// <summary>
        /// Get the default main option for the contact
        /// </summary>
        /// <returns></returns>
        private string GetDefaultContactMainOption(IDualScopedContactDataObject contact, bool isthermal)
        {
           // Passes the model's own analysis to the static overload, which selects the keyword
           // option from contact type, behavior, formulation and geometry.
           return  GetDefaultContactMainOption(contact, _analysis, isthermal);
        }

        /// <summary>
        /// Get the default main option for the contact
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultContactMainOption(IDualScopedContactDataObject contact,
            IAnalysis analysis,
            bool isthermal)
        {
            var contact_type = contact.ContactType;
            var contact_behavior = contact.ContactBehavior;
            // The geometry type of the mobile side alone steers every branch below. Contact types
            // not handled below, or geometry types they do not match, return an empty string.
            var type = GetGeometryType(contact.MobileGeometry, analysis);
            var outputstr = "";

            if (contact_type == ContactTypeEnum.Bonded ||
                contact_type == ContactTypeEnum.Frictionless)
            {
                // Bonded and frictionless contacts use a tied option whose suffix follows the
                // formulation. For example, bonded, Contact_Constraint, face and Asymmetric gives
                // "TIED_NODES_TO_SURFACE_CONSTRAINED_OFFSET".
                string offsetstr = "OFFSET";
                if (contact.ContactFormulation == ContactFormulationEnum.Contact_Constraint)
                {
                    offsetstr = "CONSTRAINED_OFFSET";
                }
                if (contact.ContactFormulation == ContactFormulationEnum.Beam_Contact)
                {
                    offsetstr = "BEAM_OFFSET";
                }
                MechanicalTools.IStressBreakability sb = contact.ContactBreakability as MechanicalTools.IStressBreakability;
                // On faces, the Asymmetric and Symmetric behaviors both map to nodes-to-surface.
                // Any other behavior maps to surface-to-surface.
                if (type == GeoCellTypeEnum.GeoFace)
                {
                    var onewaycontact = contact_behavior;
                    switch (onewaycontact)
                    {
                        case ContactBehaviorEnum.Asymmetric:
                            outputstr = string.Format("TIED_NODES_TO_SURFACE_{0}", offsetstr);
                            break;
                        case ContactBehaviorEnum.Symmetric:
                            outputstr = string.Format("TIED_NODES_TO_SURFACE_{0}", offsetstr);
                            break;
                        default:
                            outputstr = string.Format("TIED_SURFACE_TO_SURFACE_{0}", offsetstr);
                            break;
                    }
                }
                if (type == GeoCellTypeEnum.GeoEdge || type == GeoCellTypeEnum.GeoVertex)
                {
                    outputstr = string.Format("TIED_NODES_TO_SURFACE_{0}", offsetstr);
                }

                // Body geometry always maps to the single-surface tied option, whatever the
                // formulation, and the tiebreak branch below does not change it.
                if (type == GeoCellTypeEnum.GeoBody)
                {
                    outputstr = "AUTOMATIC_SINGLE_SURFACE_TIED";
                }

                // A stress-based breakability replaces the tied face, edge and vertex options with
                // tiebreak options. The offset suffix is then dropped.
                if (sb != null)
                {
                    if (type == GeoCellTypeEnum.GeoFace)
                    {
                        var onewaycontact = contact_behavior;
                        switch (onewaycontact)
                        {
                            case ContactBehaviorEnum.Asymmetric:
                                outputstr = "AUTOMATIC_ONE_WAY_SURFACE_TO_SURFACE_TIEBREAK";
                                break;
                            case ContactBehaviorEnum.Symmetric:
                                outputstr = "AUTOMATIC_ONE_WAY_SURFACE_TO_SURFACE_TIEBREAK";
                                break;
                            default:
                                outputstr = "AUTOMATIC_SURFACE_TO_SURFACE_TIEBREAK";
                                break;
                        }
                    }

                    if (type == GeoCellTypeEnum.GeoEdge || type == GeoCellTypeEnum.GeoVertex)
                    {
                        outputstr = "TIEBREAK_NODES_TO_SURFACE";
                    }
                }
            }

            // Force-based and rigid-body contacts map to automatic options. Faces and bodies
            // follow the behavior switch, and edges and vertices always take nodes-to-surface.
            if (contact_type == ContactTypeEnum.ForceBased ||
                contact_type == ContactTypeEnum.RigidBody)
            {
                if (type == GeoCellTypeEnum.GeoFace || type == GeoCellTypeEnum.GeoBody)
                {
                    var onewaycontact = contact_behavior;
                    switch (onewaycontact)
                    {
                        case ContactBehaviorEnum.Asymmetric:
                            outputstr = "AUTOMATIC_NODES_TO_SURFACE";
                            break;
                        case ContactBehaviorEnum.Symmetric:
                            outputstr = "AUTOMATIC_NODES_TO_SURFACE";
                            break;
                        default:
                            outputstr = "AUTOMATIC_SURFACE_TO_SURFACE";
                            break;
                    }

                }

                if (type == GeoCellTypeEnum.GeoEdge || type == GeoCellTypeEnum.GeoVertex)
                {
                    outputstr = "AUTOMATIC_NODES_TO_SURFACE";
                }
                // In the thermal case the geometric choice is overridden by a plain
                // surface-to-surface option, and a warning is reported through the analysis.
                if (isthermal)
                {
                    outputstr = "SURFACE_TO_SURFACE";
                    WriteMechanicalWarningMessage("This Contact has been converted to Symmetric", analysis);
                }
            }

            return outputstr;
        }

        /// <summary>
        /// Get the default main option for the contact
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultContactMainOption(ISingleScopedContactDataObject contact,
            IAnalysis analysis,
            bool isthermal)
        {
            // A single-scoped contact supports only rigid-body and force-based types, both mapped
            // to automatic single-surface.
            switch (contact.ContactType)
            {
                case ContactTypeEnum.RigidBody:
                    return "AUTOMATIC_SINGLE_SURFACE";
                case ContactTypeEnum.ForceBased:
                    return "AUTOMATIC_SINGLE_SURFACE";
                default:
                    // Any other contact type throws a `ContactException` that carries the contact
                    // and a resource message, rather than returning an empty option.
                    var errorMessage = LSDynaSolverExtension.ID_BondedReinforcementBodyInteractionError;
                    throw new ContactException(contact, errorMessage);
            }
        }
    #endregion
    }
}
