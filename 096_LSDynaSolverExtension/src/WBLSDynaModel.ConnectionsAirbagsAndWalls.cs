/*
 * Writes LS-DYNA keyword cards into an open StreamWriter for springs with damping, beam
 * connections, bolt pretensions, non-reflecting boundaries, symmetries, distributed masses,
 * airbags, rigid walls and deformable-to-rigid switches. Each Write method walks a collection of
 * data objects held by the model and skips suppressed or inactive entries where it checks for
 * them. It takes fresh part, element or component ids from the model's shared counters and writes
 * the cards through file.Write. Connection ends are resolved through remote points into LS-DYNA
 * node ids. Beam connections record their generated beam element in _beamConnections, and
 * WriteBoltPretensions reads that map, so beam connections must be written before bolt pretensions
 * for a pretension to find its element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using MechanicalTools;
using Melmedex.Utilities;
using Melmedex.ACT.Automation;

using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;

using System.Globalization;
using Melmedex.Core.Units;
using LSDynaSolverExtension.KeyWords.Section;
using LSDynaSolverExtension.KeyWords.Part;
using LSDynaSolverExtension.KeyWords.Element;
using LSDynaSolverExtension.KeyWords.Node;
using LSDynaSolverExtension.KeyWords.Mat;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.Constants;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Boundary;

using LSDynaSolverExtension.KeyWords.Airbag;
using LSDynaSolverExtension.KeyWords.Deformable;
using LSDynaSolverExtension.KeyWords.Load;

using LSDynaSolverExtension.KeyWords.Database;
using Melmedex.ACT.Core;

using LSDynaSolverExtension.KeyWords.Rigid;
using System.Windows.Forms;
using IDataObject = Melmedex.ACT.Interfaces.Analysis.IDataObject;
using Melmedex.ACT.Core.UserObject;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Contact;
using LSDynaSolverExtension.KeyWords.Initial;
using LSDynaSolverExtension.KeyWords.Control;

using LSDynaSolverExtension.KeyWords.Set;

namespace LSDynaSolverExtension
{
	#region Helper Classes

	public partial class WBLSDynaModel
	{
		/// <summary>
		/// Writes a discrete damper between nodes n1 and n2 when the spring has non-zero damping.
		/// It emits the material first, then the part, section and discrete element, all sharing
		/// one new id.
		/// </summary>
		private void writeSpringDamping(StreamWriter file, long n1, long n2, ISpringDataObject obj, SpringPart springpart)
		{
			// The damping quantity is converted to the user unit system, so the Epsilon test and
			// the DC value below both use that unit.
			double dmp = UnitConverter.ConvertToUserUnitSystem(obj.Damping as Quantity);
			// Damping within Epsilon of zero writes nothing at all, so no part id or element id is
			// consumed for undamped springs.
			if (Math.Abs(dmp) > Epsilon)
			{
				Part part = new Part();
				SectionDiscrete section = new SectionDiscrete();
				

				// One id serves as part, section and material id, so the part card refers to its
				// section and material without any extra bookkeeping.
				long id = GetNewLsDynaPartId();
				part.ID = id;
				part.secid = id;
				part.mid = id;

				section.ID = id;

				SpringTypeEnum st = obj.SpringType;
				// Only Axial and Torsional set dro; any other spring type keeps the section's
				// default value.
				if (st == SpringTypeEnum.Axial) section.dro = 0;
				if (st == SpringTypeEnum.Torsional) section.dro = 1;
				
				// check if there was a material for the spring in the input
				// if yes this will be case else: not

				
				
				// there is a special case in ls dyna where you 
				// don't represent a material but only give a dmp value
				if (springpart.DampingMaterial == null)
				{
					// With no damping material given, a viscous damper material is written whose
					// damping coefficient is the converted damping value.
					MatDamperViscous matdamper = new MatDamperViscous();
					matdamper.ID = id;

					matdamper.DC = dmp;

					file.Write(matdamper);
				}
				else if (springpart.DampingMaterial is MaterialInSnippet)
				{
					// in this case we get a string which has all the material data
					// we need to cut the ID out and and shift every number in line 2 

					string txt = (springpart.DampingMaterial as MaterialInSnippet).Text;
					// The text is split on both '\n' and '\r', so a "\r\n" pair leaves an empty
					// entry between the two halves. The next line drops such empty entries, but
					// lines made only of spaces are kept.
					List<string> lines = txt.Split(new char[]{'\n','\r'}).ToList();
					lines.RemoveAll(o => string.Equals(o , ""));
					
					// Only a snippet with at least a keyword line and a data line is rewritten;
					// otherwise no material card is written here.
					if (lines.Count >= 2) {
						// remove the first parameter which are spaces and Parameters for the mid card
						string outputline = lines[1];
						// Drops the first 10-character field of the first data card, which holds
						// the material id, and keeps the rest unchanged. A line shorter than 10
						// characters makes Substring throw ArgumentOutOfRangeException.
						string data = outputline.Substring(10 , outputline.Length - 10);

						// reform the card with mid and material data
						string secondline = id.ToString(CultureInfo.InvariantCulture).PadLeft(10) + data;


						// The keyword line comes first, then the rewritten card, then every later
						// non-empty line in its original order.
						List<string> newList = new List<string>(new string[] {lines[0] ,secondline});
						
						// remove the first 2 lines and add the rest to newlist
						lines.RemoveRange(0 , 2);
						newList.AddRange(lines);

						// WriteLine ends each kept line with Environment.NewLine, which normalises
						// the line breaks of the rebuilt text.
						StringWriter w = new StringWriter();
						
						// rewrite it to the string, since we don't want the comments
						foreach (var s in newList)
		                {
			                w.WriteLine(s);
						}

						// The rebuilt text is wrapped together with the shared id so the material
						// matches the part's mid.
						MaterialInSnippet mis = new MaterialInSnippet(w.ToString(),id);
						file.Write(mis);
					}

				}
		

				

				// The discrete element uses the shared part id and spans the two nodes passed in
				// by the caller.
				long elementId = GetNewElementId();

				
				ElementDiscrete Element = new ElementDiscrete();
				Element.ID = elementId;

				Element.pid = id;

				Element.n1 = n1;
				Element.n2= n2;

				// Part, section and element are written after the material card.
				file.Write(part);
				file.Write(section);
				file.Write(Element);
			}
		}
		
		#region Protected Methods
		/// <summary>
		/// For each active beam connection, this resolves both ends to node ids, then writes a
		/// spot-weld beam part, material, damping, section and element between them. The
		/// end-resolution logic is written inline here, while WriteBeamConnections2 delegates it to
		/// writeConnectionEnd.
		/// </summary>
		private void WriteBeamConnections(StreamWriter file)
        {
			

        	foreach (IBeamConnectionDataObject b in _beams)
			{
				if (b.Active())
				{
						ICoordinateSystem refCoord = b.ReferenceCoordinateSystem;
						ICoordinateSystem mobCoord = b.MobileCoordinateSystem;
				int refID, mobID;
				bool isRigidRef, isRigidMob;
				// GetConnectionInfo supplies the LS-DYNA ids of both ends and whether each end is
				// rigid. A zero id on either end skips the whole connection.
				GetConnectionInfo(b, out refID, out mobID, out isRigidRef, out isRigidMob);

				// An end node stays 0 if no branch below assigns it, for example a rigid end whose
				// geometry has no remote point.
				long refnode = 0;
				long mobnode = 0;


				if (refID != 0 && mobID != 0)
				{
					if (isRigidRef == false)
					{
						RemotePointWrapper remotepoint = GetRemotePointByLsDynaId(refID);

						// Here the choice uses NumberOfNodes, while the inner branches test
						// NodesIds.Count. A remote point over several nodes is linked rather than
						// given a new written node.
						if (remotepoint.NumberOfNodes > 1)
						{
							LinkConnectionNode(b, refCoord, LocationEnum.Reference, out refnode);
						}
						else
						{
							IList<int>  nodeids = remotepoint.NodesIds;

							if (nodeids.Count == 1)
							{
								// A single underlying node gets a connection node written and
								// linked to that one entity.
								WriteAndLinkConnectionNodeToSingleEntity(b, refCoord, refID, file, LocationEnum.Reference, out refnode, nodeids.First());
							}
							// the case where we have no entity underneath our remote points
							// in this case we need to write the node right into place
							else if (nodeids.Count == 0)
							{
								// A remote point with no nodes underneath gets a standalone node
								// at the connection location, with tc and rc set to 1.
								Node node = GetConnectionNode(b, refCoord, LocationEnum.Reference);
								refnode = node.ID;
								node.tc = 1; node.rc = 1;
								file.Write(node);
							}
						}
					}
					else
					{
						// A rigid end is looked up by the Workbench geometry id rather than by the
						// LS-DYNA id.
						var id = b.ReferenceGeometry.Id;
						RemotePointWrapper rp = GetRemotePointByWbId(id);
						if (rp != null)
						{
							IList<int> nodeids = rp.NodesIds;
							WriteAndLinkConnectionNodeToSingleEntity(b,refCoord,refID,file,LocationEnum.Reference, out refnode,nodeids.First());
						}
					}

					// The mobile end repeats the reference-end logic with mobID, mobCoord and
					// LocationEnum.Mobile.
					if (isRigidMob == false)
					{
						var remotepoint = GetRemotePointByLsDynaId(mobID);
						if (remotepoint.NumberOfNodes > 1)
						{
							LinkConnectionNode(b, mobCoord, LocationEnum.Mobile, out mobnode);
						}
						else
						{
							IList<int> nodeids = remotepoint.NodesIds;
							if (nodeids.Count == 1)
							{
								WriteAndLinkConnectionNodeToSingleEntity(b,mobCoord,mobID,file,LocationEnum.Mobile, out mobnode,nodeids.First());
							}
							// the case where we have no entity underneath our remote points
							// in this case we need to write the node right into place
							else if (nodeids.Count == 0)
							{
								Node node = GetConnectionNode(b,mobCoord,LocationEnum.Mobile);
								mobnode = node.ID;
								node.tc = 1; node.rc = 1;
								file.Write(node);
							}
						}
						
					}
					else
					{
						var id = b.MobileGeometry.Id;
						RemotePointWrapper rp = GetRemotePointByWbId(id);
						if (rp != null)
						{
							IList<int> nodeids = rp.NodesIds;
							WriteAndLinkConnectionNodeToSingleEntity(b, mobCoord, mobID,file,LocationEnum.Mobile, out mobnode, nodeids.First());
						}
					}



				
					// create section,part,element
					SectionSpotweld s = new SectionSpotweld();
					// Part, section and material share id2. The spot-weld section uses elform 9
					// and cst 1.
					Part p = new Part();
					long id2 = GetNewLsDynaPartId();
					p.ID = id2;
					p.secid = id2;
					p.mid = id2;

					s.ID = id2;
					s.elform = 9;
					s.cst = 1;

					ICircularSection circsectval = b.Section as ICircularSection;
					if (circsectval != null)
					{
						// Radius is converted to user units and doubled into both thickness
						// fields, e.g. radius 3 gives ts1 = ts2 = 6. A non-circular section leaves
						// ts1 and ts2 at their defaults.
						double sectionvalue = UnitConverter.ConvertToUserUnitSystem(circsectval.Radius);
						s.ts1 = 2* sectionvalue;
						s.ts2 = 2* sectionvalue;
					}

					long elemid = GetNewElementId();

					ElementBeam e = new ElementBeam();
					e.ID = elemid;
					e.pid = id2;
					e.n1 = refnode;
					e.n2 = mobnode;

					// material definition
					string matname = b.MaterialName;
					IMaterial mat = MaterialByName(matname);
					
					// The element is stored under the data object's id so that
					// WriteBoltPretensions can later put it into a beam set.
					StoreBeamConnection(((IDataObject)b).Id , e);
					
					// Card order is part, spot-weld material, material damping, section, element;
					// any end nodes were already written above.
					file.Write(p);
					WriteSpotWeldMaterialForPart(file,mat,id2);
					WriteMaterialDampingForPart(file,mat,id2);
					file.Write(s);
					file.Write(e);
				}
				}
			}

			
        }
		/// <summary>
		/// Produces the same beam part, section, material and element cards as
		/// WriteBeamConnections. Each end is resolved by writeConnectionEnd, which branches on the
		/// node count for both rigid and non-rigid ends.
		/// </summary>
		private void WriteBeamConnections2(StreamWriter file)
        {
			foreach (IBeamConnectionDataObject b in _beams)
			{
				if (b.Active())
				{
					ICoordinateSystem refCoord = b.ReferenceCoordinateSystem;
					ICoordinateSystem mobCoord = b.MobileCoordinateSystem;
					int refID, mobID;
					bool isRigid, isRigid2;
					GetConnectionInfo(b, out refID, out mobID, out isRigid, out isRigid2);
				
					if (refID != 0 && mobID != 0)
					{ 
						long refnode, mobnode;
						// The reference end is resolved before the mobile end, and either call may
						// write node cards before the part card is written.
						writeConnectionEnd(file, b, out refnode, refCoord, refID, LocationEnum.Reference, isRigid);
						writeConnectionEnd(file, b, out mobnode, mobCoord, mobID, LocationEnum.Mobile, isRigid2);
					
						// create section,part,element
						Part p = new Part();
						SectionSpotweld s = new SectionSpotweld();
						long id = GetNewLsDynaPartId();
						p.ID = id;
						p.secid = id;
						p.mid = id;

						s.ID = id;
						s.elform = 9;
						s.cst = 1;

						ICircularSection circsectval = b.Section as ICircularSection;
						if (circsectval != null)
						{
							double sectionvalue = UnitConverter.ConvertToUserUnitSystem(circsectval.Radius);
							s.ts1 = 2 * sectionvalue;
							s.ts2 = 2 * sectionvalue;
						}

						long elemid = GetNewElementId();

						ElementBeam e = new ElementBeam();
						e.ID = elemid;
						e.pid = id;
						e.n1 = refnode;
						e.n2 = mobnode;

						// material definition
						string matname = b.MaterialName;
						IMaterial mat = MaterialByName(matname);
					
						StoreBeamConnection(((IDataObject)b).Id , e);
					
						file.Write(p);
						WriteSpotWeldMaterialForPart(file,mat,id);
						WriteMaterialDampingForPart(file,mat,id);
						file.Write(s);
						file.Write(e);
					}
				}
			}
        }

		/// <summary>
		/// The indexer replaces any element already stored under the same id, so the last write for
		/// a connection wins.
		/// </summary>
		private void StoreBeamConnection(long beamConnectionId ,FemElement element)
        {
			_beamConnections[beamConnectionId] = element;
        }


		/// <summary>
		/// Runs only when an unsuppressed user load named "DynamicRelaxation" exists, and only the
		/// first such load is used. For each of its "Bolt Pretension" children, it writes a dynamic
		/// relaxation curve, a beam set holding the stored beam element, and an initial axial force
		/// card linking the two.
		/// </summary>
		private void WriteBoltPretensions(StreamWriter file)
        {
			var dynamicrelaxation = new List<IUserObject>(_analysis.UserObjects).FindAll(o => (o as UserLoad) != null && (o.Name == "DynamicRelaxation" && (o as UserLoad).Suppressed == false));
			bool exists = dynamicrelaxation.Any();
		
			if( exists)
			{
				IUserObject relaxation = dynamicrelaxation.First();
				
				List<IUserLoad> boltpreloads = GetChildrenLoadsByName(relaxation as UserLoad, "Bolt Pretension");
				if (boltpreloads.Any())
				{
					foreach (var b in boltpreloads)
					{
						string referencedbeamconnection = b.Properties.GetByName("Beam Connection").ValueString;
						// The referenced connection is a decorated display name, so its numeric id
						// is parsed out to match the keys used by StoreBeamConnection.
						int idofbeamconnection = GetIdFromDecoratedName(referencedbeamconnection);

						// A connection with no stored element, e.g. one that was inactive or never
						// written, is skipped without output.
						if (_beamConnections.ContainsKey(idofbeamconnection))
						{
							FemElement feelement = _beamConnections[idofbeamconnection];
						
	
							var magnitude = b.Properties.GetByName("Magnitude");
						
							string magnitudeunit = magnitude.UnitString;
							string magnitudevalue = magnitude.Value.ToString();
							double magnvalue = Convert.ToDouble(magnitudevalue);
						
							Quantity loadmagnitude = new Quantity(magnvalue,magnitudeunit);
						
							var dynrelax = GetDynamicRelaxationCurve(loadmagnitude);

							file.Write(dynrelax);
							
							// Each pretension gets its own beam set that contains only its one
							// beam element.
							var setboltpretension = new SetBeam(){ ID = GetNewComponentId()};
							setboltpretension.AddElement(feelement);
							file.Write(setboltpretension);
							
							// The initial force card points at the curve id for its load and at
							// the new set id for the beams it acts on.
							var initialboltpretension = new InitialAxialForceBeam(){lcid=dynrelax.ID,bsid = setboltpretension.ID};
							file.Write(initialboltpretension);
						}
					}
				}
			}
			
        }

		/// <summary>
		/// For each non-reflecting boundary object, a segment set is written and its id goes into
		/// sid. No suppression check is made here.
		/// </summary>
		private void WriteBoundaryNonReflecting(StreamWriter file)
		{
			int id;
			foreach (var b in _boundarynonreflectings)
			{
				WriteSingleComponentForDataObject(b, file, ComponentType.SegmentComponent, out id);

				BoundaryNonReflecting br = new BoundaryNonReflecting();

				br.sid = id;
				file.Write(br);
			}
		}
		/// <summary>
		/// Same as WriteBoundaryNonReflecting but writes a nodal component, whose id feeds the 2D
		/// card.
		/// </summary>
		private void WriteBoundaryNonReflecting2D(StreamWriter file)
		{
			int id;
			foreach (var b in _boundarynonreflectings)
			{
				WriteSingleComponentForDataObject(b, file, ComponentType.NodalComponent, out id);

				BoundaryNonReflecting2D br = new BoundaryNonReflecting2D();

				br.sid = id;
				file.Write(br);
			}
		}


		/// <summary>
		/// Does nothing when Access is null. Each unsuppressed symmetry region writes a node set
		/// and one SPC card applied to that set.
		/// </summary>
		private void WriteSymmetries(StreamWriter file)
        {
			if (Access != null)
            {
				var symmetries = new List<ISymmetryDataObject>(Access.Symmetries);

				foreach (var s in symmetries)
                {
					if (s.Suppressed == false)
					{
						int newid;
						WriteSingleComponentForDataObject(s, file, ComponentType.NodalComponent, out newid);


						// A cid of 0 stands for the global coordinate system.
						int coordsys = 0;
						// only print the coord value into the file if its not the global cs
						if (s.CoordinateSystem.IsGlobal() == false)
						{
							coordsys = s.CoordinateSystem.Id;
						}

						BoundarySpc sputt = new BoundarySpc() { cid = coordsys, nsid = newid };
						sputt.Options.Add("SET");



						// Symmetry with normal X fixes x translation and rotation about y and z.
						// Antisymmetry with normal X fixes y and z translation and rotation about
						// x. Y and Z follow the same pattern, and any other type or normal leaves
						// every dof at 0.
						if (s.SymmetryType == SymmetryTypeEnum.Symmetry)
						{
							if (s.NormalDirection == SymmetryNormalEnum.X) { sputt.dofx = 1; sputt.dofrz = 1; sputt.dofry = 1; }
							if (s.NormalDirection == SymmetryNormalEnum.Y) { sputt.dofy = 1; sputt.dofrz = 1; sputt.dofrx = 1; }
							if (s.NormalDirection == SymmetryNormalEnum.Z) { sputt.dofz = 1; sputt.dofrx = 1; sputt.dofry = 1; }
						}
						else if (s.SymmetryType == SymmetryTypeEnum.Antisymmetry)
						{
							if (s.NormalDirection == SymmetryNormalEnum.X) { sputt.dofy = 1; sputt.dofz = 1; sputt.dofrx = 1; }
							if (s.NormalDirection == SymmetryNormalEnum.Y) { sputt.dofx = 1; sputt.dofz = 1; sputt.dofry = 1; }
							if (s.NormalDirection == SymmetryNormalEnum.Z) { sputt.dofx = 1; sputt.dofy = 1; sputt.dofrz = 1; }
						}


						file.Write(sputt);
					}
				}
			}
        }

		/// <summary>
		/// Resolves one end of a connection to a node id. node stays 0 when a rigid end has no
		/// remote point or has an empty node list.
		/// </summary>
		private void writeConnectionEnd(StreamWriter file, IDualScopedDataObject obj, out long node, ICoordinateSystem csys,
			int id, LocationEnum locationEnum, bool isrigid)
		{
			node = 0;
			if (!isrigid)
			{
				RemotePointWrapper remotepoint = GetRemotePointByLsDynaId(id);
				IList<int> nodeids = remotepoint.NodesIds;
		
				// A non-rigid remote point over more than one node is linked instead of getting a
				// new written node.
				if (nodeids.Count > 1)
				{
					LinkConnectionNode(obj,csys,locationEnum,out node);
				}
				else
				{
					if (nodeids.Count == 1)
					{
						WriteAndLinkConnectionNodeToSingleEntity(obj, csys, id, file, locationEnum, out node, nodeids.First());
					}
					// if the remote point is on nothing, we need to write the node where the RP is
					else if (nodeids.Count == 0)
					{
						// A non-rigid remote point over no nodes gets a standalone node written at
						// the connection location, with tc and rc set to 1.
						Node n = GetConnectionNode(obj,csys,locationEnum);
						node = n.ID;
						n.tc = 1;n.rc = 1;
						file.Write(n);

					}
				}
			}
			else
			{
				// A rigid end takes the geometry id of the requested side and looks up its remote
				// point by that Workbench id.
				var id2 = locationEnum == LocationEnum.Reference ?  obj.ReferenceGeometry.Id:  obj.MobileGeometry.Id;
				RemotePointWrapper rp = GetRemotePointByWbId(id2);
				if (rp != null)
				{
					IList<int> nodeids = rp.NodesIds;
					if (nodeids.Any())
					{
						// Any() has already excluded an empty list, so this branch handles exactly
						// one node.
						if (nodeids.Count <= 1)
						{
							WriteAndLinkConnectionNodeToSingleEntity(obj, csys, id, file, locationEnum, out node, nodeids.First());
						}
						else
						{
							LinkConnectionNode(obj,csys,locationEnum,out node);
						}
					}
				}
			}
		}
		/// <summary>
		/// Total mass writes a node set for the selection and one node-set mass card carrying the
		/// whole converted mass. Per-unit-area mass writes one node set per selected entity and,
		/// for each face, a mass equal to mass per area times face area.
		/// </summary>
		private void WriteDistributedMasses(StreamWriter file)
		{
			int nodeid;
			foreach (var d in _distributedmasses)
			{
				if (d.Suppressed == false)
				{
					if (d.DistributedMassType == DistributedMassTypeEnum.Total)
					{
					
						WriteSingleComponentForDataObject(d, file, ComponentType.NodalComponent, out nodeid);
						ElementMass mass = new ElementMass();
						mass.ID = GetNewElementId();
						mass.nid = nodeid;
						mass.mass = UnitConverter.ConvertToUserUnitSystem(d.TotalMass);
						mass.Options.Add("NODE_SET");
						file.Write(mass);
					}
					else if (d.DistributedMassType ==DistributedMassTypeEnum.PerUnitArea)
					{
						ISelectionInfo selectioninfo = d.GeometrySelection;
						var ids = selectioninfo.Ids;
						
						foreach (var i in ids)
						{
							// The node set is written before the face check, so an entity that is
							// not a face still gets a set but no mass card.
							var newid = GetNewComponentId();
							fWriteNodeSet(file, newid, new List<int>(new int[]{i}),SelectionTypeEnum.GeometryEntities);

							var face = _analysis.GeoData.GeoEntityById(i) as IGeoFace;
							if (face != null)
							{
								// The area unit is the mesh length unit squared. For example,
								// 0.002 kg/mm² on a 500 mm² face gives 1 kg, which is then
								// converted to user units.
								string areaunit = (new Quantity(1,_meshunit) * new Quantity(1,_meshunit)).Unit;
								ElementMass mass = new ElementMass();
								mass.ID = GetNewElementId();
								mass.nid = newid;
								mass.mass = UnitConverter.ConvertToUserUnitSystem(d.MassPerUnitArea *
								                                                  new Quantity(face.Area,areaunit));
								
								mass.Options.Add("NODE_SET");
								file.Write(mass);
							}
						}
						
					}
				}
			}
		}

		/// <summary>
		/// For each unsuppressed airbag that has "Common Airbag Controls", the common values are
		/// read into ab, a part or segment set is written, and one card is built for the chosen
		/// formulation. That card copies ab's fields through DeepCloneFields and is written after
		/// its curve.
		/// </summary>
		private void WriteAirbags(StreamWriter file)
        {
			foreach(var airbag in _airbags)
            {
				if (airbag.Suppressed == false)
				{
					if (airbag.Properties.GetByName("Common Airbag Controls") != null)
					{
						double volScaleFactor = GetValue(airbag, "Common Airbag Controls", "Volume Scale Factor", "Dimensionless");
						double pressScaleFactor = GetValue(airbag, "Common Airbag Controls", "Pressure Scale Factor", "Dimensionless");
						double initialVol = GetValue( airbag, "Common Airbag Controls", "Initial filled Volume", "Volume");
						double massWeightDamp = GetValue(airbag, "Common Airbag Controls", "Mass Weighted Damping Factor", "Dimensionless");
						double stagnPressScale = GetValue(airbag, "Common Airbag Controls", "Stagnation Pressure Scale Factor", "Dimensionless");


						var ab = new Airbag()
						{
							vsca = volScaleFactor,
							psca = pressScaleFactor,
							vini = initialVol,
							mwd = massWeightDamp,
							spsf = stagnPressScale
						}; 

						var type = GetGeometryType(airbag);
						// A part selection uses sidtyp 1 with a part set, and a face selection
						// uses sidtyp 0 with a segment set. Any other geometry type leaves sid and
						// sidtyp at their defaults.
						if (type == GeoCellTypeEnum.GeoPart)
						{
							int newid;
							WriteSingleComponentForDataObject(airbag, file, ComponentType.PartComponent, out newid);

							ab.sidtyp = 1;
							ab.sid = newid;
						}
						if (type == GeoCellTypeEnum.GeoFace )
						{
							// Airbag formulation for a surface:
							// we need to create a component, and then write it into the Airbag card.
							int newid;
							WriteSingleComponentForDataObject(airbag, file, ComponentType.SegmentComponent,out newid);

							ab.sidtyp = 0;
							ab.sid = newid;
						}
							
						var formulation = airbag.Properties.GetByName("Formulation").ValueString;
						if (formulation == "Simple Airbag Model")
						{
							var cv = GetValue(airbag, "Simple Airbag Controls", "Cv", "Specific Heat Capacity");
							var cp = GetValue(airbag, "Simple Airbag Controls", "Cp", "Specific Heat Capacity");
							// The gas temperature is read in kelvin through its own helper.
							var temperatureofgas = GetTemperatureValue(airbag, "Simple Airbag Controls", "Temperature of Input Gas", "K");
							var shapefactor = GetValue(airbag, "Simple Airbag Controls", "Shape Factor", "Dimensionless");
							var exitArea = GetValue( airbag, "Simple Airbag Controls", "Exit Area", "Area");
							var pressure = GetValue( airbag, "Simple Airbag Controls", "Ambient Pressure", "Pressure");
							var density = GetValue( airbag, "Simple Airbag Controls", "Ambient Density", "Density");
							DefineCurve curve = GetCustomTabularLoadVariation(airbag, "Simple Airbag Controls", "Input Mass Flow Rate", "Time" , "Input Mass Flow Rate", "Time", "Mass Flow");
							
							var simpleairbagrelaxation = airbag.Properties.GetByName("Dynamic Relaxation Behavior");
							if (simpleairbagrelaxation!= null)
							{
								string matvalue = simpleairbagrelaxation.ValueString;

								// The curve's sidr is 2 when the relaxation behavior equals the
								// active id, and 0 otherwise.
								curve.sidr = (matvalue == LSDynaSolverExtension.ID_Active) ? 2 : 0;
							}

							
							AirbagSimpleModel airbagsimple = new AirbagSimpleModel()
							{
								cv = cv,cp = cp,T = temperatureofgas,lcid = curve.ID,
								mu = shapefactor,ExitArea = exitArea,Pe = pressure,ro = density
							};
							// The common controls gathered in ab are copied onto the simple airbag
							// card.
							airbagsimple.DeepCloneFields(ab);

							file.Write(curve);
							file.Write(airbagsimple);
						}

						// A formulation other than these two strings writes no airbag card; the
						// set written above stays in the file.
						if ( formulation == "Simple Pressure Volume")
						{
							DefineCurve curve = GetCustomTabularLoadVariation(airbag, "Pressure Volume Airbag Controls", "Coefficient versus Time", "Time" , "Coefficient", "Time", "Dimensionless");

							// The card receives the curve id negated rather than the curve id
							// itself.
							AirbagSimplePressureVolume  spv = new AirbagSimplePressureVolume(){cn = -1*curve.ID};
							spv.DeepCloneFields(ab);

							file.Write(curve);
							file.Write(spv);
						}
					}
	                	
				}
			}
        }

		
		#endregion


		/// <summary>
		/// Writes a planar rigid wall for each unsuppressed load that has a coordinate system
		/// value. The tail is the converted origin, and the head adds the raw z-axis components,
		/// e.g. origin (0,0,10) with z axis (0,0,1) gives head (0,0,11).
		/// </summary>
		private void WriteRigidWalls(StreamWriter file)
		{
			foreach (IUserLoad a in _rigidwalls)
			{
				if (a.Suppressed == false)
				{
					ISimProperty cs = a.Properties.GetByName("Coordinate System");
					// Friction is read and converted before the coordinate system is checked, so
					// it is parsed even for loads that end up writing nothing.
					double friction = Convert.ToDouble(a.Properties.GetByName("Friction").Value);

					if (cs != null)
					{
						ICoordinateSystem csobj = cs.Value as ICoordinateSystem;
						if (csobj != null)
						{
							var origin = csobj.Origin.ToArray();
							// Origin coordinates are taken in the current length unit and
							// converted below into the length unit of the user unit system.
							string unit = GetCurrentUnitFromQuantityName("Length");

							Quantity x = new Quantity(origin[0], unit);
							Quantity y = new Quantity(origin[1], unit);
							Quantity z = new Quantity(origin[2], unit);

							string lengthunit = GetLengthUnitForUnitSystem();

							var zaxis = csobj.ZAxis.ToArray();

							int newid;
							// The wall's node set is written before the wall card that refers to
							// it through nsid.
							WriteSingleComponentForDataObject(a, file, ComponentType.NodalComponent, out newid);
							
							RigidWallPLanar rwp = new RigidWallPLanar()
							{
								nsid = newid,
								xt = x.GetConvertedValue(lengthunit),
								yt = y.GetConvertedValue(lengthunit),
								zt = z.GetConvertedValue(lengthunit),
								xh = x.GetConvertedValue(lengthunit) + zaxis[0],
								yh = y.GetConvertedValue(lengthunit) + zaxis[1],
								zh = z.GetConvertedValue(lengthunit) + zaxis[2],
								fric = friction
							};

							file.Write(rwp);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each unsuppressed switch writes a part set and a deformable-to-rigid card that names
		/// that set through pid with ptype "PSET".
		/// </summary>
		private void WriteDeformableToRigidSwitches(StreamWriter file)
		{
			foreach (IUserLoad a in _deformablesswitches)
			{
				if (a.Suppressed == false)
				{
					int newid;

					WriteSingleComponentForDataObject(a,file,ComponentType.PartComponent,out newid);

					DeformableToRigid dtor = new DeformableToRigid()
					{
						pid = newid,ptype="PSET"
					};
					file.Write(dtor);
				}
			}
		}                                         
		
	}
	#endregion
}
