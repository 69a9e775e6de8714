/*
 * Writes LS-DYNA set cards for the analysis mesh: element sets split into beam, shell and solid
 * lists, and segment sets built from the faces (or, in 2D, the edges) of elements in selected mesh
 * regions. Face node lists come from per-type helpers that read an element's corner nodes in fixed
 * orders and pad triangles to four ids by repeating a node. A face is kept only when each of its
 * nodes lies in the node set of the selected regions. Each id on a data line is printed as an
 * invariant-culture integer right-aligned in a 10-character field. A separate routine writes the
 * solver unit token into a units file in the solver directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Globalization;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACTLSDYNA.Interfaces;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Emits up to three cards that share the same set id: *SET_BEAM for two- and three-node
        /// line elements, *SET_SHELL_LIST for quads and triangles, and *SET_SOLID for hexas, tets
        /// and pyramids. A group with no members writes nothing, and element types outside these
        /// lists go to no card.
        /// </summary>
        private void FwriteElementsSet(StreamWriter file, Int32 sid, IEnumerable<int> ids)
        {
            // Running character count of the id fields written, 10 per id; a row break follows
            // each id that brings it to a multiple of 80.
            int strcnt1 = 0;
            // Add non-unique indices into a HashSet to get unique indices
            HashSet<int> uniqueSetOfIds = new HashSet<Int32>();
            // Duplicates collapse here, so an element listed twice is written once; each of the
            // three queries below looks every unique id up in the mesh again.
            foreach (int id in ids)
            {
                uniqueSetOfIds.Add(id);
            }
            // List containing Beam/Cable and Spring/Dummy elements
            List<int> LineElementsIds = (from id in uniqueSetOfIds
                                         let element = Mesh.ElementById(id)
                                         where element.Type == ElementTypeEnum.kLine3 || element.Type == ElementTypeEnum.kLine2
                                         select element.Id).ToList();
            // Solid group: linear and quadratic hexa, tetra and pyramid types.
            List<int> SolidElementsIds = (from id in uniqueSetOfIds
                                          let element = Mesh.ElementById(id)
                                          where element.Type == ElementTypeEnum.kHex8 || element.Type == ElementTypeEnum.kHex20 ||
                                                        element.Type == ElementTypeEnum.kTet10 || element.Type == ElementTypeEnum.kTet4 ||
                                                        element.Type == ElementTypeEnum.kPyramid5 || element.Type == ElementTypeEnum.kPyramid13
                                          select element.Id).ToList();
            // Shell group: linear and quadratic quads and triangles.
            List<int> ShellElementsIds = (from id in uniqueSetOfIds
                                          let element = Mesh.ElementById(id)
                                          where element.Type == ElementTypeEnum.kQuad4 || element.Type == ElementTypeEnum.kQuad8 ||
                                                element.Type == ElementTypeEnum.kTri3 || element.Type == ElementTypeEnum.kTri6
                                          select element.Id).ToList();

            // Beam block, written first while the counter still starts at zero.
            if (LineElementsIds.Any())
            {
                StringBuilder Bstr = new StringBuilder();
                file.WriteLine("*SET_BEAM");
                // The set id sits alone on the next card line, right-aligned in 10 columns, e.g.
                // sid 7 becomes nine spaces then "7".
                string ssid = sid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                file.WriteLine(ssid);
                // Output elements
                foreach (Int32 index in LineElementsIds)
                {
                    // Counting characters rather than ids lets the modulo test below also decide
                    // how the final row is ended.
                    strcnt1 += 10;
                    Bstr.Append(index.ToString("D", CultureInfo.InvariantCulture).PadLeft(10));
                    //print 8 entries per row
                    if (strcnt1 % 80 == 0)
                    {
                        Bstr.Append("\n");
                    }
                }
                // When the last id closed a full row the builder already ends in "\n", so Write
                // avoids an empty card line; otherwise WriteLine ends the partial row. Example: 8
                // beam ids give a count of 80 and use Write, while 5 ids give 50 and use
                // WriteLine.
                if (strcnt1 % 80 == 0)
                {
                    file.Write(Bstr.ToString());
                }
                else
                {
                    file.WriteLine(Bstr.ToString());
                }
            }

            // Shell block; it keeps using the same counter and the same 10-wide fields as the beam
            // block.
            if (ShellElementsIds.Any())
            {
                StringBuilder Sstr = new StringBuilder();
                file.WriteLine("*SET_SHELL_LIST");
                string ssid = sid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                file.WriteLine(ssid);
                // Output elements
                foreach (Int32 index in ShellElementsIds)
                {
                    strcnt1 += 10;
                    Sstr.Append(index.ToString("D", CultureInfo.InvariantCulture).PadLeft(10));
                    //print 8 entries per row
                    if (strcnt1 % 80 == 0)
                    {
                        Sstr.Append("\n");
                    }
                }
                if (strcnt1 % 80 == 0)
                {
                    file.Write(Sstr.ToString());
                }
                else
                {
                    file.WriteLine(Sstr.ToString());
                }
            }

            // Solid block, laid out with the same counter and field width as the blocks above.
            if (SolidElementsIds.Any())
            {
                StringBuilder Solstr = new StringBuilder();
                file.WriteLine("*SET_SOLID");
                string ssid = sid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                file.WriteLine(ssid);
                // Output elements
                foreach (Int32 index in SolidElementsIds)
                {
                    strcnt1 += 10;
                    Solstr.Append(index.ToString("D", CultureInfo.InvariantCulture).PadLeft(10));
                    //print 8 entries per row
                    if (strcnt1 % 80 == 0)
                    {
                        Solstr.Append("\n");
                    }
                }
                if (strcnt1 % 80 == 0)
                {
                    file.Write(Solstr.ToString());
                }
                else
                {
                    file.WriteLine(Solstr.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one *SET_SEGMENT card in which each element of the given mesh regions contributes
        /// at most one segment, chosen by element type. Node and element ids are first pooled over
        /// all regions, so the face helpers test membership against the combined node set.
        /// </summary>
        private void WriteSegmentSet2(StreamWriter file, Int32 nsid, IEnumerable<int> ids)
        {
            file.WriteLine("*SET_SEGMENT");
            string ssid = nsid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
            file.WriteLine(ssid);

            HashSet<int> uniqueNodeids = new HashSet<int>();
            foreach (int id in ids)
            {
                // Node ids of every region are merged into one set for the solid-element face
                // tests below.
                uniqueNodeids.UnionWith(Mesh.MeshRegionById(id).NodeIds);
            }

            // Element ids are merged the same way, so an element shared by two regions is handled
            // once.
            HashSet<int> uniqueElementsIds = new HashSet<int>();
            foreach (int id in ids)
            {
                uniqueElementsIds.UnionWith(Mesh.MeshRegionById(id).ElementIds);
            }

            // List of segments colleced. A segment has 4 node ids
            List<List<int>> listOfsegments = new List<List<int>>();

            foreach (int elementUniqueId in uniqueElementsIds)
            {
                // Ids that do not resolve to an element are skipped.
                if (Mesh.ElementById(elementUniqueId) != null)
                {
                    IElement element = Mesh.ElementById(elementUniqueId);
                    List<int> segment = null;
                    // Triangles and quads give the element itself as the segment; solid types pass
                    // the pooled node set to a helper that returns a single face. Types without a
                    // case, such as Hex20 or pyramids, leave segment null and add nothing.
                    switch (element.Type)
                    {
                        case ElementTypeEnum.kTri3:
                            segment = GetTriangleSegment(element);
                            break;

                        case ElementTypeEnum.kQuad4:
                            segment = GetShellSegment(element);
                            break;

                        case ElementTypeEnum.kTet4:
                            segment = GetTet4Segment(uniqueNodeids, element);
                            break;

                        case ElementTypeEnum.kTri6:
                            segment = GetTriangleSegment(element);
                            break;

                        case ElementTypeEnum.kQuad8:
                            segment = GetShellSegment(element);
                            break;

                        case ElementTypeEnum.kHex8:
                            // For a hexa this is the first face, in GetHexaSegment's fixed order,
                            // whose four nodes are all selected.
                            segment = GetHexaSegment(uniqueNodeids, element);
                            break;

                        case ElementTypeEnum.kTet10:
                            segment = GetTet4Segment(uniqueNodeids, element);
                            break;

                        case ElementTypeEnum.kWedge6:
                            segment = GetWedgeSegment(uniqueNodeids, element);
                            break;

                        case ElementTypeEnum.kWedge15:
                            segment = GetWedgeSegment(uniqueNodeids, element);
                            break;
                    }

                    // A null result means no face of the element qualified.
                    if (segment != null)
                    {
                        listOfsegments.Add(segment);
                    }
                }
            }

            // Each segment becomes one card line of 10-wide ids, in the order the element set
            // enumerated them.
            foreach (List<int> segment in listOfsegments)
            {
                string segInOneLine = "";
                foreach (int id in segment)
                {
                    segInOneLine += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                }
                file.WriteLine(segInOneLine);
            }
        }
        
        /// <summary>
        /// Writes a *SET_SEGMENT card from element faces in 3D or element edges when Is2DAnalysis
        /// is set. Regions are handled one at a time, so a face is kept only if all its nodes
        /// belong to the same region, and an element can add every matching face instead of just
        /// one. faceEnum Top reverses the node order of shell segments.
        /// </summary>
        private void WriteSegmentSet(StreamWriter file, Int32 nsid, IEnumerable<int> regionids, ShellFaceTypeEnum faceEnum = ShellFaceTypeEnum.Bottom)
        {
            file.WriteLine("*SET_SEGMENT");
            string ssid = nsid.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
            file.WriteLine(ssid);

            // List of segments colleced. A segment has 4 node ids
            List<List<int>> listOfsegments = new List<List<int>>();

            List<int> regionlist = regionids.ToList();
            
            foreach (int regionId in regionlist)
            {
                // Each region is passed on its own, so the membership test below uses only this
                // region's node ids.
                var uniqueNodeids = GetNodesIdsFromRegionIds(new List<int>{regionId});
                HashSet<int> elementIdsSet = GetElementsIdsFromRegionIds(new List<int>{regionId});
                foreach (int elementId in elementIdsSet)
                {
                    var elementMesh = Mesh.ElementById(elementId);
                    var isShellElement = elementMesh.IsShellElement();

                    if (elementMesh != null)
                    {
                        IElement element = elementMesh;

                        IEnumerable<List<int>> segments = null;
                        // 3D yields four-node faces; 2D yields two-node edges, so those card lines
                        // carry two ids.
                        if (!Is2DAnalysis)
                        {
                            segments = GetElementFacesNodesIds(element);
                        }
                        else
                        {
                            segments = GetElement2DLinesNodesIds(element);
                        }
                        
                        foreach (List<int> segment in segments)
                        {
                            // A segment is kept only if every one of its node ids is in the
                            // region's node set; the loop stops at the first miss.
                            bool lineOrfaceIsIncluded = false;
                            foreach (int seg in segment)
                            {
                                lineOrfaceIsIncluded = uniqueNodeids.Contains(seg);
                                if (!lineOrfaceIsIncluded) break;
                            }
                            if (lineOrfaceIsIncluded)
                            {
                                // Reversing flips the winding, e.g. quad [a,b,c,d] becomes
                                // [d,c,b,a] and padded triangle [a,b,c,c] becomes [c,c,b,a]. The
                                // face helpers build new lists, so reversing in place leaves the
                                // element's own node ids untouched.
                                if (isShellElement && faceEnum == ShellFaceTypeEnum.Top)//Top face normal needs to be flipped in LSDyna
                                {
                                  segment.Reverse();
                                }
                                // No deduplication happens here; a face matched through two
                                // regions is added twice.
                                listOfsegments.Add(segment);
                            }
                            
                        }
                    }
                }
            }
           
            // Same line format as WriteSegmentSet2: one segment per line, ids in 10-wide fields.
            foreach (List<int> segment in listOfsegments)
            {
                string segInOneLine = "";
                foreach (int id in segment)
                {
                    segInOneLine += id.ToString("D", CultureInfo.InvariantCulture).PadLeft(10);
                }
                file.WriteLine(segInOneLine);
            }
        }

        
        /// <summary>
        /// Returns, without writing anything, every face of every element in the regions selected
        /// on obj whose nodes all lie in the pooled node set of those regions. Unlike
        /// WriteSegmentSet, nodes are pooled across all regions before the test.
        /// </summary>
        private List<List<int>> GetSegments(ISingleScopedDataObject obj)
        {
            ISelectionInfo componentInfo =  GetComponent(obj);
            IList<int> selectedRegionsIds = componentInfo.Ids;
            
            
            HashSet<int> uniqueNodeids = new HashSet<int>();
            // Regions with no nodes or a null node list add no nodes, but their elements are still
            // collected in the next loop.
            foreach (int id in selectedRegionsIds)
            {
                IMeshRegion region = Mesh.MeshRegionById(id);
                if(region.NodeCount <=0) continue;
                IList<int> coll = region.NodeIds;
                if (coll == null) continue;
                uniqueNodeids.UnionWith(coll);
            }

            HashSet<int> uniqueElementsIds = new HashSet<int>();
            foreach (int id in selectedRegionsIds)
            {
                uniqueElementsIds.UnionWith(Mesh.MeshRegionById(id).ElementIds);
            }
            
            // List of segments colleced. A segment has 4 node ids
            List<List<int>> listOfsegments = new List<List<int>>();

            // Example: a hexa with only its nodes 4 to 7 selected contributes just the face
            // 4,5,6,7; each face touching nodes 0 to 3 fails the test.
            foreach (int elementUniqueId in uniqueElementsIds)
            {
                IElement element = Mesh.ElementById(elementUniqueId);
                if (element != null)
                {
                        var segments = GetElementFacesNodesIds(element);
                        foreach (List<int> segment in segments)
                        {
                            bool queryResult = false;
                            foreach (int seg in segment)
                            {
                                queryResult = uniqueNodeids.Contains(seg);
                                if (!queryResult) break;
                            }
                            if (queryResult)
                            {
                                listOfsegments.Add(segment);
                            }
                        }
                }
            }

            return listOfsegments;
        }
        /// <summary>
        /// Keys are element ids, so an element with two matching faces keeps only the first one.
        /// Each element can keep at most one face here.
        /// </summary>
        private Dictionary<long, List<int>> GetElegmentSegmentsDictionary(ISingleScopedDataObject obj)
        {
            // Same pooling and face test as GetSegments; only the result shape differs, keyed by
            // element id.
            ISelectionInfo componentInfo =  GetComponent(obj);
            IList<int> selectedRegionsIds = componentInfo.Ids;
            
            
            HashSet<int> uniqueNodeids = new HashSet<int>();
            foreach (int id in selectedRegionsIds)
            {
                IMeshRegion region = Mesh.MeshRegionById(id);
                if(region.NodeCount <=0) continue;
                IList<int> coll = region.NodeIds;
                if (coll == null) continue;
                uniqueNodeids.UnionWith(coll);
            }

            HashSet<int> uniqueElementsIds = new HashSet<int>();
            foreach (int id in selectedRegionsIds)
            {
                uniqueElementsIds.UnionWith(Mesh.MeshRegionById(id).ElementIds);
            }
            
            // List of segments colleced. A segment has 4 node ids
            Dictionary<long, List<int>> listOfsegments = new Dictionary<long, List<int>>();

            foreach (int elementUniqueId in uniqueElementsIds)
            {
                IElement element = Mesh.ElementById(elementUniqueId);
                if (element != null)
                {
                        var segments = GetElementFacesNodesIds(element);
                        foreach (List<int> segment in segments)
                        {
                            bool queryResult = false;
                            foreach (int seg in segment)
                            {
                                queryResult = uniqueNodeids.Contains(seg);
                                if (!queryResult) break;
                            }
                            // The key check makes later matching faces of an element skip silently
                            // instead of making Add throw on a duplicate key.
                            if (queryResult && !listOfsegments.ContainsKey(elementUniqueId))
                            {
                                listOfsegments.Add(elementUniqueId, segment);
                            }
                        }
                }
            }

            return listOfsegments;
        }

        /// <summary>
        /// Maps an element to its candidate faces as four-node lists: one segment for triangles and
        /// quads (the element itself), four for tets, six for hexas, five for wedges. Other types,
        /// such as line elements and pyramids, fall through to the empty list, so callers add
        /// nothing for them. Quadratic types share the helpers of their linear counterparts.
        /// </summary>
        private IEnumerable<List<int>> GetElementFacesNodesIds(IElement myElement)
        {
            List<List<int>> segments = new List<List<int>>();
            switch (myElement.Type)
            {
                case ElementTypeEnum.kTri3:
                    segments = new List<List<int>> { GetTriangleSegment(myElement) };
                    break;

                case ElementTypeEnum.kQuad4:
                    segments = new List<List<int>> { GetShellSegment(myElement) };
                    break;

                case ElementTypeEnum.kTet4:
                    segments = GetTet4Segments(myElement);
                    break;

                case ElementTypeEnum.kTri6:
                    
                    segments = new List<List<int>>{GetTriangleSegment(myElement)};
                    break;

                case ElementTypeEnum.kQuad8:
                    
                    segments =  new List<List<int>>{GetShellSegment(myElement)};
                    break;

                case ElementTypeEnum.kHex8:
                    segments = GetHexaSegments(myElement);
                    break;

                case ElementTypeEnum.kHex20:
                    
                    segments =  GetHexaSegments(myElement); 
                    break;

                case ElementTypeEnum.kTet10:
                    segments = GetTet4Segments(myElement);
                    break;

                case ElementTypeEnum.kWedge6:
                    segments = GetWedgeSegments(myElement);
                    break;

                case ElementTypeEnum.kWedge15:
                    segments = GetWedgeSegments(myElement);
                    break;
            }

            return segments;
        }

        /// <summary>
        /// Builds five faces from six corner nodes: two triangular ends (0,2,1 and 4,5,3), padded
        /// to four ids by repeating their last node, and three quadrilateral sides. Example:
        /// corners 10 to 15 give the first end as 10,12,11,11.
        /// </summary>
        private List<List<int>> GetWedgeSegments(IElement wedge)
        {
            List<int> segment1 = new List<int> { wedge.CornerNodeIds[0], wedge.CornerNodeIds[2],  wedge.CornerNodeIds[1], wedge.CornerNodeIds[1] };
            List<int> segment2 = new List<int> { wedge.CornerNodeIds[4], wedge.CornerNodeIds[5],  wedge.CornerNodeIds[3], wedge.CornerNodeIds[3] };
            List<int> segment3 = new List<int> { wedge.CornerNodeIds[0], wedge.CornerNodeIds[1],  wedge.CornerNodeIds[4], wedge.CornerNodeIds[3] };
            List<int> segment4 = new List<int> { wedge.CornerNodeIds[3], wedge.CornerNodeIds[5],  wedge.CornerNodeIds[2], wedge.CornerNodeIds[0] };
            List<int> segment5 = new List<int> { wedge.CornerNodeIds[5], wedge.CornerNodeIds[4],  wedge.CornerNodeIds[1], wedge.CornerNodeIds[2] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3, segment4, segment5 };
            return segments;
        }  

        /// <summary>
        /// Six quadrilateral faces from eight corners: corners 0 to 3 and 4 to 7 form the two end
        /// faces, with the first listed as 1,0,3,2 so it winds opposite to 4,5,6,7; the other four
        /// faces join matching edges of the two ends.
        /// </summary>
        private List<List<int>> GetHexaSegments(IElement hex)
        {
            List<int> segment1 = new List<int> { hex.CornerNodeIds[1],  hex.CornerNodeIds[0], hex.CornerNodeIds[3], hex.CornerNodeIds[2] };
            List<int> segment2 = new List<int> { hex.CornerNodeIds[0],  hex.CornerNodeIds[1], hex.CornerNodeIds[5], hex.CornerNodeIds[4] };
            List<int> segment3 = new List<int> { hex.CornerNodeIds[1],  hex.CornerNodeIds[2], hex.CornerNodeIds[6], hex.CornerNodeIds[5] };
            List<int> segment4 = new List<int> { hex.CornerNodeIds[2],  hex.CornerNodeIds[3], hex.CornerNodeIds[7], hex.CornerNodeIds[6] };
            List<int> segment5 = new List<int> { hex.CornerNodeIds[3],  hex.CornerNodeIds[0], hex.CornerNodeIds[4], hex.CornerNodeIds[7] };
            List<int> segment6 = new List<int> { hex.CornerNodeIds[4],  hex.CornerNodeIds[5], hex.CornerNodeIds[6], hex.CornerNodeIds[7] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3, segment4, segment5, segment6 };
            return segments;
        }

        /// <summary>
        /// Four triangular faces, each padded to four ids by repeating its third node; corners
        /// 20,21,22,23 give the first face as 21,20,22,22.
        /// </summary>
        private List<List<int>> GetTet4Segments(IElement tet4)
        {
            List<int> segment1 = new List<int> { tet4.CornerNodeIds[1], tet4.CornerNodeIds[0], tet4.CornerNodeIds[2], tet4.CornerNodeIds[2] };
            List<int> segment2 = new List<int> { tet4.CornerNodeIds[0], tet4.CornerNodeIds[1], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };
            List<int> segment3 = new List<int> { tet4.CornerNodeIds[1], tet4.CornerNodeIds[2], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };
            List<int> segment4 = new List<int> { tet4.CornerNodeIds[2], tet4.CornerNodeIds[0], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3, segment4 };
            return segments;
        }

        /// <summary>
        /// 2D counterpart of GetElementFacesNodesIds: returns the element's edges as two-node
        /// lines, and any type other than triangles and quads returns an empty list.
        /// </summary>
        private IEnumerable<List<int>> GetElement2DLinesNodesIds(IElement myElement)
        {
            List<List<int>> segments = new List<List<int>>();
            
            switch (myElement.Type)
            {
                case ElementTypeEnum.kTri3:
                    segments = Get2DTriangleSegment(myElement);
                    break;

                case ElementTypeEnum.kQuad4:
                    segments = Get2DShellSegment(myElement);
                    break;

                case ElementTypeEnum.kTri6:
                    segments = Get2DTriangleSegment(myElement);
                    break;

                case ElementTypeEnum.kQuad8:
                    segments = Get2DShellSegment(myElement);
                    break;


            }
            return segments;
        }

        /// <summary>
        /// Writes one unit-system token to "file.actunits" in the solver directory; nothing is
        /// written when _analysis is not an IDataObjectContainer.
        /// </summary>
        private void WriteSolverUnits()
        {
            IDataObjectContainer container = _analysis as IDataObjectContainer;
            if (container != null)
            {
                // If Access.SolverFilesDirectory throws, the exception is printed and this
                // fallback stays in use. The file name is appended with no separator added.
                string solverPath = _solverFilesDirectory; //Default to this if error reading is encountered
                try
                {
                    solverPath = Access.SolverFilesDirectory;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                // Create truncates an existing file, so no old trailing bytes remain.
                FileStream fs = new FileStream(solverPath + @"file.actunits", FileMode.Create);
                StreamWriter file = new StreamWriter(fs);
                //switch case DS_SOLV_NMM, DS_SOLV_UMKS, DS_SOLV_BFT, DS_SOLV_BIN, DS_SOLV_MKS, DS_SOLV_CGS
                switch (this.UnitSystem)
                {
                    case "DS_SOLV_NMM":
                        {
                            file.WriteLine("SOLV_MPA");
                        }
                        break;
                    case "DS_SOLV_UMKS":
                        {
                            file.WriteLine("SOLV_UMKS");
                        }
                        break;
                    case "DS_SOLV_BFT":
                        {
                            file.WriteLine("SOLV_BFT");
                        }
                        break;
                    case "DS_SOLV_BIN":
                        {
                            file.WriteLine("SOLV_BIN");
                        }
                        break;                     
                    case "DS_SOLV_MKS":
                        {
                            file.WriteLine("SOLV_MKS");
                        }
                        break;
                    case "DS_SOLV_CGS":
                        {
                            file.WriteLine("SOLV_CGS");
                        }
                        break;
                    default:
                        {
                            file.WriteLine("SOLV_MPA");
                        }
                        break;
                }
                // Closing the writer flushes its buffered text before the stream itself is closed.
                file.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Returns the first of the six hexa faces, checked from segment1 to segment6, whose four
        /// node ids are all in uniqueNodeids, or null when none match, in which case
        /// WriteSegmentSet2 drops the element.
        /// </summary>
        private List<int> GetHexaSegment(HashSet<int> uniqueNodeids, IElement hex)
        {
            List<int> segment1 = new List<int> { hex.CornerNodeIds[1],  hex.CornerNodeIds[0], hex.CornerNodeIds[3], hex.CornerNodeIds[2] };
            List<int> segment2 = new List<int> { hex.CornerNodeIds[0],  hex.CornerNodeIds[1], hex.CornerNodeIds[5], hex.CornerNodeIds[4] };
            List<int> segment3 = new List<int> { hex.CornerNodeIds[1],  hex.CornerNodeIds[2], hex.CornerNodeIds[6], hex.CornerNodeIds[5] };
            List<int> segment4 = new List<int> { hex.CornerNodeIds[2],  hex.CornerNodeIds[3], hex.CornerNodeIds[7], hex.CornerNodeIds[6] };
            List<int> segment5 = new List<int> { hex.CornerNodeIds[3],  hex.CornerNodeIds[0], hex.CornerNodeIds[4], hex.CornerNodeIds[7] };
            List<int> segment6 = new List<int> { hex.CornerNodeIds[4],  hex.CornerNodeIds[5], hex.CornerNodeIds[6], hex.CornerNodeIds[7] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3, segment4, segment5, segment6 };
            IEnumerable<List<int>> collectionWithContainingFace =
                from face in segments
                where uniqueNodeids.Contains(face[0])
                    where uniqueNodeids.Contains(face[1])
                        where uniqueNodeids.Contains(face[2])
                            where uniqueNodeids.Contains(face[3])
                                select face;

            List<int> nodeIdsOfTheFaceBeingSelected = collectionWithContainingFace.FirstOrDefault();

            return nodeIdsOfTheFaceBeingSelected;
        }

        /// <summary>
        /// Quad4 returns all of its node ids; any other type passed here, such as Quad8, returns
        /// only its corner nodes, giving a four-node segment without midside nodes.
        /// </summary>
        private List<int> GetShellSegment(IElement shell)
        {
            if (shell.Type == ElementTypeEnum.kQuad4)
            {
                return shell.NodeIds.ToList();
            }
            return shell.CornerNodeIds.ToList();
        }

        /// <summary>
        /// Four edges walking the corners in order and closing from corner 3 back to 0; corners
        /// 1,2,3,4 give 1-2, 2-3, 3-4 and 4-1.
        /// </summary>
        private List<List<int>> Get2DShellSegment(IElement quad)
        {
            List<int> segment1 = new List<int> { quad.CornerNodeIds[0], quad.CornerNodeIds[1] };
            List<int> segment2 = new List<int> { quad.CornerNodeIds[1], quad.CornerNodeIds[2] };
            List<int> segment3 = new List<int> { quad.CornerNodeIds[2], quad.CornerNodeIds[3] };
            List<int> segment4 = new List<int> { quad.CornerNodeIds[3], quad.CornerNodeIds[0] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3, segment4 };
            return segments;
        }

        /// <summary>
        /// Corner ids of a triangle with the third repeated, the four-node degenerate form of a
        /// segment: 5,6,7 becomes 5,6,7,7. A list of any other length is returned as it is.
        /// </summary>
        private List<int> GetTriangleSegment(IElement shell)
        {
            List<int> triangleCornerNodes = shell.CornerNodeIds.ToList();
            if (triangleCornerNodes.Count == 3)
            {
                triangleCornerNodes.Add(triangleCornerNodes[2]);
            }
            return triangleCornerNodes;
        }

        /// <summary>
        /// Three edges over the triangle's corners, closing from corner 2 back to 0.
        /// </summary>
        private List<List<int>> Get2DTriangleSegment(IElement quad)
        {
            List<int> segment1 = new List<int> { quad.CornerNodeIds[0], quad.CornerNodeIds[1] };
            List<int> segment2 = new List<int> { quad.CornerNodeIds[1], quad.CornerNodeIds[2] };
            List<int> segment3 = new List<int> { quad.CornerNodeIds[2], quad.CornerNodeIds[0] };

            List<List<int>> segments = new List<List<int>> { segment1, segment2, segment3 };
            return segments;
        }

    }
}
