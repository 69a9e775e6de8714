/*
 * Builds the XML input files for an engine simulation from settings, geometry and profile data
 * that ICUtility supplies, and writes each file into the folder that
 * ICUtility.GetICEFolderFilePath resolves. WriteForteXML produces the full-engine set: mesh
 * controls, boundary conditions, valve lift profiles and initialization material points.
 * WriteForteXMLSector produces only a sector boundary-condition file, with a periodic pair in
 * place of the valves. Most writers fill a tree of Xml* objects and serialize it with
 * XmlSerializer, while WriteMeshControlXML builds an XElement tree by hand. Coordinates and
 * lengths arrive in metres and are written as millimetre text through _meterTomm, and the files
 * refer to one another only through shared patch names and quote-stripped valve profile names.
 */
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Melmedex.ICEngine
{
    /// <summary>
    /// Static-only writer: no instance state is kept, and every method reads its inputs from
    /// ICUtility at call time.
    /// </summary>
    public class ForteXMLHandler
    {
        /// <summary>
        /// Factor from metres to millimetres, shared by every writer here. It is static and not
        /// readonly, so changing it would change the scaling of all files written afterwards.
        /// </summary>
        internal static double _meterTomm = 1000.0;

        /// <summary>
        /// Each writer collects its own inputs and writes its own file, so no data passes between
        /// these calls. A later writer still runs if an earlier one returns without writing.
        /// </summary>
        internal static void WriteForteXML()
        {
            // The typed mesh-control writer is the one used here; it writes to the same file name
            // as WriteMeshControlXML.
            WriteMeshControlXML1();
            WriteBCXML();
            WriteProfileXML();
            WriteInitXML();
        }

        /// <summary>
        /// The sector case writes only the boundary-condition file, and it uses the same file name
        /// as the full-engine case.
        /// </summary>
        internal static void WriteForteXMLSector()
        {
            WriteBCXMLSector();
        }

        /// <summary>
        /// Writes the mesh-control file from an XElement tree: one material point just below the
        /// cylinder origin, a global mesh size, and a single wall surface-depth control that lists
        /// every patch whose name has neither "inlet" nor "outlet".
        /// </summary>
        internal static void WriteMeshControlXML()
        {
            double scale = 1;

            // The "root" element wraps "mesh_controls", and every other control hangs beneath it.
            XElement root = new XElement("root");

            XElement item0 = new XElement("mesh_controls");

            root.Add(item0);

            XElement item1 = new XElement("material_point");
            item1.Add(new XAttribute("id", "Material Point"));
            item0.Add(item1);

            // The selector sits inside the material point and carries the point coordinates as its
            // child.
            XElement item2 = new XElement("reference_frame_selector");

            item2.Add(new XAttribute("primitives", "Point"));
            item2.Add(new XAttribute("choice", "From Point"));
            item2.Add(new XAttribute("value", "Global Origin"));
            item2.Add(new XAttribute("parameter", "material_point_frame"));
            item1.Add(item2);

            double[] cylAxis = new double[3];
            double[] cylOrigin = new double[3];
            // Both arrays are filled by reference: the unit axis direction and the origin, in
            // metres.
            ICUtility.GetCylAxisandOrigin(ref cylAxis, ref cylOrigin);

            //Shift the bottom surface of the chamber by -half_mesh_size in the direction of the cylinder axis
            double RefSize = ICUtility.GetRefsizeValue() / _meterTomm;
            for (int i = 0; i < 3; i++)
            {
                // Worked case: the origin is (0, 0, 0.05), the axis is (0, 0, 1) and the reference
                // size is 2, so RefSize is 0.002 and the point becomes (0, 0, 0.049). It is
                // written below as "49.000000". The result overwrites cylAxis, so after this loop
                // the array holds a point rather than a direction.
                cylAxis[i] = cylOrigin[i] + (-1 * cylAxis[i] * (RefSize / 2));
            }

            XElement item3 = new XElement("point");
            item3.Add(new XAttribute("xunits", "mm"));
            item3.Add(new XAttribute("yunits", "mm"));
            item3.Add(new XAttribute("zunits", "mm"));

            // Metres times 1000, and times a scale of 1, formatted with six decimals.
            item3.Add(new XAttribute("x", (cylAxis[0] * _meterTomm * scale).ToString("F6")));
            item3.Add(new XAttribute("y", (cylAxis[1] * _meterTomm * scale).ToString("F6")));
            item3.Add(new XAttribute("z", (cylAxis[2] * _meterTomm * scale).ToString("F6")));

            item3.Add(new XAttribute("parameter", "fluid_point"));
            item3.Add(new XAttribute("units", "mm"));
            item3.Add(new XAttribute("coordinate_system", "Cartesian"));
            item2.Add(item3);

            XElement item4 = new XElement("staticsize");
            item4.Add(new XAttribute("id", "Global Mesh Size"));
            item0.Add(item4);

            XElement item5 = new XElement("dimreal");
            item5.Add(new XAttribute("unitsclass", "RDUnitsDistance"));
            item5.Add(new XAttribute("units", "mm"));
            item5.Add(new XAttribute("parameter", "size"));
            // The reference size is used here without dividing by _meterTomm, so it goes straight
            // into the mm attribute: a size of 2 gives "8.000000".
            item5.Add(new XAttribute("value", (ICUtility.GetRefsizeValue() * 4 * scale).ToString("F6")));
            item4.Add(item5);

            XElement item6 = new XElement("surfacedepth");
            item6.Add(new XAttribute("id", "wall"));
            item0.Add(item6);

            XElement item7 = new XElement("ogllist");
            item7.Add(new XAttribute("class", "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch"));
            item7.Add(new XAttribute("parameter", "location"));
            item7.Add(new XAttribute("value", ""));
            item6.Add(item7);

            List<String> patches = new List<string>();
            // The list that this call returns replaces the empty list created on the line above.
            patches = ICUtility.GetNSListDM(1);

            for (int i = 0; i < patches.Count; i++)
            {
                // The match is case-sensitive and on substrings, so a name like "inlet2-ib" is
                // also excluded from the wall list.
                if (!patches[i].Contains("inlet") && !patches[i].Contains("outlet"))
                {
                    XElement item8 = new XElement("item");
                    item8.Add(new XAttribute("id", patches[i]));
                    item7.Add(item8);
                }
            }

            // Surface-depth settings: half the base size, one layer, always active.
            XElement item9 = new XElement("enum");
            item9.Add(new XAttribute("choices", "1/2:1/4:1/8:1/16"));
            item9.Add(new XAttribute("value", "1/2"));
            item9.Add(new XAttribute("parameter", "size_fraction"));
            item6.Add(item9);

            XElement item10 = new XElement("integer");
            item10.Add(new XAttribute("value", "1"));
            item10.Add(new XAttribute("parameter", "nlayers"));
            item6.Add(item10);

            XElement item11 = new XElement("enum");
            item11.Add(new XAttribute("choices", "Always:During Time Interval:During Crank Angle Interval"));
            item11.Add(new XAttribute("value", "Always"));
            item11.Add(new XAttribute("parameter", "activation_option"));
            item6.Add(item11);

            String filename = "";
            filename = ICUtility.GetICEFolderFilePath("ForteMeshControl.xml");

            // The StreamWriter overwrites any existing file. WriteLine writes the indented text
            // form of the XElement tree, without an XML declaration.
            using (StreamWriter writer = new StreamWriter(filename))
            {
                writer.WriteLine(root);
            }
        }

        /// <summary>
        /// Writes the full-engine boundary-condition file. The first wall is the piston, listing
        /// every piston and crevice patch, with slider-crank motion built from crank radius, rod
        /// length, pin offset, rpm and the cylinder axis. Then there is one wall per valve, each
        /// built by GetValveBoundary.
        /// </summary>
        internal static void WriteBCXML()
        {
            double scale = 1;

            double crankRadius = 0.0;
            double connectRodLength = 0.0;
            double pistonPinOffset = 0.0;

            List<double> cylAxis = new List<double>();
            // The list must end up with at least three entries, because indices 0 to 2 are read
            // below to build the motion frame.
            ICUtility.GetCylAxis(ref cylAxis);

            // One string is reused for every settings lookup. Each value is trimmed and converted
            // right after its own lookup, before the next call overwrites it.
            String addinfo = "";
            ICUtility.GetValueFromDysettingFile("crank_radius", ref addinfo);
            crankRadius = ICUtility.ConvertToDblICE(addinfo.Trim());
            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref addinfo);
            connectRodLength = ICUtility.ConvertToDblICE(addinfo.Trim());
            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref addinfo);
            pistonPinOffset = ICUtility.ConvertToDblICE(addinfo.Trim());
            ICUtility.GetValueFromDysettingFile("min_valve_lift", ref addinfo);
            double mininmumValveLift = ICUtility.ConvertToDblICE(addinfo.Trim());

            // The piston wall goes into the list first, so it is serialized ahead of the valve
            // walls.
            XmlForteRootBC xRoot = new XmlForteRootBC();
            XmlForteBoundaryWall wall = new XmlForteBoundaryWall();
            wall.id = "Piston";
            xRoot.boundaries.wall.Add(wall);

            List<String> patches = new List<string>();
            patches = ICUtility.GetNSListDM(1);

            // The loop body is only the if statement. Matching is case-sensitive substring
            // matching, so a name holding both words is added once.
            for (int i = 0; i < patches.Count(); i++)
                if (patches[i].Contains("piston") || patches[i].Contains("crevice"))
                {
                    XmlForteItem item = new XmlForteItem();
                    item.id = patches[i];
                    wall.ogl.item.Add(item);
                }

            // Each element is added to its parent before its fields are set. This works because
            // the list holds a reference to the same object.
            XmlForteEnum slipCondition = new XmlForteEnum();
            wall.lenum.Add(slipCondition);
            slipCondition.choices = "Free Slip:No Slip:Law of the Wall";
            slipCondition.value = "Law of the Wall";
            slipCondition.parameter = "slip_condition";

            // The motion settings nest inside the wall_motion boolean, and the motion type enum
            // then holds the parameters for each choice.
            XmlForteBoolean wallMotion = new XmlForteBoolean();
            wall.lboolean.Add(wallMotion);
            wallMotion.value = "true";
            wallMotion.parameter = "wall_motion";

            XmlForteEnum motionType = new XmlForteEnum();
            wallMotion.lenum.Add(motionType);
            motionType.choices = "Slider Crank:Offset Table";
            motionType.value = "Slider Crank";
            motionType.parameter = "motion_type";

            // This is a link to a source named "atdc", marked hidden, that applies when the Slider
            // Crank choice is selected.
            XmlForteLink initialAngle = new XmlForteLink();
            motionType.enumElements.Add(initialAngle);
            initialAngle.choice = "Slider Crank";
            initialAngle.parameter = "initial_angle";
            initialAngle.source = "atdc";
            initialAngle.hidden = "true";

            // Stroke is twice the crank radius, converted to mm. A radius of 0.045 m gives "90".
            XmlForteDimfreal stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (2 * crankRadius * _meterTomm * scale).ToString();
            stroke.parameter = "stroke";
            stroke.choice = "Slider Crank";

            // The variable named stroke is reused for each new dimensioned value. Each assignment
            // creates a separate element, and the order of the Add calls fixes the order in the
            // output.
            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (connectRodLength * _meterTomm * scale).ToString();
            stroke.parameter = "connecting_rod";
            stroke.choice = "Slider Crank";

            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (pistonPinOffset * _meterTomm * scale).ToString();
            stroke.parameter = "pstoffset";
            stroke.choice = "Slider Crank";

            // The rpm is written as returned, with explicit angular-velocity units and no length
            // conversion.
            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = ICUtility.getRPM().ToString();
            stroke.parameter = "angular_velocity";
            stroke.unitsclass = "RDUnitsAngularVelocity";
            stroke.units = "rpm";
            stroke.choice = "Slider Crank";

            // The motion frame is a vector along the cylinder axis, measured from the global
            // origin, and it applies to both motion choices.
            XmlForteReferencePlaneSelector motionFrame = new XmlForteReferencePlaneSelector();
            motionType.enumElements.Add(motionFrame);
            motionFrame.primitives = "Vector";
            motionFrame.choice = "Slider Crank:Offset Table";
            motionFrame.value = "Global Origin";
            motionFrame.parameter = "motion_frame";
            // The point is cleared so that the selector carries only a direction vector.
            motionFrame.point = null;
            motionFrame.vector.x = cylAxis[0].ToString("F3");
            motionFrame.vector.y = cylAxis[1].ToString("F3");
            motionFrame.vector.z = cylAxis[2].ToString("F3");
            // The combined "(x, y, z)" value uses the invariant culture, so its decimal separator
            // is always a period. With the axis (0, 0, 1), it reads "(0.000, 0.000, 1.000)".
            motionFrame.vector.value = string.Format("({0}, {1}, {2})", cylAxis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), cylAxis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), cylAxis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture));

            Dictionary<String, List<double>> valveList = new Dictionary<String, List<double>>();
            Dictionary<String, String> valveProfiles = new Dictionary<string, string>();
            // This fills two dictionaries keyed by valve name: the axis direction and the name of
            // the lift profile.
            ICUtility.getValveAxes(ref valveList, ref valveProfiles);

            foreach (String valvename in valveList.Keys)
            {
                XmlForteBoundaryWall valve = new XmlForteBoundaryWall();
                // Every key in valveList must also be in valveProfiles, or the indexer throws
                // KeyNotFoundException. The new wall is filled in place, then added after the
                // piston.
                GetValveBoundary(valvename, valveProfiles[valvename], valveList[valvename], ref valve);
                xRoot.boundaries.wall.Add(valve);
            }

            String filename = "";
            filename = ICUtility.GetICEFolderFilePath("ForteBC.xml");

            // The serializer follows the object tree, so each list becomes repeated elements in
            // the order its items were added.
            XmlSerializer serializer = new XmlSerializer(typeof(XmlForteRootBC));
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, xRoot);
            }
        }

        /// <summary>
        /// This is the sector variant of WriteBCXML. It has a single piston patch with fixed name
        /// "Moving_0" and the same slider-crank motion, no valve walls, and a "Periodic" wall
        /// pairing "Periodic_A" with "Periodic_B" under the sector angle from settings. It writes
        /// to the same file name as WriteBCXML.
        /// </summary>
        internal static void WriteBCXMLSector()
        {
            double scale = 1;

            double crankRadius = 0.0;
            double connectRodLength = 0.0;
            double pistonPinOffset = 0.0;

            List<double> cylAxis = new List<double>();
            ICUtility.GetCylAxis(ref cylAxis);

            String addinfo = "";


            ICUtility.GetValueFromDysettingFile("crank_radius", ref addinfo);
            crankRadius = ICUtility.ConvertToDblICE(addinfo.Trim());
            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref addinfo);
            connectRodLength = ICUtility.ConvertToDblICE(addinfo.Trim());
            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref addinfo);
            pistonPinOffset = ICUtility.ConvertToDblICE(addinfo.Trim());

            XmlForteRootBC xRoot = new XmlForteRootBC();
            XmlForteBoundaryWall wall = new XmlForteBoundaryWall();
            wall.id = "Piston";
            xRoot.boundaries.wall.Add(wall);

            // Unlike the full-engine case, the piston location is one fixed patch name, not a
            // search of the patch list.
            XmlForteItem item = new XmlForteItem();
            item.id = "Moving_0";
            wall.ogl.item.Add(item);



            XmlForteEnum slipCondition = new XmlForteEnum();
            wall.lenum.Add(slipCondition);
            slipCondition.choices = "Free Slip:No Slip:Law of the Wall";
            slipCondition.value = "Law of the Wall";
            slipCondition.parameter = "slip_condition";

            XmlForteBoolean wallMotion = new XmlForteBoolean();
            wall.lboolean.Add(wallMotion);
            wallMotion.value = "true";
            wallMotion.parameter = "wall_motion";

            XmlForteEnum motionType = new XmlForteEnum();
            wallMotion.lenum.Add(motionType);
            motionType.choices = "Slider Crank:Offset Table";
            motionType.value = "Slider Crank";
            motionType.parameter = "motion_type";

            XmlForteLink initialAngle = new XmlForteLink();
            motionType.enumElements.Add(initialAngle);
            initialAngle.choice = "Slider Crank";
            initialAngle.parameter = "initial_angle";
            initialAngle.source = "atdc";
            initialAngle.hidden = "true";

            XmlForteDimfreal stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (2 * crankRadius * _meterTomm * scale).ToString();
            stroke.parameter = "stroke";
            stroke.choice = "Slider Crank";

            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (connectRodLength * _meterTomm * scale).ToString();
            stroke.parameter = "connecting_rod";
            stroke.choice = "Slider Crank";

            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = (pistonPinOffset * _meterTomm * scale).ToString();
            stroke.parameter = "pstoffset";
            stroke.choice = "Slider Crank";

            stroke = new XmlForteDimfreal();
            motionType.enumElements.Add(stroke);
            stroke.value = ICUtility.getRPM().ToString();
            stroke.parameter = "angular_velocity";
            stroke.unitsclass = "RDUnitsAngularVelocity";
            stroke.units = "rpm";
            stroke.choice = "Slider Crank";

            XmlForteReferencePlaneSelector motionFrame = new XmlForteReferencePlaneSelector();
            motionType.enumElements.Add(motionFrame);
            motionFrame.primitives = "Vector";
            motionFrame.choice = "Slider Crank:Offset Table";
            motionFrame.value = "Global Origin";
            motionFrame.parameter = "motion_frame";
            motionFrame.point = null;
            motionFrame.vector.x = cylAxis[0].ToString("F3");
            motionFrame.vector.y = cylAxis[1].ToString("F3");
            motionFrame.vector.z = cylAxis[2].ToString("F3");
            motionFrame.vector.value = String.Format("({0}, {1}, {2})", cylAxis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), cylAxis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), cylAxis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture));





            // The periodic boundary groups the two matching sector faces, so both names must exist
            // as patches in the sector mesh.
            XmlForteBoundaryWall periodic = new XmlForteBoundaryWall();
            periodic.id = "Periodic";
            xRoot.boundaries.wall.Add(periodic);
            item = new XmlForteItem();
            item.id = "Periodic_A";
            periodic.ogl.item.Add(item);
            item = new XmlForteItem();
            item.id = "Periodic_B";
            periodic.ogl.item.Add(item);



            // This reuses addinfo, so after this call it holds the sector angle and not the piston
            // pin offset.
            ICUtility.GetValueFromDysettingFile("sector_angle", ref addinfo);
            XmlForteDimfreal sectorAngle = new XmlForteDimfreal();
            periodic.dimreal.Add(sectorAngle);
            // The angle text goes in as read: not trimmed, not converted, and labelled in degrees.
            sectorAngle.value = addinfo;
            sectorAngle.parameter = "thsect";
            sectorAngle.unitsclass = "RDUnitsAngle";
            sectorAngle.units = "degrees";
            // With choice set to null, the value is not tied to any enum option.
            sectorAngle.choice = null;

            String filename = "";
            filename = ICUtility.GetICEFolderFilePath("ForteBC.xml");

            XmlSerializer serializer = new XmlSerializer(typeof(XmlForteRootBC));
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, xRoot);
            }
        }

        /// <summary>
        /// Fills oValve with one valve's wall definition. Its location patches are the name plus
        /// "-ib", "-stem" and "-ch". It moves by offset table along iAxis using the named lift
        /// profile, and its valve seat is on the "-seat" and "-ib" patches, with a minimum lift
        /// read from settings. iAxis needs at least three entries.
        /// </summary>
        internal static void GetValveBoundary(String iValveName, String iValveProfile, List<double> iAxis, ref XmlForteBoundaryWall oValve)
        {
            double scale = 1;

            // Double quotes are removed from the names. A valve read as "\"IV1\"" gets the id IV1
            // and patches such as IV1-ib.
            oValve.id = iValveName.Replace("\"", "");
            iValveName = iValveName.Replace("\"", "");
            iValveProfile = iValveProfile.Replace("\"", "");

            // These three patches make up the moving valve surface; the "-ib" patch is listed
            // again below as part of the seat.
            XmlForteItem item = new XmlForteItem();
            item.id = iValveName + "-ib";
            oValve.ogl.item.Add(item);
            item = new XmlForteItem();
            item.id = iValveName + "-stem";
            oValve.ogl.item.Add(item);
            item = new XmlForteItem();
            item.id = iValveName + "-ch";
            oValve.ogl.item.Add(item);

            XmlForteEnum wallMotion = new XmlForteEnum();
            oValve.lenum.Add(wallMotion);
            wallMotion.value = "Law of the Wall";
            wallMotion.parameter = "slip_condition";
            XmlForteBoolean wallmotion = new XmlForteBoolean();
            oValve.lboolean.Add(wallmotion);
            wallmotion.value = "true";
            wallmotion.parameter = "wall_motion";

            // The motion type is Offset Table, but the Slider Crank link is still written for that
            // choice, so both options keep their parameters.
            XmlForteEnum motionType = new XmlForteEnum();
            wallmotion.lenum.Add(motionType);
            motionType.choices = "Slider Crank:Offset Table";
            motionType.value = "Offset Table";
            motionType.parameter = "motion_type";
            // This is the same hidden "atdc" link used for the piston.
            XmlForteLink intialAngle = new XmlForteLink();
            motionType.enumElements.Add(intialAngle);
            intialAngle.choice = "Slider Crank";
            intialAngle.parameter = "initial_angle";
            intialAngle.source = "atdc";
            intialAngle.hidden = "true";
            XmlForteReferencePlaneSelector motionframe = new XmlForteReferencePlaneSelector();
            motionType.enumElements.Add(motionframe);
            motionframe.primitives = "Vector";
            motionframe.choice = "Slider Crank:Offset Table";
            motionframe.value = "Global Origin";
            motionframe.parameter = "motion_frame";
            motionframe.point = null;
            motionframe.vector.x = iAxis[0].ToString("F3");
            motionframe.vector.y = iAxis[1].ToString("F3");
            motionframe.vector.z = iAxis[2].ToString("F3");
            motionframe.vector.value = String.Format("({0}, {1}, {2})", iAxis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), iAxis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture), iAxis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture));

            // The lift profile name is quote-stripped the same way that WriteProfileXML strips
            // profile ids, which is how the name here matches a profile in the profiles file.
            XmlForteProfileSelector lift = new XmlForteProfileSelector();
            motionType.enumElements.Add(lift);
            lift.choice = "Offset Table";
            lift.xunit = "Time:Angle";
            lift.yunit = "Distance";
            lift.parameter = "lift_profile";
            lift.value = iValveProfile;

            // Movement type Valve: of the parameters added below, the seat list, the minimum lift
            // and the seat action apply to it.
            XmlForteEnum movementType = new XmlForteEnum();
            wallmotion.lenum.Add(movementType);
            movementType.choices = "Moving Surface:Valve:Sliding Interface";
            movementType.value = "Valve";
            movementType.parameter = "movement_type";

            // The seat location is the seat patch plus the "-ib" patch, so the "-ib" patch is in
            // both the wall location and the seat list.
            XmlForteOglList valveseat = new XmlForteOglList();
            movementType.enumElements.Add(valveseat);
            valveseat.choice = "Valve";
            valveseat.parameter = "valve_seat_location";
            item = new XmlForteItem();
            item.id = iValveName + "-seat";
            valveseat.item.Add(item);
            item = new XmlForteItem();
            item.id = iValveName + "-ib";
            valveseat.item.Add(item);

            // This list belongs to the Sliding Interface choice and is left with no patches.
            XmlForteOglList slidinglocation = new XmlForteOglList();
            movementType.enumElements.Add(slidinglocation);
            slidinglocation.choice = "Sliding Interface";
            slidinglocation.parameter = "sliding_surface_location";

            // This setting is read again for every valve, so all valves get the same minimum lift.
            String addinfo = "";
            ICUtility.GetValueFromDysettingFile("min_valve_lift", ref addinfo);
            double mininmumValveLift = ICUtility.ConvertToDblICE(addinfo.Trim());

            XmlForteDimfreal minlift = new XmlForteDimfreal();
            movementType.enumElements.Add(minlift);
            // Metres to mm: 0.0001 m is written as "0.1".
            minlift.value = (mininmumValveLift * _meterTomm * scale).ToString();
            minlift.parameter = "min_lift";
            minlift.choice = "Valve";

            // This is an action entry attached to the Valve choice, with its class name and label
            // text.
            XmlForteAction seatValve = new XmlForteAction();
            movementType.enumElements.Add(seatValve);
            seatValve.aclass = "com.reactiondesign.cfd.amg.actions.SeatValveAction";
            seatValve.choice = "Valve";
            seatValve.text = "Seat the Valve";
        }

        /// <summary>
        /// Writes the typed mesh-control file. The "chamber" material point sets the fluid point.
        /// The global size is four times the reference size. Patches are sorted into wall, open,
        /// stems and seat-end groups, each with its own layer count, and squish controls and
        /// valve-event controls apply only during crank-angle windows.
        /// </summary>
        internal static void WriteMeshControlXML1()
        {
            double scale = 1;

            double[] cylAxis = new double[3];
            double[] cylOrigin = new double[3];
            ICUtility.GetCylAxisandOrigin(ref cylAxis, ref cylOrigin);

            //Shift the bottom surface of the chamber by -half_mesh_size in the direction of the cylinder axis
            double RefSize = ICUtility.GetRefsizeValue() / _meterTomm;
            for (int i = 0; i < 3; i++)
            {
                cylAxis[i] = cylAxis[i] + (-1 * cylOrigin[i] * (RefSize / 2));
            }

            // Material points come keyed by region name, with coordinates in metres.
            Dictionary<String, List<double>> MaterialPoints = new Dictionary<String, List<double>>();
            ICUtility.GetForteMaterialPoints(ref MaterialPoints);

            XmlForteRoot xRoot = new XmlForteRoot();

            // With no "chamber" point, the method returns before writing, and no mesh-control file
            // is produced by this call.
            if (!MaterialPoints.ContainsKey("chamber"))
            { return; }

            xRoot.meshcontrol.materialpoint.id = "Material Point";
            xRoot.meshcontrol.materialpoint.refplaneselector.primitives = "Point";
            xRoot.meshcontrol.materialpoint.refplaneselector.choice = "From Point";
            xRoot.meshcontrol.materialpoint.refplaneselector.value = "Global Origin";
            xRoot.meshcontrol.materialpoint.refplaneselector.parameter = "material_point_frame";

            // The chamber point, in metres, is written as mm text: 0.0123 becomes "12.300000".
            xRoot.meshcontrol.materialpoint.refplaneselector.point.x = (MaterialPoints["chamber"][0] * _meterTomm * scale).ToString("F6");
            xRoot.meshcontrol.materialpoint.refplaneselector.point.y = (MaterialPoints["chamber"][1] * _meterTomm * scale).ToString("F6");
            xRoot.meshcontrol.materialpoint.refplaneselector.point.z = (MaterialPoints["chamber"][2] * _meterTomm * scale).ToString("F6");
            xRoot.meshcontrol.materialpoint.refplaneselector.point.parameter = "fluid_point";
            xRoot.meshcontrol.materialpoint.refplaneselector.point.coordinate_system = "Cartesian";
            // The vector is cleared so that the material-point selector carries only the point.
            xRoot.meshcontrol.materialpoint.refplaneselector.vector = null;

            // The reference size is multiplied by 4 and written without conversion; a size of 2
            // gives "8.000000".
            xRoot.meshcontrol.staticsize.id = "Global Mesh Size";
            xRoot.meshcontrol.staticsize.dimreal.value = (ICUtility.GetRefsizeValue() * 4 * scale).ToString("F6");
            xRoot.meshcontrol.staticsize.dimreal.parameter = "size";
            xRoot.meshcontrol.staticsize.real.parameter = "feature_sensitivity";
            xRoot.meshcontrol.staticsize.real.value = "0.25";

            // Each patch lands in exactly one of these four groups.
            List<string> allpatches = new List<string>();
            List<string> InGoingAndOutgoingpatches = new List<string>();
            List<string> stempatches = new List<string>();
            List<string> iBlockpatches = new List<string>();
            List<string> remainingpatches = new List<string>();
            allpatches = ICUtility.GetNSListDM(1);
            // Order decides ties: inlet/outlet is tested before "stem" and then "-ib". So
            // "inlet1-stem" goes to the open group, and only the remaining names fall through to
            // the wall group.
            for (int i = 0; i < allpatches.Count; i++)
            {
                if (allpatches[i].Contains("inlet") || allpatches[i].Contains("outlet"))
                {
                    InGoingAndOutgoingpatches.Add(allpatches[i]);
                }
                else if (allpatches[i].Contains("stem"))
                {
                    stempatches.Add(allpatches[i]);
                }
                else if (allpatches[i].Contains("-ib"))
                {
                    iBlockpatches.Add(allpatches[i]);
                }
                else
                {
                    remainingpatches.Add(allpatches[i]);
                }
            }

            #region wall
            // Wall surfaces: half the base size, one layer, always active.
            XmlForteSurfaceDepth wallsurfaces = new XmlForteSurfaceDepth();
            wallsurfaces.ogl.parameter = "location";
            for (int i = 0; i < remainingpatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = remainingpatches[i];
                wallsurfaces.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(wallsurfaces);
            wallsurfaces.id = "wall";
            XmlForteEnum enum1 = new XmlForteEnum();
            enum1.choices = "1/2:1/4:1/8:1/16";
            enum1.parameter = "size_fraction";
            enum1.value = "1/2";
            wallsurfaces.enum1.Add(enum1);

            XmlForteEnum enum2 = new XmlForteEnum();
            enum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            enum2.parameter = "activation_option";
            enum2.value = "Always";
            wallsurfaces.enum1.Add(enum2);
            wallsurfaces.integer.parameter = "nlayers";
            wallsurfaces.integer.value = "1";
            wallsurfaces.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
            #endregion wall

            #region inlet/outlet

            // Open boundaries (inlet and outlet patches) get two layers, always active.
            XmlForteSurfaceDepth inletoutletsurfaces = new XmlForteSurfaceDepth();
            inletoutletsurfaces.ogl.parameter = "location";
            for (int i = 0; i < InGoingAndOutgoingpatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = InGoingAndOutgoingpatches[i];
                inletoutletsurfaces.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(inletoutletsurfaces);
            inletoutletsurfaces.id = "open";

            XmlForteEnum ioenum1 = new XmlForteEnum();
            ioenum1.choices = "1/2:1/4:1/8:1/16";
            ioenum1.parameter = "size_fraction";
            ioenum1.value = "1/2";
            inletoutletsurfaces.enum1.Add(ioenum1);

            XmlForteEnum ioenum2 = new XmlForteEnum();
            ioenum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            ioenum2.parameter = "activation_option";
            ioenum2.value = "Always";
            inletoutletsurfaces.enum1.Add(ioenum2);
            inletoutletsurfaces.integer.parameter = "nlayers";
            inletoutletsurfaces.integer.value = "2";
            inletoutletsurfaces.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";

            #endregion inlet/outlet

            #region stem
            // Valve stem patches get ten layers.
            XmlForteSurfaceDepth stemsurfaces = new XmlForteSurfaceDepth();
            stemsurfaces.ogl.parameter = "location";
            for (int i = 0; i < stempatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = stempatches[i];
                stemsurfaces.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(stemsurfaces);
            stemsurfaces.id = "stems";

            XmlForteEnum stemenum1 = new XmlForteEnum();
            stemenum1.choices = "1/2:1/4:1/8:1/16";
            stemenum1.parameter = "size_fraction";
            stemenum1.value = "1/2";
            stemsurfaces.enum1.Add(stemenum1);

            XmlForteEnum stemenum2 = new XmlForteEnum();
            stemenum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            stemenum2.parameter = "activation_option";
            stemenum2.value = "Always";
            stemsurfaces.enum1.Add(stemenum2);
            stemsurfaces.integer.parameter = "nlayers";
            stemsurfaces.integer.value = "10";
            stemsurfaces.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";

            #endregion stem

            #region i-block
            // The "-ib" patches get ten layers under the id "Seat_end_port".
            XmlForteSurfaceDepth iblocksurfaces = new XmlForteSurfaceDepth();
            iblocksurfaces.ogl.parameter = "location";
            for (int i = 0; i < iBlockpatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = iBlockpatches[i];
                iblocksurfaces.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(iblocksurfaces);
            iblocksurfaces.id = "Seat_end_port";

            XmlForteEnum iblockenum1 = new XmlForteEnum();
            iblockenum1.choices = "1/2:1/4:1/8:1/16";
            iblockenum1.parameter = "size_fraction";
            iblockenum1.value = "1/2";
            iblocksurfaces.enum1.Add(iblockenum1);

            XmlForteEnum iblockenum2 = new XmlForteEnum();
            iblockenum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            iblockenum2.parameter = "activation_option";
            iblockenum2.value = "Always";
            iblocksurfaces.enum1.Add(iblockenum2);
            iblocksurfaces.integer.parameter = "nlayers";
            iblocksurfaces.integer.value = "10";
            iblocksurfaces.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
            #endregion i-block

            #region squish at ftdc

            // This list is built separately from the four groups above, so a patch can appear in
            // both. An "-ib" patch, for example, ends up in Seat_end_port, in both squish controls
            // and in both valve-event controls.
            List<string> squishPatches = new List<string>();
            for (int i = 0; i < allpatches.Count; i++)
            {
                // The match is a case-sensitive substring test on head, cyl-tri, -ib or piston.
                if (allpatches[i].Contains("head") || allpatches[i].Contains("cyl-tri") || allpatches[i].Contains("-ib") || allpatches[i].Contains("piston"))
                {
                    squishPatches.Add(allpatches[i]);
                }
            }

            XmlForteSurfaceDepth squishftdcSurface = new XmlForteSurfaceDepth();
            squishftdcSurface.ogl.parameter = "location";
            for (int i = 0; i < squishPatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = squishPatches[i];
                squishftdcSurface.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(squishftdcSurface);
            squishftdcSurface.id = "Squish_Ftdc";

            XmlForteEnum squishenum1 = new XmlForteEnum();
            squishenum1.choices = "1/2:1/4:1/8:1/16";
            squishenum1.parameter = "size_fraction";
            // During this window, the squish surfaces are refined to a quarter of the base size,
            // where the other controls use half.
            squishenum1.value = "1/4";
            squishftdcSurface.enum1.Add(squishenum1);

            XmlForteEnum squishenum2 = new XmlForteEnum();
            squishenum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            squishenum2.parameter = "activation_option";
            squishenum2.value = "During Crank Angle Interval";
            squishftdcSurface.enum1.Add(squishenum2);

            // The window runs from 680 to 760 degrees, a fixed range that does not come from
            // settings.
            XmlForteDimfreal squishdimfreal = new XmlForteDimfreal();
            squishenum2.enumElements.Add(squishdimfreal);
            squishdimfreal.value = 680.ToString();
            squishdimfreal.parameter = "s_angle";
            squishdimfreal.unitsclass = "RDUnitsAngle";
            squishdimfreal.units = "degrees";
            squishdimfreal.choice = "During Crank Angle Interval";

            squishdimfreal = new XmlForteDimfreal();
            squishenum2.enumElements.Add(squishdimfreal);
            squishdimfreal.value = 760.ToString();
            squishdimfreal.parameter = "e_angle";
            squishdimfreal.unitsclass = "RDUnitsAngle";
            squishdimfreal.units = "degrees";
            squishdimfreal.choice = "During Crank Angle Interval";

            squishftdcSurface.integer.parameter = "nlayers";
            squishftdcSurface.integer.value = "1";
            squishftdcSurface.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
            #endregion squish at ftdc

            #region squish at ltdc

            // This squish control uses the same patches, at half size, for a window from 340 to
            // 380 degrees.
            XmlForteSurfaceDepth squishltdcSurface = new XmlForteSurfaceDepth();
            squishltdcSurface.ogl.parameter = "location";
            for (int i = 0; i < squishPatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = squishPatches[i];
                squishltdcSurface.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(squishltdcSurface);
            squishltdcSurface.id = "Squish_ltdc";

            XmlForteEnum squishenum1q = new XmlForteEnum();
            squishenum1q.choices = "1/2:1/4:1/8:1/16";
            squishenum1q.parameter = "size_fraction";
            squishenum1q.value = "1/2";
            squishltdcSurface.enum1.Add(squishenum1q);

            XmlForteEnum squishenum2q = new XmlForteEnum();
            squishenum2q.choices = "Always:During Time Interval:During Crank Angle Interval";
            squishenum2q.parameter = "activation_option";
            squishenum2q.value = "During Crank Angle Interval";
            squishltdcSurface.enum1.Add(squishenum2q);

            squishdimfreal = new XmlForteDimfreal();
            squishenum2q.enumElements.Add(squishdimfreal);
            squishdimfreal.value = 340.ToString();
            squishdimfreal.parameter = "s_angle";
            squishdimfreal.unitsclass = "RDUnitsAngle";
            squishdimfreal.units = "degrees";
            squishdimfreal.choice = "During Crank Angle Interval";

            squishdimfreal = new XmlForteDimfreal();
            squishenum2q.enumElements.Add(squishdimfreal);
            squishdimfreal.value = 380.ToString();
            squishdimfreal.parameter = "e_angle";
            squishdimfreal.unitsclass = "RDUnitsAngle";
            squishdimfreal.units = "degrees";
            squishdimfreal.choice = "During Crank Angle Interval";

            squishltdcSurface.integer.parameter = "nlayers";
            squishltdcSurface.integer.value = "1";
            squishltdcSurface.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";

            #endregion squish at ltdc

            #region ivo
            double IVO = 0.0;
            double EVC = 0.0;

            // Both angles are filled by reference, in degrees, and each is used for a ±3 degree
            // window below.
            ICUtility.GetIVOandEVO(ref IVO, ref EVC);
            // Patches whose names contain "-ib" or "-seat" are refined around both valve events.
            List<string> valvePatches = new List<string>();
            for (int i = 0; i < allpatches.Count; i++)
            {
                if (allpatches[i].Contains("-ib") || allpatches[i].Contains("-seat"))
                {
                    valvePatches.Add(allpatches[i]);
                }
            }

            XmlForteSurfaceDepth valvePatchesIVO = new XmlForteSurfaceDepth();
            valvePatchesIVO.ogl.parameter = "location";
            for (int i = 0; i < valvePatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = valvePatches[i];
                valvePatchesIVO.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(valvePatchesIVO);
            valvePatchesIVO.id = "During_IVO";

            XmlForteEnum valveenum1 = new XmlForteEnum();
            valveenum1.choices = "1/2:1/4:1/8:1/16";
            valveenum1.parameter = "size_fraction";
            valveenum1.value = "1/4";
            valvePatchesIVO.enum1.Add(valveenum1);

            XmlForteEnum valveenum2 = new XmlForteEnum();
            valveenum2.choices = "Always:During Time Interval:During Crank Angle Interval";
            valveenum2.parameter = "activation_option";
            valveenum2.value = "During Crank Angle Interval";
            valvePatchesIVO.enum1.Add(valveenum2);

            XmlForteDimfreal valvePatchesIVOdimfreal = new XmlForteDimfreal();
            valveenum2.enumElements.Add(valvePatchesIVOdimfreal);
            // The window spans IVO minus 3 to IVO plus 3. With IVO = 345, s_angle is "342" and
            // e_angle is "348".
            valvePatchesIVOdimfreal.value = (IVO - 3).ToString();
            valvePatchesIVOdimfreal.parameter = "s_angle";
            valvePatchesIVOdimfreal.unitsclass = "RDUnitsAngle";
            valvePatchesIVOdimfreal.units = "degrees";
            valvePatchesIVOdimfreal.choice = "During Crank Angle Interval";

            valvePatchesIVOdimfreal = new XmlForteDimfreal();
            valveenum2.enumElements.Add(valvePatchesIVOdimfreal);
            valvePatchesIVOdimfreal.value = (IVO + 3).ToString();
            valvePatchesIVOdimfreal.parameter = "e_angle";
            valvePatchesIVOdimfreal.unitsclass = "RDUnitsAngle";
            valvePatchesIVOdimfreal.units = "degrees";
            valvePatchesIVOdimfreal.choice = "During Crank Angle Interval";

            valvePatchesIVO.integer.parameter = "nlayers";
            valvePatchesIVO.integer.value = "2";
            valvePatchesIVO.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
            #endregion ivo

            #region evoc
            // This is a copy of the IVO control centred on the second angle, under the id
            // "During_EVO".
            XmlForteSurfaceDepth valvePatchesEVC = new XmlForteSurfaceDepth();
            valvePatchesEVC.ogl.parameter = "location";
            for (int i = 0; i < valvePatches.Count; i++)
            {
                XmlForteItem item = new XmlForteItem();
                item.id = valvePatches[i];
                valvePatchesEVC.ogl.item.Add(item);
            }
            xRoot.meshcontrol.surfacedepth.Add(valvePatchesEVC);
            valvePatchesEVC.id = "During_EVO";

            XmlForteEnum valveenum1q = new XmlForteEnum();
            valveenum1q.choices = "1/2:1/4:1/8:1/16";
            valveenum1q.parameter = "size_fraction";
            valveenum1q.value = "1/4";
            valvePatchesEVC.enum1.Add(valveenum1q);

            XmlForteEnum valveenum2q = new XmlForteEnum();
            valveenum2q.choices = "Always:During Time Interval:During Crank Angle Interval";
            valveenum2q.parameter = "activation_option";
            valveenum2q.value = "During Crank Angle Interval";
            valvePatchesEVC.enum1.Add(valveenum2q);

            XmlForteDimfreal valvePatchesIVCdimfreal = new XmlForteDimfreal();
            valveenum2q.enumElements.Add(valvePatchesIVCdimfreal);
            // The same ±3 degree span applies: a value of 140 gives "137" to "143".
            valvePatchesIVCdimfreal.value = (EVC - 3).ToString();
            valvePatchesIVCdimfreal.parameter = "s_angle";
            valvePatchesIVCdimfreal.unitsclass = "RDUnitsAngle";
            valvePatchesIVCdimfreal.units = "degrees";
            valvePatchesIVCdimfreal.choice = "During Crank Angle Interval";

            valvePatchesIVCdimfreal = new XmlForteDimfreal();
            valveenum2q.enumElements.Add(valvePatchesIVCdimfreal);
            valvePatchesIVCdimfreal.value = (EVC + 3).ToString();
            valvePatchesIVCdimfreal.parameter = "e_angle";
            valvePatchesIVCdimfreal.unitsclass = "RDUnitsAngle";
            valvePatchesIVCdimfreal.units = "degrees";
            valvePatchesIVCdimfreal.choice = "During Crank Angle Interval";

            valvePatchesEVC.integer.parameter = "nlayers";
            valvePatchesEVC.integer.value = "2";
            valvePatchesEVC.ogl.aclass = "com.reactiondesign.cfd.amg.gl.XMLSurfacePatch";
            #endregion evoc

            String filename = "";

            // This is the same file name that WriteMeshControlXML uses, so whichever of the two
            // runs last decides its contents.
            filename = ICUtility.GetICEFolderFilePath("ForteMeshControl.xml");

            XmlSerializer serializer = new XmlSerializer(typeof(XmlForteRoot));
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, xRoot);
            }
        }

        /// <summary>
        /// Writes the initialization file with one material point for every region whose key does
        /// not contain "chamber". The chamber point is handled by the mesh-control writer instead.
        /// </summary>
        internal static void WriteInitXML()
        {
            Dictionary<String, List<double>> MaterialPoints = new Dictionary<String, List<double>>();
            ICUtility.GetForteMaterialPoints(ref MaterialPoints);

            XmlForteRootInit xRoot = new XmlForteRootInit();

            // The skip test is a substring test, so a key like "chamber2" is left out as well.
            // Dictionary order sets the order of the points in the output.
            foreach (string key in MaterialPoints.Keys)
            {
                if (!key.Contains("chamber"))
                {
                    XmlForteMaterialPoint matPoint = new XmlForteMaterialPoint();
                    matPoint.id = key;
                    matPoint.refplaneselector.primitives = "Point";
                    matPoint.refplaneselector.choice = "From Point";
                    matPoint.refplaneselector.value = "Global Origin";
                    matPoint.refplaneselector.parameter = "material_point_frame";
                    // Metres to mm with six decimals; each point list needs at least three
                    // entries.
                    matPoint.refplaneselector.point.x = (MaterialPoints[key][0] * _meterTomm).ToString("F6");
                    matPoint.refplaneselector.point.y = (MaterialPoints[key][1] * _meterTomm).ToString("F6");
                    matPoint.refplaneselector.point.z = (MaterialPoints[key][2] * _meterTomm).ToString("F6");
                    matPoint.refplaneselector.point.parameter = "fluid_point";
                    matPoint.refplaneselector.point.coordinate_system = "Cartesian";
                    matPoint.refplaneselector.vector = null;
                    xRoot.initialization.materialpoint.Add(matPoint);
                }
            }
            String filename = "";
            // This writer creates or overwrites only this one file.
            filename = ICUtility.GetICEFolderFilePath("ForteInititialization.xml");

            XmlSerializer serializer = new XmlSerializer(typeof(XmlForteRootInit));
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, xRoot);
            }
        }

        /// <summary>
        /// Writes one lookup-table profile for each valve profile name. Its rows pair crank angle
        /// in degrees with lift in metres, taken from the data series named "&lt;profile&gt; angle"
        /// and "&lt;profile&gt; lift".
        /// </summary>
        internal static void WriteProfileXML()
        {
            XmlForteRootProfile xRoot = new XmlForteRootProfile();
            List<String> valveProfileNames = new List<String>();
            ICUtility.getVlaveProfileNames(ref valveProfileNames);
            for (int i = 0; i < valveProfileNames.Count; i++)
            {
                XmlForteProfile profile = new XmlForteProfile();
                // Quotes are stripped so the id matches the lift_profile reference that
                // GetValveBoundary writes.
                profile.id = valveProfileNames[i].Replace("\"", "");
                XmlForteUnitSeletor unitangle = new XmlForteUnitSeletor();
                unitangle.value = "degrees";
                unitangle.type = "Angle";

                XmlForteUnitSeletor unitdistance = new XmlForteUnitSeletor();
                unitdistance.value = "m";
                unitdistance.type = "Distance";
                profile.unitselector.Add(unitangle);
                profile.unitselector.Add(unitdistance);

                // For a profile named "IV1", the series looked up are "IV1 angle" and "IV1 lift".
                var profilename = valveProfileNames[i].Replace("\"", "");
                var anglename = profilename + " angle";
                var liftname = profilename + " lift";
                List<double> dataangle = new List<double>();
                List<double> datalift = new List<double>();
                // Both lists are filled by reference; the angle list sets the number of rows.
                ICUtility.GetProfileDataFromName(anglename, ref dataangle);
                ICUtility.GetProfileDataFromName(liftname, ref datalift);

                XmlForteColumn angle = new XmlForteColumn();
                XmlForteColumn lift = new XmlForteColumn();

                // Two column entries, angle then lift, come before the rows. Their order matches
                // the order of the values in each row.
                profile.lookupTable.column.Add(angle);
                profile.lookupTable.column.Add(lift);

                // The lift list must have at least as many entries as the angle list, or the
                // indexer throws. Angles [0, 10] with lifts [0, 0.001] give the rows (0, 0) and
                // (10, 0.001).
                for (int j = 0; j < dataangle.Count; j++)
                {
                    XmlForteRow row = new XmlForteRow();

                    XmlForteReal x = new XmlForteReal();
                    x.value = dataangle[j].ToString();
                    x.parameter = null;
                    XmlForteReal y = new XmlForteReal();
                    // The lift stays in metres, as the Distance unit selector above declares, with
                    // no mm conversion.
                    y.value = datalift[j].ToString();
                    y.parameter = null;

                    row.real.Add(x);
                    row.real.Add(y);

                    profile.lookupTable.row.Add(row);
                }
                // Profiles keep the order of the names returned by getVlaveProfileNames.
                xRoot.profilelist.profiles.Add(profile);
            }


            String filename = "";
            // The file is always written, and with no profile names it holds an empty profile
            // list.
            filename = ICUtility.GetICEFolderFilePath("ForteProfiles.xml");

            XmlSerializer serializer = new XmlSerializer(typeof(XmlForteRootProfile));
            using (TextWriter writer = new StreamWriter(filename))
            {
                serializer.Serialize(writer, xRoot);
            }
        }

    }
}
