/*
 * Reads per-material summary results over time, either from the ASCII matsum file or, when
 * _isBinout is set, from a binout branch of the same name, and feeds them to load property and
 * chart queries. DoAdditionalParsing fills _partIds from part.definition, and parseAscii fills
 * _matsums, a map from output time to the records of that time; both override AsciiBase hooks. The
 * value queries turn a selected id into a material id through _partIds, then read one value per
 * time for it. GetUnitString and GetPropertyType sort the same value strings into energy,
 * velocity, impulse and mass groups.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using System.IO;
using System;
using MechanicalTools;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.Core.Units;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Analysis;
using Microsoft.Scripting.Utils;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public class Matsum : AsciiBase
    {
        #region members

        /// <summary>
        /// Any line containing this text marks a new output time; the rest of the line, trimmed, is
        /// parsed as the time.
        /// </summary>
        const string MatsumTimeTag = "time =";
        const string NameFile = "matsum";
        /// <summary>
        /// A line containing this text starts the record of one material; following lines up to the
        /// next marker belong to that record.
        /// </summary>
        const string Mattag = "mat.#=";
        const string partNameFile = "part.definition";

        /// <summary>
        /// Key is the last whitespace-separated integer of a part.definition line, value the one
        /// before it; the key is what a geometry selection id is matched against.
        /// </summary>
        private Dictionary<long, long> _partIds = new Dictionary<long, long>();
        /// <summary>
        /// Each output time maps to that time's material records in file order.
        /// </summary>
        private Dictionary<double, List<MatsumValue>> _matsums = new Dictionary<double, List<MatsumValue>>();
        /// <summary>
        /// Also the binout branch passed to SetBranch when values are read from binout.
        /// </summary>
        protected string branchName = "matsum";

        protected override string BranchName
        {
            get
            {
                return branchName;
            }
        }


        #endregion

        static MatsumValue MatsumValue(IEnumerable<string> stringsarray)
        {
            // Joins the record's lines with single spaces and splits again on spaces, so ["mat.#=
            // 1", "ke= 2.0"] becomes the tokens mat.#=, 1, ke=, 2.0; empty tokens from doubled
            // spaces are removed. Only spaces split, so tab-separated text stays in one token.
            string str = stringsarray.Aggregate("", (current, s) => current + (s + " "));
            List<string> list = str.Split(' ').ToList();
            list.RemoveAll(o => o == "");
            if (list.Any())
            {
                var bndout = new MatsumValue();
                bndout.Init(list);
                return bndout;
            }
            // No tokens gives a record flagged IsEmpty, which callers drop instead of storing.
            return new MatsumValue()
            {
                IsEmpty = true
            };
        }

        protected override void DoAdditionalParsing(string solverFilesDirectory)
        {
            // Uri.LocalPath turns the combined path into a local file path. When the file is
            // absent, _partIds keeps whatever it held before.
            string partDefName = new Uri(Path.Combine(solverFilesDirectory, partNameFile)).LocalPath;
            if (File.Exists(partDefName))
            {
                _partIds = GetPartIds(partDefName);
            }
               
        }

        protected override  void parseAscii(string solverFilesDirectory)
        {
            // _isNullOrEmpty is cleared only when the file exists; a missing file leaves _matsums
            // unchanged.
            string MatsumName = new Uri(Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
            if (File.Exists(MatsumName))
            {
                _matsums = GetValue(MatsumName);
                _isNullOrEmpty = false;
            }
        }

        private static Dictionary<long, long> GetPartIds(string fileName)
        {
            // A line needs at least two tokens; a last or second-last token that is not an integer
            // makes Convert.ToInt64 throw out of the method, with the finally still closing the
            // stream. A repeated part id keeps the last material id seen.
            var f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            var reader = new StreamReader(f);
            var partIds = new Dictionary<long, long>();
            try
            {
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                if (line != null)
                {
                    var trimmedline = line.Trim();
                
                    List<string> listofstrings = trimmedline.Split(' ').ToList();
                    listofstrings.RemoveAll(o => o == "");
                    if (listofstrings.Count >= 2)
                    {
                        var partId = Convert.ToInt64(listofstrings[listofstrings.Count - 1]);
                        var matId = Convert.ToInt64(listofstrings[listofstrings.Count - 2]);
                        partIds[partId] = matId;
                    }
                }
            }
            }
            finally
            {
                f.Close();
            }
            return partIds;
                      
        }
        private Dictionary<double, List<MatsumValue>> GetValue(string fileName)
        {
            CultureInfo myCI = CultureInfo.InvariantCulture;

            var reader = new Dictionary<double, List<MatsumValue>>();
            // FileShare.ReadWrite lets the file open while another process still holds it for
            // writing.
            var f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var stream = new StreamReader(f);
            var o = new List<MatsumValue>();
            var alllines = new List<string>();
            // State carried across lines: o collects the finished records of the current time,
            // alllines the lines of the record being read, and partcount counts material markers
            // over the whole file, never reset per time.
            var currenttime = 0.0;
            var partcount = 0;
            var isvalues = false;

            try
            {
            while (!stream.EndOfStream)
            {
                var line = stream.ReadLine();
                if (line != null)
                {
                    // Lines before the first legend end or time marker are header and are skipped;
                    // once either is seen, every later line is parsed.
                    if (line.Contains("{END LEGEND}") || line.Contains(MatsumTimeTag))
                    {
                        isvalues = true;
                    }

                    if (isvalues)
                    {

                        if (line.Contains(MatsumTimeTag))
                        {
                            var timestringa = line.Replace(MatsumTimeTag, "");
                            var timestring = timestringa.Trim();
                            // Parsed with the invariant culture, so a dot decimal such as 1.5E-03
                            // reads the same on every machine; text that is not a number throws.
                            var timevalue = Convert.ToDouble(timestring, myCI);
                            // A time marker with no record before it (none filed, none gathered: a
                            // block of one material is still gathered) only sets currenttime, so
                            // the first block is stored under its own time; a later block keyed by
                            // a repeated time overwrites the earlier one.
                            if (o.Count > 0 || alllines.Any())
                            {
                                if (alllines.Any())
                                {
                                    var bndout1 = MatsumValue(alllines);
                                    if (!bndout1.IsEmpty)
                                    {
                                        o.Add(bndout1);
                                    }
                                    alllines.Clear();
                                }
                                // The list gathered so far is filed under the previous time, then
                                // the new time becomes current. The first time marker finds the
                                // list empty and only sets currenttime.
                                reader[currenttime] = o;
                                currenttime = timevalue;
                                o = new List<MatsumValue>();
                            }
                            else
                            {
                                currenttime = timevalue;
                            }
                        }
                        else if (line.Contains(Mattag))
                        {
                            partcount++;
                            // The first marker has nothing before it to flush. Because partcount
                            // is not reset, the first marker after a later time flushes too, but
                            // alllines was cleared at that time marker, so the call yields an
                            // empty record that is dropped.
                            if (partcount > 1)
                            {
                                var bndout = MatsumValue(alllines);
                                if (!bndout.IsEmpty)
                                {
                                    o.Add(bndout);
                                }
                            }
                            alllines.Clear();
                            alllines.Add(line.Trim());
                        }
                        else if (!string.IsNullOrEmpty(line.Trim()) && !line.Contains("{END LEGEND}"))
                        {
                            alllines.Add(line.Trim());
                        }

                    }
                }
            }
            }
            finally
            {
                f.Close();
            }

            // The last record and the last time block have no following marker, so they are
            // flushed here. Trace: time = 0, mat 1, mat 2, time = 1, mat 1 gives {0: [1, 2], 1:
            // [1]}.
            if (alllines.Any())
            {
                var bndout0 = MatsumValue(alllines);
                if (!bndout0.IsEmpty)
                {
                    o.Add(bndout0);
                }
                alllines.Clear();
            }
            reader[currenttime] = o;
            return reader;
        }

        /// <summary>
        /// Only the time-keyed results are dropped; _partIds stays until DoAdditionalParsing reads
        /// part.definition again.
        /// </summary>
        protected override void clear() 
        {
            _matsums.Clear();
        }

        protected override List<double> GetAsciiTimeValues()
        {
            // Times come out in the order _matsums enumerates, the same order the ASCII value
            // queries use, so list positions line up.
            return _matsums.Select(bndout => bndout.Key).ToList();
        }

        public override List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            var gProp = load.Properties.GetByName("Geometry");
            var valueString = loadProperty.ValueString;
            if (gProp != null)
            {
                var selInfo = gProp.Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo;
                if (selInfo != null)
                {
                    var selIds = selInfo.Ids.ToList();
                    // Values are read only when exactly one entity is selected and it appears in
                    // part.definition; otherwise an empty list is returned and the Results
                    // properties are left as they were.
                    if (selIds.Count == 1 && _partIds.ContainsKey(selIds.First()))
                    {
                        var partid = _partIds[selIds.First()];  // get the material id from the hashmap
                        var list = GetValues(valueString, partid);
                        // set the min and max in properties
                        if (list.Any())
                        {
                            var mit = list.Min();
                            var mat = list.Max();
                            // Minimum and maximum over all times are written with the unit from
                            // GetUnitString, e.g. 0.5 and 3.2 become "0.5 J" and "3.2 J" when the
                            // unit is J.
                            if (load.Properties.GetByName("Results") is ISimPropertyGroup resProp)
                            {
                                var minValue = resProp.Properties.GetByName(MechConstants.ID_Minimum);
                                var maxValue = resProp.Properties.GetByName(MechConstants.ID_Maximum);
                                var unit = GetUnitString(load, loadProperty);
                                minValue.ValueString = mit + " " + unit;
                                maxValue.ValueString = mat + " " + unit;
                            }
                        }
                        return list;
                    }
                }
            }
            return new List<double>();
        }

        public override List<double> GetChartValues(IResulChartDataObject load, string valueString, IMechanicalExtAPI extensionApi, IAnalysis analysis)
        {
            var cg = load.GeometrySelection;

            var nodExtForce = load.ChartSelection == ChartSelectionTypeEnum.NodalExternalAndInternalForces
                              || load.ChartSelection == ChartSelectionTypeEnum.NodalCFDForce
                              || load.ChartSelection == ChartSelectionTypeEnum.NodalNormalForce
                              || load.ChartSelection == ChartSelectionTypeEnum.SurfaceForceAndMoment;

            // Nodal and surface force charts get an empty series from this source.
            if (nodExtForce)
            {
                return new List<double>();
            }

            if (cg != null)
            {
                var ids = cg.Ids.ToList();
                var times = GetAsciiTimeValues();
                if(times.Any())
                {
                    // The series starts as one zero per time in _matsums, so its length is set by
                    // the parsed ASCII times.
                    var czeros = times.Count;
                    var zerodoubles = Enumerable.Repeat(0.0, czeros);
                    var zerovals = zerodoubles.ToList();
                    foreach (var partid1 in ids)
                    {
                        if (_partIds.ContainsKey(partid1))
                        {
                            var partid = _partIds[partid1];
                            // parse only for one part to get the values along time
                            var values = GetValues(valueString, partid);
                            // Zip adds each mapped id's series position by position and stops at
                            // the shorter list, e.g. [0,0,0] plus [1,2,3] then plus [4,5,6] gives
                            // [5,7,9]. Ids missing from _partIds add nothing, and two ids mapping
                            // to the same material add it twice.
                            var sum = zerovals.Zip(values, (x, y) => x + y);
                            var ssum = sum.ToList();
                            zerovals = ssum;
                        }
                    }
                    return zerovals;
                }
            }
            return new List<double>();
        }

        private List<double> GetValues(string valueString, long partid)
        {
            var values = new List<double>();
            if(_isBinout)
            {
                // The binout reader is opened per call and closed in the finally even when a read
                // throws.
                var binoutfile = GetBinoutFilename(_solverFilesDirectory);
                var reader = GetBinoutReader(binoutfile);
                try
                {
                reader.SetBranch(branchName);
                // The reader is addressed by the value taken from _partIds, cast to uint.
                reader.SetId((uint)partid);

                // Each value string picks one binout component; a string matching none leaves the
                // component unset before GetYArray is called.
                if (valueString ==  MechConstants.ID_KineticEnergyString)
                {
                 reader.SetComponent("kinetic_energy");
			    }
                else if (valueString ==  MechConstants.ID_InternalEnergyString)
                {
                 reader.SetComponent("internal_energy");
                }
                else if (valueString ==  MechConstants.ID_HourglassEnergyString)
                {
                 reader.SetComponent("hourglass_energy");
                }
                else if (valueString ==  MechConstants.ID_ErodedKineticEnergyString)
                {
                 reader.SetComponent("eroded_kinetic_energy");
	            }
                else if (valueString ==  MechConstants.ID_ErodedInternalEnergyString)
                {
                 reader.SetComponent("eroded_internal_energy");
                }
                else if (valueString ==  MechConstants.ID_XRigidBodyVelocity)
                {
                 reader.SetComponent("x_rbvelocity");
             	}
                else if (valueString ==  MechConstants.ID_YRigidBodyVelocity)
                {
                 reader.SetComponent("y_rbvelocity");
	            }
                else if (valueString ==  MechConstants.ID_ZRigidBodyVelocity)
                {
                 reader.SetComponent("z_rbvelocity");
		        }
                else if (valueString ==  MechConstants.ID_XMoment)
                {
                 reader.SetComponent("x_momentum");
		        }
                else if (valueString ==  MechConstants.ID_YMoment)
                {
                 reader.SetComponent("y_momentum");
	            }
                else if (valueString ==  MechConstants.ID_ZMoment)
                {
                 reader.SetComponent("z_momentum");
	 	        }
                else if (valueString ==  MechConstants.ID_AddedMass)
                {
                 reader.SetComponent("mass");
                }

                var vals = reader.GetYArray();
                values.AddRange(vals);
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                // ASCII path: one value per stored time, taken from the record whose Id equals
                // partid, in _matsums order.
                foreach (var bndout in _matsums)
                {
                    var value = bndout.Value;
                    var matsum = value.FirstOrDefault(value1 => value1.Id == partid);
                    values.Add(matsum.GetValue(valueString));
                }
            }
            return  values;
        }

        /// <summary>
        /// Sums the ASCII values of the given ids per time, without mapping through _partIds and
        /// without checking _isBinout, so callers pass ids in the form the records store.
        /// </summary>
        public List<double> GetValues(string valueString, IEnumerable<long> partIds)
        {
            var list = new List<double>();
            var ids = partIds.ToList();
            foreach (var bndout in _matsums)
            {
                var sum = 0.0;
                foreach (var partid in ids)
                {
                    var value = bndout.Value;
                    var matsum = value.FirstOrDefault(value1 => value1.Id == partid);
                    sum = sum + matsum.GetValue(valueString);
                }
                list.Add(sum);
            }

            return list;
        }

        public override string GetInfo(IUserLoad load, ISimProperty loadProperty)
        {
            // No extra info text is given for these results.
            return "";
        }


        public override string GetUnitString(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            var valueString = loadProperty.ValueString;
            if (load.Extension is Extension extension)
            {
                var extensionApi = extension.ExtensionAPI as IMechanicalExtAPI;
                var dataAccess = new SimulationDataAccess(extensionApi, load.Analysis);
                var solverPath = dataAccess.SolverFilesDirectory;
                // Units come from the solver files directory of the load's analysis; a load whose
                // Extension is not an Extension gets an empty unit.
                var rawSolverUnits = AsciiExtensionClass.GetSolverUnits(this, solverPath);

                // Energy, rigid-body velocity, added mass and the momentum components map to
                // quantity names; momentum is reported in impulse units. Any other value string
                // gives an empty unit.
                if (valueString == MechConstants.ID_KineticEnergyString || valueString ==  MechConstants.ID_InternalEnergyString || valueString ==  MechConstants.ID_HourglassEnergyString || valueString ==  MechConstants.ID_ErodedKineticEnergyString || valueString ==  MechConstants.ID_ErodedInternalEnergyString)
                {
                    return UnitsManager.GetQuantityUnitForUnitSystem(rawSolverUnits, "Energy");
                }
                else if (valueString ==  MechConstants.ID_XRigidBodyVelocity || valueString ==  MechConstants.ID_YRigidBodyVelocity || valueString ==  MechConstants.ID_ZRigidBodyVelocity)
                {
                    return UnitsManager.GetQuantityUnitForUnitSystem(rawSolverUnits, "Velocity");
                }
                else if (valueString ==  MechConstants.ID_AddedMass)
                {
                    return UnitsManager.GetQuantityUnitForUnitSystem(rawSolverUnits, "Mass");
                }
                else if (valueString ==  MechConstants.ID_XMoment || valueString ==  MechConstants.ID_YMoment || valueString ==  MechConstants.ID_ZMoment)
                {
                    return UnitsManager.GetQuantityUnitForUnitSystem(rawSolverUnits, "Impulse");
                }
            }
            return "";
        }


        public override string GetPropertyType(IUserLoad load, ISimProperty loadProperty)
        {
            var valueString = loadProperty.ValueString;
            // Uses the same grouping as GetUnitString but returns a property type id instead of a
            // unit; unknown strings give an empty type.
            if (valueString == MechConstants.ID_KineticEnergyString || valueString == MechConstants.ID_InternalEnergyString || valueString == MechConstants.ID_HourglassEnergyString || valueString == MechConstants.ID_ErodedKineticEnergyString || valueString == MechConstants.ID_ErodedInternalEnergyString)
            {
                return  MechConstants.ID_Energy;
            }
            if (valueString == MechConstants.ID_XRigidBodyVelocity || valueString == MechConstants.ID_YRigidBodyVelocity || valueString == MechConstants.ID_ZRigidBodyVelocity)
            {
                return  MechConstants.ID_Velocity;
            }
            if (valueString == MechConstants.ID_XMoment || valueString == MechConstants.ID_YMoment || valueString == MechConstants.ID_ZMoment)
            {
                return MechConstants.ID_Impulse;
            }
            if (valueString == MechConstants.ID_AddedMass)
            {
                return MechConstants.ID_AddedMass;
            }
            return "";
        }
    }
}
