/*
 * Supplies summed nodal force and energy histories for a set of nodes from LS-DYNA boundary
 * output. The data comes either from the binary binout file through a binout reader or from the
 * text bndout file, which is parsed into a time-keyed dictionary. parseAscii fills _bndouts and
 * clear empties it; GetValues and GetAsciiTimeValues both enumerate that same dictionary, so the
 * nth value lines up with the nth time. In binout mode nothing is cached: each GetValues call
 * opens a reader, pulls one component per node id and closes it. GetUnitString and GetPropertyType
 * map the X, Y, Z and energy selections to a force or energy quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.Core.Units;
using MechanicalTools;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;


namespace LSDynaSolverExtension
{
    public class BndOut : NodalOutput
    {
        //Examples of lines being parsed
        // time = 3.0110899845E-03
        // nodal force/energy output  t=3.02412E-03
        //  nd#    x-force   y-force   z-force resultant   x-moment   y-moment   z-moment resultant    energy 
        //    1 -2.71E+02 -1.67E+03 -5.22E+02  1.76E+03  0.00E-70  0.00E-70  0.00E-70  0.00E-70  5.30E-02
         

        const string branchName = "bndout/discrete/nodes";
        /// <summary>
        /// The MPP tag differs from the SMP tag only in the spacing around t=, so each run type
        /// needs its own exact match.
        /// </summary>
        const string BndoutTimeTag = " n o d a l   f o r c e/e n e r g y    o u t p u t  t= ";
        const string MPPBndoutTimeTag = " n o d a l   f o r c e/e n e r g y    o u t p u t   t=";
        const string BndoutNodaltag = "nd#";
        const string NameFile = "bndout";
        /// <summary>
        /// Maps each output time to that step's rows in file order; the text branch of GetValues
        /// relies on every step listing the nodes in the same order as the first step.
        /// </summary>
        private Dictionary<double, List<BndOutValue>> _bndouts = new Dictionary<double, List<BndOutValue>>();
        protected override string BranchName
        {
            get { return branchName; }
        }
        protected override List<double> GetValues(string valueString, IEnumerable<long> listids)
        {
            if (_isBinout == true)
            {
                //Boundary/discrete/Nodes
                string binoutFilePath = GetBinoutFilename(_solverFilesDirectory);
                Melmedex.ACTLSDYNA.Interfaces.IBinoutReader reader;
                reader = GetBinoutReader(binoutFilePath);
                try
                {
                // Branch, then component, then id are set before GetYArray is read; a value string
                // matching none of the four cases sets no component here.
                reader.SetBranch(BranchName);
                if (valueString == ID_XAxis)
                {
                    reader.SetComponent("x_force");
                }
                else if (valueString == ID_YAxis)
                {
                    reader.SetComponent("y_force");
                }
                else if (valueString == ID_ZAxis)
                {
                    reader.SetComponent("z_force");
                }
                else if (valueString ==ID_Energy)
                {
                    reader.SetComponent("energy");
                }

                List<long> ids = listids.ToList();
                // The first id's series becomes the accumulator, and every later id's series is
                // added into it element by element, so the result keeps the first id's length; a
                // repeated id is added once per occurrence.
                reader.SetId((uint) ids.ElementAt(0));
                //Sums all values of all ids
                double[] values = reader.GetYArray();

                int numIds = ids.Count;
                for (int i = 1; i < numIds; i++)
                {
                    reader.SetId((uint)ids.ElementAt(i));
                    double[] values2 = reader.GetYArray();
                    for (int j = 0; j < values2.Count(); j++)
                    {
                        values[j] += values2[j];
                    }
		        }
                List<double> result = new List<double>();
                foreach (double value in values)
                {
                    double val = value;
                    result.Add(val);
                }
                return result;
                }
                finally
                {
                    // Closing in finally releases the reader even when a read throws.
                    reader.Close();
                }
            }
            else
            {
                List<double> bndouts = new List<double>();
                List<int> mapping = new List<int>();
                List<long> passedirs = listids.ToList();
                if (_bndouts.Any())
                {
                    // Row positions of the selected nodes are found once, in the first time step,
                    // and reused for every step. Example: ids {1,3} against rows for nodes 1, 2, 3
                    // give mapping [0,2], so each step sums rows 0 and 2; a repeated id still maps
                    // its row only once.
                    List<BndOutValue> bndout = _bndouts.First().Value;
                    for (int i = 0; i < bndout.Count; i++)
                    {
                        if (passedirs.Contains(bndout[i].Nodeid))
                            mapping.Add(i);
                    }

                    foreach (var bndouttime in _bndouts)
                    {
                        double value = mapping.Aggregate(0.0,
                            (current, i) => current + bndouttime.Value[i].GetValue(valueString));
                        bndouts.Add(value);
                    }
	            }

                // With no parsed steps this list is empty.
                return bndouts;
            }
        }
        protected override List<double> GetAsciiTimeValues()
        {
	        return _bndouts.Select(bndout => bndout.Key).ToList();
        }
        public override string GetInfo(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                        Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
            return "Boundary Condition";
        }
        public override string GetUnitString(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad load,
                                               Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
	        string valueString = loadProperty.ValueString;

	        // Returns an empty string when the load's extension is not an Extension or the
	        // selection is neither a force axis nor energy; otherwise the solver's unit system,
	        // read from the solver files directory, gives the Force or Energy unit.
	        Extension extension = ((IUserObject)load).Extension as Extension;
	        if(extension != null)
	        {

	            IMechanicalExtAPI extensionApi = extension.ExtensionAPI as IMechanicalExtAPI;
	            SimulationDataAccess simulationDataAccess = new SimulationDataAccess(extensionApi, ((IMechanicalUserObject)load).Analysis);
	            string workingDirPath = simulationDataAccess.SolverFilesDirectory;
	            string solverUnitString = AsciiExtensionClass.GetSolverUnits(this, workingDirPath);
	            if(valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis)
	            {
		            return UnitsManager.GetQuantityUnitForUnitSystem(solverUnitString, "Force");
                }
	            if(valueString == ID_Energy)
	            {
		            return UnitsManager.GetQuantityUnitForUnitSystem(solverUnitString, "Energy");
	            }
	        }
	       return "";
        }
        public override string GetPropertyType(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                                Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
	       string valueString = loadProperty.ValueString;
	       if(valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis)
	       {
		       return ID_ForceReaction;
	       }
	       else if(valueString == ID_Energy)
	       {
		       return ID_Energy;
	       }
	       return "";
        }
        protected override void clear()
        {
            _bndouts.Clear();
        }
        protected override void parseAscii(string solverFilesDirectory)
        {
            //In MPP case we parse binout.0000 file
            if (_processingType == "MPP")
            {
                // MPP runs switch to the MPP time tag; nothing here resets the flag, so it stays
                // set for later parses on this object.
                _isBinoutAscii = true;
            }
            string bndPath = new Uri(Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
            // A missing bndout file leaves _bndouts and _isNullOrEmpty unchanged.
            if (File.Exists(bndPath))
            {
                if (!_isBinoutAscii)
                {
                    _bndouts = GetValue2<BndOutValue>(BndoutTimeTag, BndoutNodaltag, bndPath);
                    _isNullOrEmpty = false;
                }
                else
                {
                    _bndouts = GetValue2<BndOutValue>(MPPBndoutTimeTag, BndoutNodaltag, bndPath);
                    _isNullOrEmpty = false;
                }
            }
        }
    }
}
