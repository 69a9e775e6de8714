/*
 * Builds LS-DYNA input fragments for a partial model class. It turns boundary-load data, user-load
 * properties and property tables into DefineCurve objects, picks the element face that lies on a
 * given node set, and writes a *SET_PART_LIST block. Each non-empty curve gets its ID from
 * GetNewCurveId, and its values go through UnitConverter or ConvertToUnitSystem into the user or
 * consistent unit system. Two routines look up the first unsuppressed "DynamicRelaxation" user
 * object the same way. GetCurve uses its pseudo end time to stretch constant loads past the
 * dynamic relaxation phase, and GetDynamicRelaxationCurve ramps the load over that phase.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;
using LSDynaSolverExtension.KeyWords.Define;
using MechanicalTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Returns the first of the four tet faces whose three corner nodes are all in
        /// uniqueNodeids, as a four-entry segment with the last node repeated. It returns null when
        /// no face qualifies. Example: if the set holds corners 0, 1 and 3 but not 2, the first
        /// face fails because it needs corner 2, and the second face passes, giving [n0, n1, n3,
        /// n3].
        /// </summary>
        private List<int> GetTet4Segment(HashSet<int> uniqueNodeids, IElement tet4)
        {
            // nodes: 0123
            // triangle1: 021 top, retain rest, erode 3
            List<int> triangle1 = new List<int>() { tet4.CornerNodeIds[1], tet4.CornerNodeIds[0], tet4.CornerNodeIds[2], tet4.CornerNodeIds[2] };
            // triangle2: 013 front, retain rest, erode 2
            List<int> triangle2 = new List<int>() { tet4.CornerNodeIds[0], tet4.CornerNodeIds[1], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };
            // triangle3: 123 right, retain rest, erode 0
            List<int> triangle3 = new List<int>() { tet4.CornerNodeIds[1], tet4.CornerNodeIds[2], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };
            // triangle4: 230 left, retain rest, erode 1
            List<int> triangle4 = new List<int>() { tet4.CornerNodeIds[2], tet4.CornerNodeIds[0], tet4.CornerNodeIds[3], tet4.CornerNodeIds[3] };

            // Face order sets priority: when more than one face lies wholly in the node set, the
            // earlier entry here is returned.
            List<List<int>> tetfaces = new List<List<int>>() { triangle1, triangle2, triangle3, triangle4 };
            // Only the first three entries are tested, because the fourth entry of each triangle
            // repeats the third.
            var facesretained = from face in tetfaces
                                where uniqueNodeids.Contains(face[0])
                                where uniqueNodeids.Contains(face[1])
                                where uniqueNodeids.Contains(face[2])
                                select face;

            // FirstOrDefault on a sequence of lists yields null when no face passes, so callers
            // get null rather than an empty segment.
            List<int> surface = facesretained.FirstOrDefault();
            return surface;
        }
        /// <summary>
        /// Wedge counterpart of GetTet4Segment. It tests two triangular faces (stored with the last
        /// node repeated) and three quad faces, and returns the first face whose four entries are
        /// all in uniqueNodeids, or null if none.
        /// </summary>
        private List<int> GetWedgeSegment(HashSet<int> uniqueNodeids, IElement wedge)
        {
            // triangle1: 021 top, erode 543, retain 012
            List<int> triangle1 = new List<int>() { wedge.CornerNodeIds[0], wedge.CornerNodeIds[2], wedge.CornerNodeIds[1], wedge.CornerNodeIds[1] };
            // triangle2: 534 bottom, retain rest, erode 012
            List<int> triangle2 = new List<int>() { wedge.CornerNodeIds[4], wedge.CornerNodeIds[5], wedge.CornerNodeIds[3], wedge.CornerNodeIds[3] };
            // Each quad joins one edge of the 0-1-2 triangle to the matching edge of the 3-4-5
            // triangle. Example: a set holding corners 0, 1, 3 and 4 fails both triangles, because
            // they need 2 and 5, and this face is returned.
            List<int> quad1 = new List<int>() { wedge.CornerNodeIds[0], wedge.CornerNodeIds[1], wedge.CornerNodeIds[4], wedge.CornerNodeIds[3] };
            List<int> quad2 = new List<int>() { wedge.CornerNodeIds[3], wedge.CornerNodeIds[5], wedge.CornerNodeIds[2], wedge.CornerNodeIds[0] };
            List<int> quad3 = new List<int>() { wedge.CornerNodeIds[5], wedge.CornerNodeIds[4], wedge.CornerNodeIds[1], wedge.CornerNodeIds[2] };

            // As with the tet, list order decides which face wins when several lie in the node
            // set.
            List<List<int>> wedgefaces = new List<List<int>>() { triangle1, triangle2, quad1, quad2, quad3 };
            // All four entries are tested here, since quad faces have four distinct nodes. For the
            // triangles, the fourth check repeats the third.
            var facesretained = from face in wedgefaces
                                where uniqueNodeids.Contains(face[0])
                                where uniqueNodeids.Contains(face[1])
                                where uniqueNodeids.Contains(face[2])
                                where uniqueNodeids.Contains(face[3])
                                select face;

            // Null when no face passes the filter.
            List<int> surface = facesretained.FirstOrDefault();


            return surface;
        }

        /// <summary>
        /// Writes the keyword line, the set ID right-aligned in a 10-character field, and then each
        /// id, mapped through GetPartLsdynaId, in 10-character fields with eight fields to a line.
        /// </summary>
        private void WritePartSet(StreamWriter file, int sid, IEnumerable<int> ids)
        {
            // write part set on shell element
            int count = 0;
            // The whole data block is built in one string and written once at the end.
            string line = "";
            file.WriteLine("*SET_PART_LIST");
            // The "D" format with the invariant culture gives plain decimal digits, so the field
            // width does not depend on the machine's culture settings.
            string index = sid.ToString("D", System.Globalization.CultureInfo.InvariantCulture).PadLeft(10);
            file.WriteLine(index);
            foreach (var id in ids)
            {
                // count tracks the columns used: each field adds 10, so a line break falls after
                // every 8 ids, that is every 80 columns.
                count += 10;
                line += GetPartLsdynaId(id).ToString("D", System.Globalization.CultureInfo.InvariantCulture).PadLeft(10);
                if (count % 80 == 0)
                {
                    // Example: with 8 ids, count reaches 80 on the eighth id and a newline is
                    // appended, closing that card line.
                    line += "\n";
                }
            }
            // When the last id filled a line, the string already ends with "\n", so Write avoids
            // an extra blank line. With 3 ids (count 30), WriteLine ends the partial line. With no
            // ids, count is 0 and an empty string is written, so nothing follows the set ID line.
            if (count % 80 == 0)
            {
                file.Write(line);
            }
            else
            {
                file.WriteLine(line);
            }
        }

        /// <summary>
        /// Get the load curve (tabular load/ignition and growth).
        /// </summary>
        /// <param name="obj">Boundary object.</param>
        /// <returns>KeyWords.Define.DefineCurve</returns>
        private DefineCurve[] GetLoadVariation(IBoundaryLoadDataObject obj)
        {
            // Produces one curve per LoadVariation entry, in the dictionary's enumeration order.
            // The key is used only to ask for the entry's data type.
            List<DefineCurve> curves = new List<DefineCurve>();
            Dictionary<string, object> keyValues = obj.LoadVariation;
            foreach (var keyValue in keyValues)
            {
                // The data type decides whether the curve ramps from zero or holds a constant
                // value from time zero; see GetCurve.
                BoundaryLoadDataType variationtype = obj.GetVariationDataType(keyValue.Key);
                curves.Add(GetCurve(keyValue.Value, variationtype));
            }
            return curves.ToArray();
        }

        /// <summary>
        /// Same conversion as GetLoadVariation, but each curve is kept under its LoadVariation key
        /// so callers can pick components by name.
        /// </summary>
        private Dictionary<string, DefineCurve> GetkeyValueLoadVariation(IBoundaryLoadDataObject obj)
        {
            Dictionary<string, DefineCurve> curves = new Dictionary<string, DefineCurve>();
            Dictionary<string, object> keyValues = obj.LoadVariation;
            foreach (var keyValue in keyValues)
            {
                BoundaryLoadDataType variationtype = obj.GetVariationDataType(keyValue.Key);
                curves[keyValue.Key] = GetCurve(keyValue.Value, variationtype);
            }
            return curves;
        }

        /// <summary>
        /// Builds a dynamic relaxation curve for each LoadVariation key. The variation data type is
        /// not consulted here, and if no active DynamicRelaxation object exists, each entry gets an
        /// empty curve without an ID.
        /// </summary>
        private Dictionary<string, DefineCurve> GetKeyValueDynamicRelaxation(IBoundaryLoadDataObject obj)
        {
            Dictionary<string, DefineCurve> curves = new Dictionary<string, DefineCurve>();
            Dictionary<string, object> keyValues = obj.LoadVariation;
            foreach (var keyValue in keyValues)
            {
                curves[keyValue.Key] = GetDynamicRelaxationCurve(keyValue.Value);
            }
            return curves;
        }

        /// <summary>
        /// A Quantity gives a three-point curve, an IVariation gives one point per table entry, and
        /// any other value gives an empty curve without an ID. A curve ID is drawn only in the two
        /// matched branches.
        /// </summary>
        private DefineCurve GetCurve(object component, BoundaryLoadDataType variationtype)
        {
            DefineCurve curve = new DefineCurve();
            if (component is Melmedex.Core.Units.Quantity quantity)
            {
                int cid = GetNewCurveId();
                curve.ID = cid;
                // Example: with Endtime 0.01, pseudo end time 0.05 and a value of 100, the points
                // are (0, 0), (0.01, 100) and (0.5, 100).
                double endTime = Endtime;
                CurvePoint p1 = new CurvePoint();
                CurvePoint p2 = new CurvePoint();
                CurvePoint p3 = new CurvePoint();
                p1.X = 0.0;
                p1.Y = 0.0;
                p2.X = endTime;
                p2.Y = UnitConverter.ConvertToUserUnitSystem(quantity);

                // The third point lies at ten times the larger of the end time and the pseudo end
                // time, so the load stays defined for the whole run even when dynamic relaxation
                // runs longer. GetPseudoEndTime returns 0 when no dynamic relaxation is set up.
                double maxEndTime = Math.Max(endTime, GetPseudoEndTime()); // for dynamic relaxation
                p3.X = 10 * maxEndTime;
                p3.Y = UnitConverter.ConvertToUserUnitSystem(quantity);

                // For Magnitude data the start point takes the full value too, so the curve is
                // flat from time zero instead of ramping up from zero.
                if (variationtype == BoundaryLoadDataType.Magnitude) // for Orthoganal/circumferential/radial data
                {
                    p1.Y = UnitConverter.ConvertToUserUnitSystem(quantity);
                }
                curve.AddPoint(p1); // Add the start point
                curve.AddPoint(p2); // Add the end point
                curve.AddPoint(p3); // Extend Load level after end time
                return curve;
            }
            else if (component is IVariation)
            {
                int cid = GetNewCurveId();
                curve.ID = cid;
                IVariation table = component as IVariation;
                // Each key becomes an X value and each mapped value a Y value, both converted to
                // user units. Points are added in the dictionary's enumeration order.
                Dictionary<Melmedex.Core.Units.Quantity, Melmedex.Core.Units.Quantity> values = table.Values();
                foreach (var kv in values)
                {
                    var p = new CurvePoint();
                    double x = UnitConverter.ConvertToUserUnitSystem(kv.Key);
                    double y = UnitConverter.ConvertToUserUnitSystem(kv.Value);
                    p.X = x;
                    p.Y = y;
                    curve.AddPoint(p);
                }
                return curve;
            }
            return curve;
        }

        /// <summary>
        /// Only a dynamic relaxation object found in the analysis yields points. Otherwise the
        /// curve is returned empty and without an ID.
        /// </summary>
        private DefineCurve GetDynamicRelaxationCurve(object component)
        {
            DefineCurve curve = new DefineCurve();
            List<IUserObject> userObjects = _analysis.UserObjects.ToList();
            // The filter matches user objects named exactly "DynamicRelaxation" whose UserLoad
            // Suppressed flag is false. The same lookup is repeated in GetPseudoEndTime.
            List<IUserObject> dynamicRelaxation = userObjects.FindAll(o => o.Name == "DynamicRelaxation" && (o as Melmedex.ACT.Core.UserObject.UserLoad).Suppressed == false);
            bool hasDynamicRelaxation = dynamicRelaxation.Any();
            if (hasDynamicRelaxation) // add DYNAMIC_RELAXATION
            {
                IUserObject dynamicRelaxationObj = dynamicRelaxation.First();
                ISimProperty IRelaxationType = dynamicRelaxationObj.Properties.GetByName("Relaxation Type");
                double pseudoEndTime = 0.0;
                // The pseudo end time stays 0 unless "Relaxation Type" is a property group holding
                // "Pseudo End Time". With 0, all three points fall at X = 0.
                if (IRelaxationType is ISimPropertyGroup simpropertyGroup)
                {
                    ISimProperty pseudoEndTimeProp = simpropertyGroup.Properties.GetByName("Pseudo End Time");
                    pseudoEndTime = Convert.ToDouble(pseudoEndTimeProp.Value);
                }
                int cid = GetNewCurveId();
                curve.ID = cid;
                // Only this builder sets sidr; the other curve builders in this class leave it at
                // its default.
                curve.sidr = 1;
                // The load ramps over the first third of the pseudo end time and then holds.
                // Example: a pseudo end time of 0.03 gives (0, 0), (0.01, v) and (0.03, v).
                CurvePoint p1 = new CurvePoint(){X = 0.0, Y = 0.0};
                CurvePoint p2 = new CurvePoint(){ X = pseudoEndTime / 3.0};
                CurvePoint p3 = new CurvePoint(){ X = pseudoEndTime};

                if (component is Melmedex.Core.Units.Quantity quantity)
                {
                    p2.Y = UnitConverter.ConvertToUserUnitSystem(quantity);
                    p3.Y = UnitConverter.ConvertToUserUnitSystem(quantity);
                }
                else if (component is MechanicalTools.IVariation variation)
                {
                    Dictionary<Melmedex.Core.Units.Quantity, Melmedex.Core.Units.Quantity> kvs = variation.Values();
                    // A table gives only its last entry's value to both plateau points. An empty
                    // table, or a component of any other type, leaves the Y values of p2 and p3
                    // unset.
                    if (kvs.Any()) // Ramping type only supports a single value
                    {
                        p2.Y = UnitConverter.ConvertToUserUnitSystem(kvs.Last().Value);
                        p3.Y = UnitConverter.ConvertToUserUnitSystem(kvs.Last().Value);
                    }
                }
                curve.AddPoint(p1); // Add the start point
                curve.AddPoint(p2); // Add the end point
                curve.AddPoint(p3); // Add the end point
            }
            return curve;
        }

        /// <summary>
        /// Uses the same lookup as GetDynamicRelaxationCurve and returns the "Pseudo End Time" of
        /// the first matching object. It returns 0.0 when there is no active object or when
        /// "Relaxation Type" is not a property group.
        /// </summary>
        private double GetPseudoEndTime()
        {
            List<IUserObject> userObjects = _analysis.UserObjects.ToList();
            List<IUserObject> dynamicRelaxation = userObjects.FindAll(o => o.Name == "DynamicRelaxation" && (o as Melmedex.ACT.Core.UserObject.UserLoad).Suppressed == false);
            bool hasDynamicRelaxation = dynamicRelaxation.Any();
            if (hasDynamicRelaxation) // add DYNAMIC_RELAXATION
            {
                IUserObject dynamicRelaxationObj = dynamicRelaxation.First();
                ISimProperty IRelaxationType = dynamicRelaxationObj.Properties.GetByName("Relaxation Type");
                if (IRelaxationType is ISimPropertyGroup simpropertyGroup)
                {
                    ISimProperty pseudoEndTimeProp = simpropertyGroup.Properties.GetByName("Pseudo End Time");
                    double pseudoEndTime = Convert.ToDouble(pseudoEndTimeProp.Value);
                    return pseudoEndTime;
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Get the load value.
        /// </summary>
        /// <param name="obj">Initial condition object.</param>
        /// <returns>Values in the user unit system.</returns>
        private List<double> GetLoadValue(IInitialConditionDataObject obj)
        {
            // Converts each quantity of the initial condition to the user unit system and keeps
            // the input order.
            var valuesQ = obj.Value.ToList();
            return valuesQ.Select(value => UnitConverter.ConvertToUserUnitSystem(value)).ToList();
        }

        /// <summary>
        /// Always returns a single curve, built from the "Magnitude" property.
        /// </summary>
        private IEnumerable<DefineCurve> GetLoadVariation(IUserLoad obj, string quantity)
        {
            List<DefineCurve> curves = new List<DefineCurve>();
            DefineCurve c1 = GetCurve(obj, "Magnitude", quantity);
            curves.Add(c1);
            return curves.ToArray();
        }

        /// <summary>
        /// Returns a two-point ramp from (0, 0) to (Endtime, value). If the property's value is
        /// null, it returns an empty curve and draws no ID.
        /// </summary>
        private DefineCurve GetCurve(IUserLoad obj, string component, string quantity)
        {
            DefineCurve curve = new DefineCurve();
            if (obj.Properties.GetByName(component).Value != null)
            {
                var value = Convert.ToDouble(obj.Properties.GetByName(component).Value);
                int cid = GetNewCurveId();
                curve.ID = cid;
                var endTime = Endtime;
                CurvePoint p1 = new CurvePoint();
                CurvePoint p2 = new CurvePoint();
                p1.X = 0.0;
                p1.Y = 0.0;
                // The value is converted from the unit string the property shows, while the end
                // time is passed with the current consistent time unit as its unit name.
                string valueUnit = obj.Properties.GetByName(component).UnitString;
                string timeUnitName = GetCurrentConsistentUnitFromQuantityName("Time");
                p2.X = ConvertToUnitSystem(endTime, timeUnitName, "Time");
                p2.Y = ConvertToUnitSystem(value, valueUnit, quantity);
                curve.AddPoint(p1); // Add the start point
                curve.AddPoint(p2); // Add the end point
            }
            return curve;
        }

        /// <summary>
        /// Reads a table property straight from the load. A curve ID is drawn before the null
        /// check, so one is taken even when the table is absent, and the empty curve returned in
        /// that case has no ID.
        /// </summary>
        private DefineCurve GetCustomTabularLoadVariation(IUserLoad obj, string tableName, string component1, string component2, string quantity1, string quantity2)
        {
            DefineCurve curve = new DefineCurve();
            var value = obj.Properties.GetByName(tableName) as ISimPropertyTable;
            int cid = GetNewCurveId();
            if (value != null)
            {
                curve = GetTable(value, component1, component2, quantity1, quantity2);
                curve.ID = cid;
            }
            return curve;
        }

        /// <summary>
        /// Looks up the table inside a property group. It draws a curve ID only when both the group
        /// and the table exist, and otherwise returns an empty curve without an ID.
        /// </summary>
        private DefineCurve GetCustomTabularLoadVariation(IUserLoad obj, string groupName, string tableName, string component1, string component2, string quantity1, string quantity2)
        {
            var group = obj.Properties.GetByName(groupName) as ISimPropertyGroup;
            if (group != null)
            {
                var value = group.Properties.GetByName(tableName) as ISimPropertyTable;
                if (value != null)
                {
                    int cid = GetNewCurveId();
                    DefineCurve curve = GetTable(value, component1, component2, quantity1, quantity2);
                    curve.ID = cid;
                    return curve;
                }
            }
            return new DefineCurve();
        }

        /// <summary>
        /// Turns a table of times and solver-mode choices into a curve through GetSwitchTable. An
        /// ID is drawn even when the table is missing.
        /// </summary>
        private DefineCurve GetImplicitSwitchCurve(IUserLoad obj, string tableName, string component1, string component2, string quantity1)
        {
            DefineCurve curve = new DefineCurve();
            var value = obj.Properties.GetByName(tableName) as ISimPropertyTable;
            int cid = GetNewCurveId();
            if (value != null)
            {
                curve = GetSwitchTable(value, component1, component2, quantity1); // unit independent
                curve.ID = cid;
            }
            return curve;
        }

        /// <summary>
        /// Same shape as GetImplicitSwitchCurve, but the table rows hold reference-frame choices
        /// that GetReferenceFrameSwitchTable maps to numbers.
        /// </summary>
        private DefineCurve GetReferenceFrameSwitchCurve(IUserLoad obj, string tableName, string component1, string component2, string quantity1)
        {
            DefineCurve curve = new DefineCurve();
            var value = obj.Properties.GetByName(tableName) as ISimPropertyTable;
            int cid = GetNewCurveId();
            if (value != null)
            {
                curve = GetReferenceFrameSwitchTable(value, component1, component2, quantity1); // unit independent
                curve.ID = cid;
            }
            return curve;
        }

        /// <summary>
        /// Adds one point per table row, in row order. X is treated as being in the current
        /// consistent unit for quantity1, not in the column's own unit string. Y is converted from
        /// the unit string shown in column component2.
        /// </summary>
        private DefineCurve GetTable(ISimPropertyTable table, string component1, string component2, string quantity1, string quantity2)
        {
            var nameUnit1 = GetCurrentConsistentUnitFromQuantityName(quantity1);
            DefineCurve curve = new DefineCurve();
            for (int i = 0; i < table.RowCount; i++)
            {
                // Setting ActiveRow makes the following GetByName calls read the cells of row i,
                // so it must come before reading x and y.
                table.ActiveRow = i;
                var x = Convert.ToDouble(table.Properties.GetByName(component1).Value);
                var y = Convert.ToDouble(table.Properties.GetByName(component2).Value);
                string valueUnit2 = table.Properties.GetByName(component2).UnitString;
                CurvePoint p = new CurvePoint()
                {
                    X = ConvertToUnitSystem(x, nameUnit1, quantity1),
                    Y = ConvertToUnitSystem(y, valueUnit2, quantity2)
                };
                curve.AddPoint(p);
            }
            return curve;
        }

        /// <summary>
        /// X is converted as in GetTable. Y is a flag taken from the cell's display string:
        /// ID_Explicit gives 0, ID_Implicit gives 1, and any other string also gives 0.
        /// </summary>
        private DefineCurve GetSwitchTable(ISimPropertyTable table, string component1, string component2, string quantity1)
        {
            var nameUnit1 = GetCurrentConsistentUnitFromQuantityName(quantity1);
            DefineCurve curve = new DefineCurve();
            for (int i = 0; i < table.RowCount; i++)
            {
                table.ActiveRow = i;
                var x = Convert.ToDouble(table.Properties.GetByName(component1).Value);
                var yValueString = table.Properties.GetByName(component2).ValueString;
                double y = 0.0;
                if (yValueString == LSDynaSolverExtension.ID_Explicit)
                {
                    y = 0.0;
                }
                else if (yValueString == LSDynaSolverExtension.ID_Implicit)
                {
                    y = 1.0;
                }
                CurvePoint p = new CurvePoint()
                {
                    X = ConvertToUnitSystem(x, nameUnit1, quantity1),
                    Y = y
                };
                curve.AddPoint(p);
            }
            return curve;
        }

        /// <summary>
        /// Maps each row's reference-frame choice to a number: Eulerian 0, Lagrangian 1, normal ALE
        /// mesh smoothing 2, mass-weighted velocity motion 4, three-node motion 5. Any unmatched
        /// string gives 0. No branch produces 3.
        /// </summary>
        private DefineCurve GetReferenceFrameSwitchTable(ISimPropertyTable table, string component1, string component2, string quantity1)
        {
            var nameUnit1 = GetCurrentConsistentUnitFromQuantityName(quantity1);
            DefineCurve curve = new DefineCurve();
            for (int i = 0; i < table.RowCount; i++)
            {
                table.ActiveRow = i;
                var x = Convert.ToDouble(table.Properties.GetByName(component1).Value);
                var yValueString = table.Properties.GetByName(component2).ValueString;
                double y = 0.0;
                if (yValueString == LSDynaSolverExtension.ID_Eulerian)
                {
                    y = 0.0;
                }
                else if (yValueString == LSDynaSolverExtension.ID_Lagrangian)
                {
                    y = 1.0;
                }
                else if (yValueString == LSDynaSolverExtension.ID_Normal_ALE_mesh_smoothing)
                {
                    y = 2.0;
                }
                else if (yValueString == LSDynaSolverExtension.ID_Motion_following_Mass_weighted_average_velocity_in_Mesh)
                {
                    y = 4.0;
                }
                else if (yValueString == LSDynaSolverExtension.ID_Motion_defined_by_three_user_defined_nodes)
                {
                    y = 5.0;
                }
                CurvePoint p = new CurvePoint()
                {
                    X = ConvertToUnitSystem(x, nameUnit1, quantity1),
                    Y = y
                };
                curve.AddPoint(p);
            }
            return curve;
        }


        /// <summary>
        /// Reads a numeric property inside a group and converts it from its displayed unit to the
        /// requested quantity's unit system. It returns 0.0 when the group is missing or is not an
        /// ISimPropertyGroup, and when the property is missing.
        /// </summary>
        protected double GetValue(IUserLoad obj, string groupName, string valueName, string quantity)
        {
            var group = obj.Properties.GetByName(groupName) as ISimPropertyGroup;
            if (group != null)
            {
                var value = group.Properties.GetByName(valueName);
                if (value != null)
                {
                    var unitName = value.UnitString;
                    var valueString = value.Value.ToString();
                    var number = Convert.ToDouble(valueString);
                    return ConvertToUnitSystem(number, unitName, quantity);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Same as the group overload, but reads the property directly from the load. A missing
        /// property gives 0.0.
        /// </summary>
        protected double GetValue(IUserLoad obj, string valueName, string quantity)
        {
            var value = obj.Properties.GetByName(valueName);
            if (value != null)
            {
                var unitName = value.UnitString;
                var valueString = value.Value.ToString();
                var number = Convert.ToDouble(valueString);
                return ConvertToUnitSystem(number, unitName, quantity);
            }
            return 0.0;
        }

        /// <summary>
        /// Converts a temperature property to the named unit through Quantity.GetConvertedValue. It
        /// returns 0.0 when the property is missing or when unit is not among the known Temperature
        /// units.
        /// </summary>
        private double GetTemperatureValue(IUserLoad obj, string valueName, string unit)
        {
            var value = obj.Properties.GetByName(valueName);
            if (value != null)
            {
                var units = Melmedex.Core.Units.UnitsManager.GetQuantityUnits("Temperature");
                if (units.Contains(unit))
                {
                    var unitName = value.UnitString;
                    var valueString = value.Value.ToString();
                    var number = Convert.ToDouble(valueString);
                    var quantity = new Melmedex.Core.Units.Quantity(number, unitName);
                    return quantity.GetConvertedValue(unit);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Group version of GetTemperatureValue. Unlike the single-level overload, it does not
        /// check unit against the Temperature unit list before converting.
        /// </summary>
        private double GetTemperatureValue(IUserLoad obj, string groupName, string valueName, string unit)
        {
            var group = obj.Properties.GetByName(groupName) as ISimPropertyGroup;
            if (group != null)
            {
                var value = group.Properties.GetByName(valueName);
                if (value != null)
                {
                    var unitName = value.UnitString;
                    var valueString = value.Value.ToString();
                    var number = Convert.ToDouble(valueString);
                    var quantity = new Melmedex.Core.Units.Quantity(number, unitName);
                    return quantity.GetConvertedValue(unit);
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Appends a point at ten times the last X with the same Y, so the final load level holds
        /// beyond the last time. Example: a last point of (0.02, 5) adds (0.2, 5). The same curve
        /// instance is changed and returned, and an empty curve is returned unchanged.
        /// </summary>
        private DefineCurve GetExtendedCurve(DefineCurve originalCurve)
        {
            // extend the curve
            int nPoints = originalCurve.Count;
            if (nPoints > 0)
            {
                CurvePoint p = originalCurve[nPoints - 1];
                var p3 = new CurvePoint() { X = p.X * 10, Y = p.Y }; // extend the curve
                originalCurve.AddPoint(p3);
            }
            return originalCurve;
        }
    }
}
